/*
 * Reflection-based enum helpers map values to display text or resource IDs, and Graphics turns
 * image files into byte arrays. GetCameraBitmapFromFile rewrites the photo on disk in up to two
 * passes, first scaled and re-encoded, then rotated per its EXIF orientation, before reading it
 * back, encoding it to JPEG bytes and stripping APP2 segments from them. GetTextColor picks black
 * or white text for a background. Two Json.NET converters map DateTime values to date-only strings
 * and empty GUIDs to blank strings in both directions.
 */
using System;
using Android.Graphics;
using System.ComponentModel;
using System.Reflection;
using Newtonsoft.Json;
using System.IO;
using SelviZa.Common.DataLayer.Data;

namespace SelviZa.Common.Utilities
{
    public static class EnumExtensions
    {
        public static string ToDescription<TEnum>(this TEnum EnumValue)
        {
            // Falls back to the enum name when the value has no matching field, as with a combined
            // flags value, or has no DescriptionAttribute.
            string Description = EnumValue.ToString();
            FieldInfo fi = EnumValue.GetType().GetField(EnumValue.ToString());
            if (fi != null)
            {
                DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (attributes != null && attributes.Length > 0)
                {
                    Description = attributes[0].Description;
					try
					{
						// The attribute text is then treated as a string resource name; if such a
						// resource exists its localized text replaces it, and any lookup failure
						// keeps the attribute text.
						int resId = Android.App.Application.Context.Resources.GetIdentifier("@string/" +
							Description, null, Android.App.Application.Context.PackageName);
						if (resId > 0)
							Description = Android.App.Application.Context.GetString(resId);
					}
					catch { }
                }
            }
            return Description;
        }

		public static int GetResourceId<TEnum>(this TEnum EnumValue)
		{
			// Returns the ResourceId from the value's LanguageAttribute, or 0 when there is no
			// such field or attribute.
			int resourceId = 0;
			FieldInfo fi = EnumValue.GetType().GetField(EnumValue.ToString());
			if (fi != null)
			{
				LanguageAttribute[] attributes = (LanguageAttribute[])fi.GetCustomAttributes(typeof(LanguageAttribute), false);
				if (attributes != null && attributes.Length > 0)
				{
					resourceId = attributes[0].ResourceId;
				}
			}

			return resourceId;

		}
    }

    public class Graphics
    {
        /// <summary>
        /// Returns null when the file is missing or cannot be decoded, otherwise the image
        /// re-encoded as PNG, where the quality argument has no effect because PNG is lossless.
        /// Recycle frees the native pixel memory once the bytes are copied out.
        /// </summary>
        public static byte[] GetBitmapFromFile(string path)
        {
            byte[] picBytes = null;

            if (File.Exists(path))
            {
                Android.Graphics.BitmapFactory.Options options = new Android.Graphics.BitmapFactory.Options();
                options.InPreferredConfig = Android.Graphics.Bitmap.Config.Argb8888;
                Android.Graphics.Bitmap bitmap = Android.Graphics.BitmapFactory.DecodeFile(path, options);

                if (bitmap != null)
                {
                    using (MemoryStream stream = new MemoryStream())
                    {
                        bitmap.Compress(Bitmap.CompressFormat.Png, 100, stream);
                        picBytes = stream.ToArray();
                    }
                    bitmap.Recycle();
                }
            }

            return picBytes;
        }

