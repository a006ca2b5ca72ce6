/*
 * Talks to a meter over a Bluetooth link that is also used through ISerialCommunications,
 * collecting every received byte in one shared static buffer. Start saves the worker and port,
 * then Communicate polls the port. It waits for a three-byte pulse at the end of the buffer and
 * answers each pulse with a zero byte. Once three pulses have been answered, it repeatedly splits
 * the buffer into fragments and looks for sale, count and delivery markers, and then hands the
 * buffer to ParseData. ParseData reads date, sale number, counts and fuel quantity, either from
 * fixed columns or by scanning characters. All state is static, so Start and Clear calls share it
 * and must not overlap.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Text;
using System.ComponentModel;
using SelviZa.Common.Utilities;
using SelviZa.Data.Enum;
using SelviZa.Common.BusinessLayer.Interface;

namespace SelviZa.Common.BusinessLayer
{
	/// <summary>
	/// Class for communicating with the LCR II meter.
	/// </summary>
	internal static class LCRII
	{
		/// <summary>
		/// Set by Start or Clear. Every send and receive casts it to ISerialCommunications, so the
		/// object passed in must implement that interface too, or an InvalidCastException follows.
		/// </summary>
		private static IBluetoothCommunications communicationPort;
		/// <summary>
		/// Carries every status and log message, and its CancellationPending flag is the only way
		/// to stop the polling loops.
		/// </summary>
		private static BackgroundWorker worker;
		/// <summary>
		/// Replaced with an empty list at the start of each session and only appended to after
		/// that. CheckForPulse inspects its last bytes, and the parsers decode all of it at once.
		/// </summary>
		private static List<byte> ReceiveBuffer;
		/// <summary>
		/// Set by CheckForPulse from the most recent pulse it matched. It chooses both the splitter
		/// and the parse path, and because it is static it carries over from one session to the
		/// next.
		/// </summary>
		private static PulseType pulseType = PulseType.ESC_v_1;
		/// <summary>
		/// Starts at -1 so the first CheckForPulse call can never see an unchanged buffer count.
		/// </summary>
		private static int lastReceiveBufferLength = -1;

		/// <summary>
		/// Named after the three-byte pulse sequence that ends a meter packet.
		/// </summary>
		private enum PulseType
		{
			ESC_v_1,	// ESC v STX
			GS_r_1		// GS r STX
		}

		public static string BufferString()
		{
			string s = "";

			// Before any session the buffer is null, and the method returns an empty string.
			if (ReceiveBuffer != null && ReceiveBuffer.Count > 0)
			{
				// String.Split with a char array splits at every single GS, 'r' or STX character,
				// not only at the three-byte sequence. The remaining non-empty pieces are joined
				// one per line.
				s = string.Join(Environment.NewLine, Encoding.ASCII.GetString(ReceiveBuffer.ToArray()).Split(new char[] { (char)29/*GS*/, (char)'r', (char)1/*STX*/ }, StringSplitOptions.RemoveEmptyEntries));
			}

			return s;
		}

		private static MeterData Communicate()
		{
			// found ends the loop, and rated becomes true once the first pulse has been answered.
			bool found = false, rated = false;
			int bytesToRead = 0;
			// meterPacketCount counts pulses answered after the reset; messageCount counts polls
			// in which all three markers were present.
			int messageCount = 0, meterPacketCount = 0;
			MeterData md = new MeterData();
			bool errorDuringProcessing = false;
			int recordedBytes = 0;
			worker.ReportProgress(0, "Starting comms [" + DateHelper.CurrentTime.ToShortTimeString() + "]...");

			lastReceiveBufferLength = -1;
			rated = false;
			ReceiveBuffer = new List<byte>();

			while (found == false && !worker.CancellationPending)
			{
				// Set up variables
				if (rated)
				{
					// Read(int) does not pass this count to the port, so the value only picks the
					// progress text and the short-read pause below.
					bytesToRead = 50;
					worker.ReportProgress(0, "BytesToRead = 50 [" + DateHelper.CurrentTime.ToShortTimeString() + "]...");
				}
				else
				{
					bytesToRead = 3;
					worker.ReportProgress(0, "BytesToRead = 3 [" + DateHelper.CurrentTime.ToShortTimeString() + "]...");
				}
				
				// Read from the meter
				recordedBytes = Read(bytesToRead);

				// Any read that returns fewer bytes than expected, including none, pauses for 25
				// ms so the loop does not spin.
				if (recordedBytes != bytesToRead)
				{
					Thread.Sleep(25);
				}

				// Write out to meter logging control
				if (recordedBytes > 0)
				{
					worker.ReportProgress(0, "Logging comms [" + DateHelper.CurrentTime.ToShortTimeString() + "]...");
					// Logs the whole buffer on every read, not just the newly arrived bytes.
					MeterCommunications.LogMeter(ReceiveBuffer.ToArray());
				}
				if (rated)
				{
					worker.ReportProgress(0, "MeterReset = true [" + DateHelper.CurrentTime.ToShortTimeString() + "]...");
					// Each new pulse after the reset is counted and answered. Parsing is tried
					// only on polls that bring no fresh pulse at the tail.
					if (CheckForPulse())
					{
						meterPacketCount++;

						worker.ReportProgress(0, "Packet Received [" + meterPacketCount.ToString() + "], Sending Response...");

						// Send null byte response back to meter
						WriteNullByte();

						Thread.Sleep(25);
					}
					else if (meterPacketCount >= 3)
					{
						worker.ReportProgress(0, $"PacketsReceived >= 3 [{ DateHelper.CurrentTime.ToShortTimeString() }]...");

						String[] lines = null; 

						// The splitter matches the pulse type, so fragments are the pieces between
						// any of that pulse's three characters.
						if (pulseType == PulseType.ESC_v_1)
							lines = Encoding.ASCII.GetString(ReceiveBuffer.ToArray()).Split(new char[] { (char)27/*ESC*/, (char)'v', (char)1/*STX*/ }, StringSplitOptions.RemoveEmptyEntries);
						else
						{
							lines = Encoding.ASCII.GetString(ReceiveBuffer.ToArray()).Split(new char[] { (char)29/*GS*/, (char)'r', (char)1/*STX*/ }, StringSplitOptions.RemoveEmptyEntries);
							worker.ReportProgress(0, "Lines To Parse = " + lines.Length.ToString());
						}

						bool bFoundStart = false, bFoundEnd = false, bFoundNets = false;
						foreach (var s in lines)
						{
							// Start marker: "DATE" together with "SALE #", or "SALE NUMBER".
							// Because this is an else-if chain, a fragment holding several markers
							// counts only for the first one that matches.
							if( (s.Contains("DATE") && s.Contains("SALE #")) || s.Contains("SALE NUMBER"))
							{
								if (pulseType == PulseType.GS_r_1)
									worker.ReportProgress(0, "Found SALE NUMBER in data");
								bFoundStart = true;
							}
							else if( (pulseType == PulseType.ESC_v_1 && s.Contains("COUNT")) || (pulseType == PulseType.GS_r_1 && s.Contains("END NET COUNT")) )
							{
								if (pulseType == PulseType.GS_r_1)
									worker.ReportProgress(0, "Found END NET COUNT in data");
								bFoundEnd = true;
							}
							else if(s.Contains("GALLONS") || s.Contains("NET DELIV"))
							{
								if (pulseType == PulseType.GS_r_1)
									worker.ReportProgress(0, "Found NET DELIVERY in data");
								bFoundNets = true;
							}
						}

						if (bFoundStart && bFoundEnd && bFoundNets)
						{
							worker.ReportProgress(0, "Found needed meter data!");

							// Counts polls that saw all three markers. Three such polls are
							// required, so the buffer is re-examined while more data keeps
							// arriving.
							messageCount++;

							// RemoveEmptyEntries drops empty pieces, so this holds only when the
							// final fragment contains nothing but whitespace, for example a
							// trailing "\r\n".
							if (messageCount >= 3 && (String.IsNullOrWhiteSpace(lines[lines.Length - 1].Trim())))
							{
								if (pulseType == PulseType.GS_r_1)
									worker.ReportProgress(0, "Needed Data Gathered!!!");

								// Both flags become true only here. The second one is what sends
								// control into parsing after the loop.
								found = true;
								errorDuringProcessing = true;
							}
						}
						else
						{
							worker.ReportProgress(0, "Still missing needed meter data!");
						}
					}
				}
				else
				{
					worker.ReportProgress(0, "MeterReset = false [" + DateHelper.CurrentTime.ToShortTimeString() + "]...");
					
					// check for a pulse
					if (CheckForPulse())
					{
						// Send null byte response back to meter
						WriteNullByte();

						Thread.Sleep(25);

						worker.ReportProgress((int)ReportProgressType.SetStatus, "Meter Reset...");

						rated = true;
					}
					else {
						worker.ReportProgress((int)ReportProgressType.SetStatus, "No Pulse Yet");
					}
				}
			}

			// False after cancellation, in which case the MeterData returned has only default
			// values.
			if (errorDuringProcessing)
			{
				worker.ReportProgress(0, "Parsing data from meter...");
				worker.ReportProgress(0, "Data:");

				if (pulseType == PulseType.ESC_v_1)
				{
					worker.ReportProgress(0, Encoding.ASCII.GetString(ReceiveBuffer.ToArray()));
				}
				else
				{
					var strings = Encoding.ASCII.GetString(ReceiveBuffer.ToArray()).Split(new char[] { (char)29/*GS*/, (char)'r', (char)1/*STX*/ }, StringSplitOptions.RemoveEmptyEntries);

					int ct = 1;
					foreach (var s in strings)
					{
						worker.ReportProgress(0, ct.ToString().PadLeft(2) + " | " + s);
						ct++;
					}
				}

				// ParseData decodes the same static buffer that the loop just filled.
				md = ParseData();
			}
			else
			{
				worker.ReportProgress(0, "Meter communiction failed!...");
			}

			return md;
		}

		/// <summary>
			/// Parses the date from the meter into a MeterData object.
			/// </summary>
		private static MeterData ParseData()
		{
			MeterData md = new MeterData();
			int i = 0, offset = 0;
			bool foundData = false;
			// Encoding.ASCII turns any byte above 127 into '?'.
			string d = Encoding.ASCII.GetString(ReceiveBuffer.ToArray());
			MeterCommunications.LogMeter(Encoding.ASCII.GetBytes("WHOLE BUFFER = *** "+ d + " ***"));
			bool errorDuringProcessing = false;

			worker.ReportProgress((int)ReportProgressType.SetStatus, "Parsing Data for meter with PulseType = " + pulseType.ToString());

			// GS r output is read at fixed columns of each fragment. None of these Substring or
			// Convert calls is caught here, so a short or non-numeric line throws up to Start's
			// catch.
			if( pulseType == PulseType.GS_r_1)
			{
				String[] strings = Encoding.ASCII.GetString(ReceiveBuffer.ToArray()).Split(new char[] { (char)29/*GS*/, (char)'r', (char)1/*STX*/ }, StringSplitOptions.RemoveEmptyEntries);

				foreach (var s in strings)
				{
					// A "START COUNT" line that also contains '/' is taken as the date here, not
					// as the count. The date is the 17 characters starting at column 18.
					if (s.Contains("START") && s.Contains("/"))
					{
						md.DateTime = s.Substring(18, 17);
						MeterCommunications.LogMeter(Encoding.ASCII.GetBytes("DATE = " + md.DateTime));
						
						worker.ReportProgress((int)ReportProgressType.SetStatus, "Date/Time: " + md.DateTime);
					}
					else if(s.Contains("SALE NUMBER"))
					{
						// Reads the six characters starting at column 29. Convert.ToInt32 accepts
						// surrounding spaces, so " 1234 " becomes 1234.
						string n = s.Substring(29, 6);
						MeterCommunications.LogMeter(Encoding.ASCII.GetBytes("SALE NUMBER = " + n));
						md.SaleNumber = Convert.ToInt32(n);
						
						worker.ReportProgress((int)ReportProgressType.SetStatus, "Sale Number: " + md.SaleNumber.ToString());
					}
					else if (s.Contains("START COUNT"))
					{
						// Nine characters starting at column 18, for example "  1024.50" becomes
						// 1024.50.
						string n = s.Substring(18, 9);
						MeterCommunications.LogMeter(Encoding.ASCII.GetBytes("START COUNT = " + n));
						md.QuantityBeginning = Convert.ToDecimal(n);
						
						worker.ReportProgress((int)ReportProgressType.SetStatus, "Beginning Qty: " + md.QuantityBeginning.ToString());
					}
					else if (s.Contains("END NET COUNT"))
					{
						string n = s.Substring(18, 9);
						MeterCommunications.LogMeter(Encoding.ASCII.GetBytes("END NET COUNT = " + n));
						md.QuantityEnding = Convert.ToDecimal(n);
						
						worker.ReportProgress((int)ReportProgressType.SetStatus, "Ending Qty: " + md.QuantityEnding.ToString());
					}
					else if (s.Contains("NET DELIVERY"))
					{
						string n = s.Substring(18, 9);
						MeterCommunications.LogMeter(Encoding.ASCII.GetBytes("NET DELIVERY = " + n));
						md.FuelQuantity = Convert.ToDecimal(n);

						worker.ReportProgress((int)ReportProgressType.SetStatus, "Fuel Qty: " + md.FuelQuantity.ToString());
					}
				}

				// Success needs a positive fuel quantity and sale number; the date and counts are
				// not checked.
				md.Success = (md.FuelQuantity > 0.0m && md.SaleNumber > 0);
			}
			else
			{
				/*
				 * Parse out the sale number
				 */
				while (i < d.Length && !foundData)
				{
					// Short-circuiting means that when i lies within 11 characters of the end, the
					// "ALE" lookahead is never evaluated. That 'S' then stops the whole scan
					// through the else branch.
					if (d[i].Equals('S') && (i >= (d.Length - 11) || (d[i + 1] == 'A' && d[i + 2] == 'L' && d[i + 3] == 'E')))
					{
						if (i < (d.Length - 11))
						{
							// offset becomes 1 when the character after "SALE " is 'N', as in
							// "SALE NUMBER"; "SALE #" keeps offset 0. The offset picks the layout
							// for every later field.
							if (d[i + 1] == 'A' && d[i + 2] == 'L' && d[i + 3] == 'E' && (d[i + 5] != '#') && (d[i + 5] == 'N'))
							{
								offset = 1;
							}

							switch (offset)
							{
								case 0:
									try
									{
										// With offset 0, the six characters after "SALE #" are
										// read. TryParse leaves 0 on non-numeric text, yet the
										// value is still treated as found.
										string n = d.Substring(i + 6, 6);
										MeterCommunications.LogMeter(Encoding.ASCII.GetBytes("SALE NUMBER = " + n));
										int saleNumber = 0;
										int.TryParse(n, out saleNumber);
										md.SaleNumber = saleNumber;
									}
									catch
									{
										worker.ReportProgress(0, "Unable to parse Sale Number from meter data!");

										i = d.Length;
										md.SaleNumber = 0;

										errorDuringProcessing = true;
									}
									break;
								case 1:
									try
									{
										// With offset 1, the number sits 29 characters past the
										// 'S'. Text that is too short or not numeric lands in the
										// catch, which ends the scan and sets the error flag.
										string n = d.Substring(i + 29, 6);
										MeterCommunications.LogMeter(Encoding.ASCII.GetBytes("SALE NUMBER = " + n));
										md.SaleNumber = Convert.ToInt32(n);
									}
									catch
									{
										worker.ReportProgress(0, "Unable to parse Sale Number from meter data!");

										i = d.Length;
										md.SaleNumber = 0;

										errorDuringProcessing = true;
									}
									break;
							}
							if (!errorDuringProcessing)
							{
								// Reset the message
								worker.ReportProgress((int)ReportProgressType.SetStatus, "Sale Number: " + md.SaleNumber.ToString());
								foundData = true;
							}
						}
						else
						{
							i = d.Length;
						}
					}
					i++;
				}

				/*
				 * Parse out the datetime string
				 */
				if (offset == 1)
				{
					i = 0;
				}

				foundData = false;
				while (i < d.Length && !foundData)
				{
					switch (offset)
					{
						case 0:
							// Matches "DATE" and takes 17 characters after one separator
							// character.
							if (d[i].Equals('D'))
							{
								if (d[i + 1].Equals('A'))
								{
									if (d[i + 2].Equals('T'))
									{
										if (d[i + 3].Equals('E'))
										{
											md.DateTime = d.Substring(i + 5, 17);
											MeterCommunications.LogMeter(Encoding.ASCII.GetBytes("DATE = " + md.DateTime));
											// Moves past the date so the count search starts after
											// it.
											i += 17;
											foundData = true;
										}
									}
								}
							}
							break;
						case 1:
							// With offset 1, the date is taken 18 characters after the first 'S'
							// in the buffer, the same column the GS r path uses.
							if (d[i].Equals('S'))
							{
								md.DateTime = d.Substring(i + 18, 17);
								MeterCommunications.LogMeter(Encoding.ASCII.GetBytes("DATE = " + md.DateTime));
								i += 17;
								foundData = true;
							}
							break;
					}

					if (foundData)
					{
						// Reset the message
						worker.ReportProgress((int)ReportProgressType.SetStatus, "Date/Time: " + md.DateTime);
					}
					else
					{
						i++;
					}
				}

				/*
				 * Parse out counts
				 */
				if (offset == 1)
				{
					i = 0;
				}

				foundData = false;
				// Looks for "COUNT: START" with more than 35 characters still following the 'C'.
				for(;i<d.Length && foundData == false;i++)
				{
					if (d[i].Equals('C'))
					{
						if (i < (d.Length - 35))
						{
							if (d[i + 1].Equals('O'))
							{
								if (d[i + 2].Equals('U'))
								{
									if (d[i + 3].Equals('N'))
									{
										if (d[i + 4].Equals('T'))
										{
											if (d[i + 5].Equals(':'))
											{
												if (d[i + 6].Equals(' '))
												{
													if (d[i + 7].Equals('S'))
													{
														if (d[i + 8].Equals('T'))
														{
															if (d[i + 9].Equals('A'))
															{
																if (d[i + 10].Equals('R'))
																{
																	if (d[i + 11].Equals('T'))
																	{
																		// Takes a 23-character window after "START". For
																		// example, " 1234.5 END 1240.7" splits at "END" into
																		// a beginning of 1234.5 and an ending of 1240.7.
																		string tmp = d.Substring(i + 12, 23);
																		int pos = tmp.IndexOf("END");
																		
																		try
																		{
																			// When "END" is absent, pos is -1 and the ending is
																			// left at 0. The Substring(0, -1) below then throws
																			// and is reported as a beginning-quantity error.
																			if (pos > 0)
																			{
																				string n = tmp.Substring(pos + 3).Trim();
																				MeterCommunications.LogMeter(Encoding.ASCII.GetBytes("ENDING QTY = " + n));
																				md.QuantityEnding = Convert.ToDecimal(n);
																			}
																		}
																		catch
																		{
																			worker.ReportProgress((int)ReportProgressType.SetStatus, "Error parsing ending quantity!");

																			i = d.Length;
																			md.QuantityEnding = 0.0m;

																			errorDuringProcessing = true;
																		}

																		try
																		{
																			string n = tmp.Substring(0, pos).Trim();
																			MeterCommunications.LogMeter(Encoding.ASCII.GetBytes("BEGINNING QTY = " + n));
																			md.QuantityBeginning = Convert.ToDecimal(n);
																		}
																		catch
																		{
																			worker.ReportProgress((int)ReportProgressType.SetStatus, "Error parsing beginning quantity!");

																			i = d.Length;
																			md.QuantityBeginning = 0.0m;

																			errorDuringProcessing = true;
																		}

																		if (!errorDuringProcessing)
																		{
																			// Reset the message
																			worker.ReportProgress((int)ReportProgressType.SetStatus, "Beginning Qty: " + md.QuantityBeginning.ToString());
																			worker.ReportProgress((int)ReportProgressType.SetStatus, "Ending Qty: " + md.QuantityEnding.ToString());
																			foundData = true;
																		}
																	}
																}
															}
														}
													}
												}
											}
										}
									}
								}
							}
						}
						else
						{
							// Any 'C' within 35 characters of the end stops this scan, not just
							// one that starts "COUNT".
							worker.ReportProgress((int)ReportProgressType.SetStatus, "Unable to parse beginning and ending quantities!");

							i = d.Length;
						}
					}
				}

				/*
				 * Parse out fuel quantity
				 */
				if (offset == 1)
				{
					i = 0;
				}

				foundData = false;
				while (i < d.Length && foundData == false)
				{
					// Matches "VERY", as in "DELIVERY", and converts the 15 characters that
					// follow. Blank or non-numeric text throws into the catch.
					if (d[i].Equals('V'))
					{
						if (i < (d.Length - 19))
						{
							if (d[i + 1].Equals('E'))
							{
								if (d[i + 2].Equals('R'))
								{
									if (d[i + 3].Equals('Y'))
									{
										try
										{
											string n = d.Substring(i + 4, 15);
											MeterCommunications.LogMeter(Encoding.ASCII.GetBytes("GALLONS = " + n));
											md.FuelQuantity = Convert.ToDecimal(n);
										}
										catch
										{
											worker.ReportProgress((int)ReportProgressType.SetStatus, "Error parsing fuel quantity!");

											i = d.Length;

											errorDuringProcessing = true;
										}

										if (!errorDuringProcessing)
										{
											// Reset the message
											worker.ReportProgress((int)ReportProgressType.SetStatus, "Fuel Qty: " + md.FuelQuantity.ToString());
											foundData = true;
										}
									}
								}
							}
						}
						else
						{
							// Any 'V' within 19 characters of the end stops this scan.
							worker.ReportProgress((int)ReportProgressType.SetStatus, "Unable to parse fuel quantity!");

							i = d.Length;
						}
					}

					if (!foundData)
					{
						i++;
					}
				}

				/*
				 * Parse out multiple deliveries
				 */
				foundData = false;
				// There is no reset to 0 here, even with offset 1, so "MULT" is found only after
				// the point where the fuel search stopped.
				for (; i < d.Length && foundData == false; i++)
				{
					if (d[i].Equals('M') && (i < (d.Length - 4)))
					{
						if (d[i + 1].Equals('U'))
						{
							if (d[i + 2].Equals('L'))
							{
								if (d[i + 3].Equals('T'))
								{
									MeterCommunications.LogMeter(Encoding.ASCII.GetBytes("*** MULTIPLE DELIVERIES AT SAME SITE ****"));
									md.MultipleDeliveriesAtSameSite = true;
									foundData = true;
								}
							}
						}
					}
				}

				if (!errorDuringProcessing)
				{
					// Reset the message
					worker.ReportProgress((int)ReportProgressType.SetStatus, "Multiple Sites: " + md.MultipleDeliveriesAtSameSite.ToString());
				}

				// Unlike the GS r path, Success here does not require a sale number, only a
				// positive fuel quantity and no parse error.
				md.Success = (md.FuelQuantity > 0 && !errorDuringProcessing);
			}

			return md;
		}

		/// <summary>
		/// Sets up the static variables required for communicating with the meter.
		/// </summary>
		internal static void Clear(BackgroundWorker backgroundWorker, IBluetoothCommunications btCommunications)
		{
			// Clear only reads and answers pulses; it never parses or returns data.
			communicationPort = btCommunications;
			worker = backgroundWorker;

			try
			{
				/*
				* Main Loop
				*/
				bool Found = false;
				int BytesToRead;
				MeterData md = new MeterData();
				int RecordedBytes = 0;

				worker.ReportProgress(0, "Starting comms [" + DateHelper.CurrentTime.ToShortTimeString() + "]...");

				lastReceiveBufferLength = -1;

				ReceiveBuffer = new List<byte>();

				// Found is never set inside the loop, so only cancellation ends it.
				while (Found == false && !worker.CancellationPending)
				{
					// Set up variables
					BytesToRead = 50;
					worker.ReportProgress(0, "BytesToRead = 50 [" + DateHelper.CurrentTime.ToShortTimeString() + "]...");

					// Read from the meter
					RecordedBytes = Read(BytesToRead,2500);

					// This read passes a 2500 ms timeout to ReceiveBytes, unlike the untimed read
					// in Communicate.
					if (RecordedBytes != BytesToRead)
					{
						Thread.Sleep(25);
					}

					// Write to meter logging control
					if (RecordedBytes > 0)
					{
						worker.ReportProgress(0, "Logging comms [" + DateHelper.CurrentTime.ToShortTimeString() + "]...");
						MeterCommunications.LogMeter(ReceiveBuffer.ToArray());
					}

					// check for a pulse
					if (CheckForPulse())
					{
						// Send null byte response back to meter
						WriteNullByte();

						Thread.Sleep(25);

						worker.ReportProgress((int)ReportProgressType.SetStatus, "Meter Reset...");
					}
				}
			}
			catch (Exception ex)
			{
				// Exceptions are logged and swallowed, so the caller cannot tell a failure from a
				// cancellation.
				Logging.SetupLogging().Error(LoggingType.MangoMobile_MeterCommunications, "Error in Communications for Meter", ex, true);
			}


		}
		/// <summary>
		/// Method for starting the metering comms.
		/// </summary>
		/// <returns></returns>
		public static MeterData Start(BackgroundWorker backgroundWorker, IBluetoothCommunications btCommunications)
		{
			// This blank MeterData is what the caller gets if Communicate throws.
			MeterData retVal = new MeterData();

			communicationPort = btCommunications;
			worker = backgroundWorker;

			try
			{
				retVal = Communicate();
			}
			catch (Exception ex)
			{
				Logging.SetupLogging().Error(LoggingType.MangoMobile_MeterCommunications, "Error in Communications for Meter", ex, true);
			}

			return retVal;
		}

		/// <summary>
		/// Writes a null byte to the meter.
		/// </summary>
		private static void WriteNullByte()
		{
			// The reply to every pulse is a single 0x00 byte.
			worker.ReportProgress((int)ReportProgressType.SetStatus, "Responding to pulse");
			((ISerialCommunications)communicationPort).Send(new byte[] { 0 });
		}

		/// <summary>
		/// Determines whether the meter has been reset or not.
		/// </summary>
		/// <returns></returns>
		private static bool CheckForPulse()
		{
			bool retVal = false;

			// A pulse is detected only when the buffer has grown since the last check. For
			// example, if the buffer still holds 40 bytes ending in a pulse on the next poll, the
			// result is false.
			if (lastReceiveBufferLength != ReceiveBuffer.Count)
			{
				if (ReceiveBuffer.Count >= 3)
				{
					int rbc = ReceiveBuffer.Count;

					// 27, 118, 1 and 29, 114, 1 are ESC 'v' STX and GS 'r' STX in ASCII. They must
					// be the very last three bytes, so any bytes arriving after a pulse in the
					// same read hide it.
					if (ReceiveBuffer[rbc - 3] == 27 && ReceiveBuffer[rbc - 2] == 118 && ReceiveBuffer[rbc - 1] == 1)
					{
						retVal = true;
						pulseType = PulseType.ESC_v_1;
					}
					else if(ReceiveBuffer[rbc - 3] == 29 && ReceiveBuffer[rbc - 2] == 114 && ReceiveBuffer[rbc - 1] == 1)
					{
						retVal = true;
						pulseType = PulseType.GS_r_1;
					}

					if (retVal)
					{
						worker.ReportProgress((int)ReportProgressType.SetStatus, "Received pulse -> PulseType = " + pulseType.ToString());
					}
					else
					{
						worker.ReportProgress((int)ReportProgressType.SetStatus, "Invalid Pulse Signal (1)");
					}
				}
				else
				{
					worker.ReportProgress((int)ReportProgressType.SetStatus, "Invalid Pulse Signal (2)");
				}
			}
			else
			{
				worker.ReportProgress((int)ReportProgressType.SetStatus, "No pulse received");
			}

			// Updated on every call, whether or not a pulse was seen.
			lastReceiveBufferLength = ReceiveBuffer.Count;

			return retVal;
		}

		/// <summary>
		/// Reads from the meter.
		/// </summary>
		/// <param name="BytesToRead"></param>
		/// <returns></returns>
		private static int Read(int BytesToRead)
		{
			// read from the meter
			byte[] temp = ((ISerialCommunications)communicationPort).ReceiveBytes();

			// Appends whatever the port returns and reports that count; an empty array adds
			// nothing and returns 0.
			if (temp.Length > 0)
			{
				ReceiveBuffer.AddRange(temp);
			}

			return temp.Length;
		}

		/// <summary>
		/// Reads from the meter.
		/// </summary>
		/// <param name="BytesToRead"></param>
		/// <returns></returns>
		private static int Read(int BytesToRead, int timeout)
		{
			// read from the meter
			byte[] temp = ((ISerialCommunications)communicationPort).ReceiveBytes(timeout);

			// Same as the untimed Read, except the timeout is passed through to ReceiveBytes.
			if (temp.Length > 0)
			{
				ReceiveBuffer.AddRange(temp);
			}

			return temp.Length;
		}
	}
}
