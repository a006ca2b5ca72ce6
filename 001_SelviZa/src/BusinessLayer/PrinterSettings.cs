using System;
using System.Xml.Serialization;

using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using SelviZa.Data.Enum;

namespace SelviZa.BusinessLayer
{
	[Serializable]
	public class PrinterSettings
	{
		public PrinterSettings()
		{
		}

		private string name = "";
		public string Name
		{
			// The getter returns a brand name from the type, not the stored name, so a name that
			// maps to another type reads back differently.
			get { return Printer.BrandName(type); }
			// Setting the name also resets Type, so when both are deserialized the one set last
			// wins.
			set { name = value; type = Printer.GetType (this.name); }
		}

		private PrinterCommunicationType communicationType;
		public PrinterCommunicationType CommunicationType
		{
			get { return this.communicationType; }
			set { this.communicationType = value; }
		}

		private PrinterType type;
		public PrinterType Type
		{
			get { return this.type; }
			set { this.type = value; }
		}

		private string macAddress = "";
		public string MACAddress
		{
			get { return this.macAddress; }
			set { this.macAddress = value; }
		}

		/// <summary>
		/// Derived from Type and left out of serialization.
		/// </summary>
		[XmlIgnore]
		public int PrintWidth
		{
			get {
				// Printer types not listed fall back to a width of 3.
				int width = 3;
				switch (Type)
				{
				case PrinterType.ZQ310:
				case PrinterType.ZQ610_DarkShade:
				case PrinterType.ZQ610_LightShade:
				case PrinterType.P25_N_ESCPOS:
				case PrinterType.P25_Z_ESCPOS:
				case PrinterType.XD5:
				case PrinterType.ZQ520_DarkShade:
				case PrinterType.ZQ520_LightShade:
				case PrinterType.MPRP25:
				case PrinterType.IMZ320:
					width = 4;
					break;
				case PrinterType.ZQ510:
				case PrinterType.MPT_II:
				case PrinterType.AlungerAL061:
				case PrinterType.AlungerAL061Dev:
				case PrinterType.ZQ630:
				case PrinterType.ZQ630_LightShade:
				case PrinterType.ZQ320:
				case PrinterType.Ugate:
				case PrinterType.UPrint:
				case PrinterType.XD3:
				case PrinterType.ZQ620_DarkShade:
				case PrinterType.ZQ620_LightShade:
					width = 3;
					break;
				case PrinterType.DR10:
				case PrinterType.DR20:
				case PrinterType.DR40:
				case PrinterType.SCP330:
				case PrinterType.CMP10:
				case PrinterType.MPRP10:
				case PrinterType.MPRP10_ESCPOS:
					width = 2;
					break;
				default:
					break;
				}
				// Reading this property also writes to the database when the route's stored width
				// differs, so every read can cause an update.
				if (DataAccess.TodaysRouteSettings.PrintWidth != width) {	// Save the print size setting to the route when it changes
					DataAccess.TodaysRouteSettings.PrintWidth = width;
					DataAccess.Database.Update(DataAccess.TodaysRouteSettings);
				}
				return width;
			}
		}

		[XmlIgnore]
		public int PrintHeadSize
		{
			get {
				// Dot counts go with the widths above: 832 for width 4, 576 for 3, 384 for 2.
				// Unlisted types print at PrintWidth's fallback of 3, so they get 576.
				int length = 576;
				switch (Type)
				{
				case PrinterType.ZQ310:
				case PrinterType.ZQ610_DarkShade:
				case PrinterType.ZQ610_LightShade:
				case PrinterType.P25_N_ESCPOS:
				case PrinterType.P25_Z_ESCPOS:
				case PrinterType.XD5:
				case PrinterType.ZQ520_DarkShade:
				case PrinterType.ZQ520_LightShade:
				case PrinterType.MPRP25:
				case PrinterType.IMZ320:
					length = 832;
					break;
				case PrinterType.ZQ510:
				case PrinterType.MPT_II:
				case PrinterType.AlungerAL061:
				case PrinterType.AlungerAL061Dev:
				case PrinterType.ZQ630:
				case PrinterType.ZQ630_LightShade:
				case PrinterType.ZQ320:
				case PrinterType.Ugate:
				case PrinterType.UPrint:
				case PrinterType.XD3:
				case PrinterType.ZQ620_DarkShade:
				case PrinterType.ZQ620_LightShade:
					length = 576;
					break;
				case PrinterType.DR10:
				case PrinterType.DR20:
				case PrinterType.DR40:
				case PrinterType.SCP330:
				case PrinterType.CMP10:
				case PrinterType.MPRP10:
				case PrinterType.MPRP10_ESCPOS:
					length = 384;
					break;
				default:
					break;
				}
				return length;
			}
		}

		/// <summary>
		/// In the ESCPOS language the font commands do not seem to reliably stay active line to line
		///	As a result each print line needs to have the proper font command to the printer
		///	before each and every line printed.  In basic mode languages (non-ESCPOS) the font
		///	command is sent once and then stays active until a different font command is sent.
		/// </summary>
		public bool RequireFontWithEachLine
		{
			get {
				bool dontKeepFontSelected = false;
				// MPRP25, IMZ320 and XD5 are included here although their type names carry no
				// ESCPOS suffix.
				if (type == PrinterType.P25_N_ESCPOS || type == PrinterType.P25_Z_ESCPOS || type == PrinterType.MPRP10_ESCPOS || type == PrinterType.MPRP25 || type == PrinterType.IMZ320 || type == PrinterType.XD5)
				{
					dontKeepFontSelected = true;
				}
				return dontKeepFontSelected;
			}
		}
	}
}