		public static byte[] GetCameraBitmapFromFile(string fileAndPath, CameraResolutionType cameraResolutionType)
		{
			var Log = BusinessLayer.Interface.Logging.SetupLogging();

			Log.Debug(Data.Enum.LoggingType.Deployment, $"***GetCameraBitmapFromFile*** In Routine");

			byte[] picBytes = null;
			int maxPictureHeight = 640;
			int maxPictureWidth = 800;
			int pictureQuality = 90;

			// Low, High and anything else through the default branch set the size limits and JPEG
			// quality used by every encode below.
			switch (cameraResolutionType)
			{
				case CameraResolutionType.Low:
					maxPictureHeight = 320;
					maxPictureWidth = 400;
					pictureQuality = 75;
					break;
				case CameraResolutionType.High:
					maxPictureHeight = 1280;
					maxPictureWidth = 1600;
					pictureQuality = 90;
					break;
				default:
					maxPictureHeight = 640;
					maxPictureWidth = 800;
					pictureQuality = 90;
					break;
			}


			Log.Debug(Data.Enum.LoggingType.Deployment, $"***GetCameraBitmapFromFile*** fileAndPath = {fileAndPath}");

			if (File.Exists(fileAndPath))
			{
				Log.Debug(Data.Enum.LoggingType.Deployment, $"***GetCameraBitmapFromFile*** Found file");

				Android.Graphics.BitmapFactory.Options bitmapOptions = new Android.Graphics.BitmapFactory.Options();
				bitmapOptions.InJustDecodeBounds = false;

				Log.Debug(Data.Enum.LoggingType.Deployment, $"***GetCameraBitmapFromFile*** Set bitmapOptions");

				try
				{
					Android.Graphics.Matrix matrix = new Android.Graphics.Matrix();
					var ei = new Android.Media.ExifInterface(fileAndPath);
					// Orientation is read before the file is overwritten, because the JPEG written
					// by Bitmap.Compress carries no EXIF orientation tag.
					var orientation = (Android.Media.Orientation)ei.GetAttributeInt(Android.Media.ExifInterface.TagOrientation, (int)Android.Media.Orientation.Undefined);

					using (Android.Graphics.Bitmap originalBitmap = Android.Graphics.BitmapFactory.DecodeFile(fileAndPath, bitmapOptions))
					{
						Log.Debug(Data.Enum.LoggingType.Deployment, $"***GetCameraBitmapFromFile*** Decoded file");

						double scaleSize = 1;
						// When either limit is exceeded, landscape images scale by the height
						// limit and others by the width limit: 4000x3000 at the default limits
						// scales by 640/3000 to 853x640, while 3000x4000 scales by 800/3000 to
						// 800x1066.
						if (originalBitmap.Height > maxPictureHeight || originalBitmap.Width > maxPictureWidth)
						{
							// We need to scale our picture first
							if (originalBitmap.Width > originalBitmap.Height)
							{
								scaleSize = (double)maxPictureHeight / originalBitmap.Height;
							}
							else
							{
								scaleSize = (double)maxPictureWidth / originalBitmap.Width;
							}
						}

						// The file is rewritten at pictureQuality even when scaleSize stays 1.
						using (Android.Graphics.Bitmap scaledOriginalBitmap = Android.Graphics.Bitmap.CreateScaledBitmap(originalBitmap, (int)(originalBitmap.Width * scaleSize), (int)(originalBitmap.Height * scaleSize), true))
						{
							//Save the scaled image back to the file
							Stream stream = new FileStream(fileAndPath, FileMode.Create);
							if (scaledOriginalBitmap.Compress(Android.Graphics.Bitmap.CompressFormat.Jpeg, pictureQuality, stream))
							{
								stream.Flush();
								stream.Close();
							}

							scaledOriginalBitmap.Recycle();
						}
						originalBitmap.Recycle();
					}

					//rotate image if needed
					int rotationRequired = 0;
					// Only the three rotate tags produce a rotation; the listed flip, transpose,
					// normal and undefined cases leave it at 0, while any value not listed falls
					// to the default of 90 degrees.
					switch (orientation)
					{
						case Android.Media.Orientation.Rotate180:
							rotationRequired = 180;
							break;
						case Android.Media.Orientation.Rotate90:
							rotationRequired = 90;
							break;
						case Android.Media.Orientation.Rotate270:
							rotationRequired = 270;
							break;
						case Android.Media.Orientation.Undefined:
							break;
						case Android.Media.Orientation.Normal:
							break;
						case Android.Media.Orientation.FlipHorizontal:
							break;
						case Android.Media.Orientation.FlipVertical:
							break;
						case Android.Media.Orientation.Transpose:
							break;
						case Android.Media.Orientation.Transverse:
							break;
						default:
							rotationRequired = 90;
							break;
					}

					if (rotationRequired != 0)
					{
						// Decodes the already scaled file written above, applies the rotation
						// through the matrix, and overwrites the file a second time.
						Android.Graphics.Bitmap bitmap = Android.Graphics.BitmapFactory.DecodeFile(fileAndPath, bitmapOptions);

						//rotate by the required angle
						matrix.PreRotate(rotationRequired);

						//Create the rotated bitmap
						bitmap = Android.Graphics.Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, false);
						matrix.Dispose();
						matrix = null;

						Stream stream = new FileStream(fileAndPath, FileMode.Create);
						if (bitmap.Compress(Android.Graphics.Bitmap.CompressFormat.Jpeg, pictureQuality, stream))
						{
							stream.Flush();
							stream.Close();
						}
						bitmap.Recycle();
					}

					//After saving the file, read it back in as a byte array
					using (Android.Graphics.Bitmap bitmap = Android.Graphics.BitmapFactory.DecodeFile(fileAndPath, bitmapOptions))
					{
						// The returned bytes are a fresh JPEG encode of the file on disk, not the
						// file's own bytes.
						if (bitmap != null)
						{
							using (MemoryStream stream = new MemoryStream())
							{
								bitmap.Compress(Android.Graphics.Bitmap.CompressFormat.Jpeg, pictureQuality, stream);
								picBytes = stream.ToArray();
							}
						}
						bitmap.Recycle();
					}

					//Strip APP2 (0xFF 0xE2) segments from the JPEG data
					using (MemoryStream ms = new MemoryStream(picBytes.Length))
					{
						int temp = 0;
						// Each byte is copied unless it starts an APP2 marker. The two bytes after
						// the marker are the big-endian segment length, which counts themselves,
						// so they are swapped for BitConverter on a little-endian device. Adding
						// length + 1 plus the loop's i++ skips marker and segment: a length of 16
						// advances i by 18.
						for (int i = 0; i < picBytes.Length; i++)
						{
							//Eliminate a header by jumping over it
							if (picBytes[i] == 255 && picBytes[i + 1] == 226)
							{
								i += BitConverter.ToInt16(new byte[] { picBytes[i + 3], picBytes[i + 2] }, 0) + 1;
							}
							else
							{
								ms.Write(new byte[] { picBytes[i] }, 0, 1);
								temp++;
							}
						}
						//Pass back the array with the header removed
						picBytes = ms.ToArray();
					}
				}
				catch (Exception ex)
				{
					// Errors are only logged; the method returns whatever picBytes held at that
					// point, which is null if the failure came before the final encode.
					Log.Error(Data.Enum.LoggingType.Deployment, "Error capturing photo!", ex);
				}
			}

			Log.Debug(Data.Enum.LoggingType.Deployment, $"***GetCameraBitmapFromFile*** Return!");

			return picBytes;
		}

        public static Color GetTextColor(Color backgroundColor)
        {
            Color textColor = Color.Black;
            // Weighted brightness on a 0 to 255 scale is inverted to a darkness from 0 to 1, and
            // white text is chosen when darkness is at least 0.5. Pure red gives 1 - 0.299 =
            // 0.701, so white; yellow gives 1 - 0.886 = 0.114, so black.
            double a = 1 - ((0.299 * backgroundColor.R + 0.587 * backgroundColor.G + 0.114 * backgroundColor.B) / 255);
            if (a >= 0.5)
            {
                textColor = Color.White;
            }

            return textColor;
        }
	}

	/// <summary>
	/// Class to be used when the expected JSON is in the YYYY-MM-DD format.
	/// </summary>
	public class DateOnlyConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            // Handles both DateTime and nullable DateTime.
            return typeof(DateTime?) == objectType || typeof(DateTime) == objectType;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            switch (reader.TokenType)
            {
                case JsonToken.Null:
                    return null;

                // Strings parse with DateTime.TryParse under the current culture and keep any time
                // part; unparseable text returns null instead of throwing.
                case JsonToken.String:
                    string strVal = (reader.Value as string);

                    DateTime parsedVal;
                    if (DateTime.TryParse(strVal, out parsedVal))
                    {
                        return parsedVal;
                    }

                    return null;

                // Tokens Json.NET already read as dates have their time dropped; for a
                // DateTimeOffset, Date is the date on that offset's own clock.
                case JsonToken.Date:
                    if (reader.ValueType != null && reader.ValueType == typeof(DateTimeOffset))
                    {
                        return ((DateTimeOffset)reader.Value).Date;
                    }

                    return ((DateTime)reader.Value).Date;

                // Numbers, booleans and any other token types are rejected.
                default:
                    throw new ArgumentException("Invalid JSON token type");
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            // Null is written as an empty string, which ReadJson's TryParse turns back into null.
            if (value == null)
            {
                writer.WriteValue("");
                return;
            }

            // Only the date is written, so any time of day is lost.
            writer.WriteValue(((DateTime)value).ToString("yyyy-MM-dd"));
        }
    }

	/// <summary>
	/// Class to be used to convert blank or invalid guids to Guid.Empty.
	/// </summary>
	public class GuidConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return typeof(Guid) == objectType;
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            switch (reader.TokenType)
            {
                // Empty or null text becomes Guid.Empty; other text goes to the Guid constructor,
                // which throws FormatException when the text is malformed.
                case JsonToken.String:
                    var guidText = reader.Value as string;
                    if (string.IsNullOrEmpty(guidText))
                        return Guid.Empty;
                    else
                        return new Guid(guidText);

                case JsonToken.Null:
                    return Guid.Empty;

                default:
                    throw new ArgumentException("Invalid JSON token type");
            }
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var guid = (Guid)value;

            // Guid.Empty is written as an empty string, which ReadJson maps back to Guid.Empty, so
            // empty values round-trip.
            if (Guid.Empty.Equals(value))
            {
                writer.WriteValue("");
                return;
            }

            writer.WriteValue(guid);
        }
    }
}
