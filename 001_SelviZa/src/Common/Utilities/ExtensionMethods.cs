/*
 * Extension helpers used across the app: tolerant string-to-number parsing, decimal rounding, and
 * price, total and quantity text whose decimals and visibility are read from
 * DataAccess.BranchSettings on each call, with ToQuantityString optionally using a per-product
 * override from the database. Other members copy inspection records by reflection, wrap Android
 * calls whose signatures differ by API level, gray a bitmap, count GNSS satellites used in a fix,
 * and wrap text through WordWrap and its BreakLine helper. CleanOrderNoteTags strips a tagged
 * order block from a delivery note, and JavaHolder wraps managed objects for Java-typed slots.
 */
using System;
using System.Reflection;
using Android.Graphics;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using System.Collections.Generic;
using Android.Content;
using Android.Support.V4.Content;
using Android.OS;
using Environment = System.Environment;
using ICSharpCode.SharpZipLib.Zip;
using SelviZa.Common.DataLayer.Data;
using SelviZa.Common.DataLayer.Utility;
using System.Linq;
using static Android.Support.V4.Graphics.Drawable.DrawableCompat;
using Android.Content.Res;
using Android.Locations;

namespace SelviZa.Common.Utilities
{
    public static class ExtensionMethods
    {
        /// <summary>
        /// Marker that brackets an order section inside a delivery note; CleanOrderNoteTags removes
        /// the first and second occurrences and the text between them.
        /// </summary>
        private const string orderNoteTag = "[----------Order----------]";

        public static decimal RoundDown(this decimal number, int decimalPlaces)
		{
			// Shifts the digits left, floors, and shifts back, so it truncates toward negative
			// infinity: 3.4567 with 2 places gives 345.67, floored to 345, then 3.45; -1.234 gives
			// -123.4, floored to -124, then -1.24.
			return Math.Floor(number * (decimal)Math.Pow(10, decimalPlaces)) / (decimal)Math.Pow(10, decimalPlaces);
		}

        public static int ToInt(this string value)
        {
            // Any conversion failure (non-numeric text, a decimal such as "12.5", or a value
            // outside the Int32 range) yields 0, so a failed parse looks the same as a real zero;
            // Convert.ToInt32 also returns 0 for null.
            try
            {
                return Convert.ToInt32(value);
            }
            catch
            {
                return 0;
            }
        }

        public static T[] Populate<T>(this T[] array, T value)
        {
            for (int i = 0; i < array.Length; i++)
            {
                array[i] = value;
            }
            // The array is filled in place; returning it only allows chaining.
            return array;
        }

        public static decimal ToDecimal(this string value)
        {
            decimal retVal;
            // Parses with the current culture; invalid or overflowing text becomes 0, and null
            // also converts to 0.
            try
            {
                retVal = Convert.ToDecimal(value);
            }
            catch
            {
                retVal = 0;
            }
            return retVal;
        }

        /// <summary>
        /// Builds a new T whose properties are copied by name from lastTransaction's runtime type,
        /// so only properties present on both types carry over, and SetValue throws if their types
        /// are incompatible.
        /// </summary>
        public static T GetPropaneInspectionTransaction<T>(this SelviZa.Common.DataLayer.Data.IPropaneInspection lastTransaction, Guid guid) where T : new()
		{
			T t = Activator.CreateInstance<T>();
			PropertyInfo[] properties = t.GetType().GetProperties();
			for (int i = 0; i < properties.Length; i++)
			{
				PropertyInfo propertyInfo = properties[i];
				PropertyInfo property = lastTransaction.GetType().GetProperty(propertyInfo.Name);
				string name = propertyInfo.Name;
				// Both identifying GUID properties receive the supplied guid instead of the source
				// value, tying the copy to a new transaction.
				if (name == "TransactionPropaneInspectionGuid" || name == "TransactionInvoiceHeaderGUID")
				{
					propertyInfo.SetValue(t, guid, null);
				}
				else if (property != null && property.Name.ToUpper() != "ID")
				{
					propertyInfo.SetValue(t, property.GetValue(lastTransaction, null), null);
				}
			}
			return t;
		}

		public static string ToFoxProDateString(this System.DateTime date)
        {
            // Invariant culture keeps the month/day/year digits and slash separators regardless of
            // device locale; the surrounding spaces let the result be concatenated directly into a
            // command string.
            return " CTOD('" + date.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture) + "') ";
        }

		public static string ToPriceString(this decimal price, bool printPrice = false)
        {
			// Prices are blanked only when the branch hides price information and the caller is
			// not printing; otherwise N format with PriceDecimals applies, so 2 decimals turns
			// 1234.5 into "1,234.50" under an English culture.
			if (!DataAccess.BranchSettings.HidePriceInformationOnQuickEntry || printPrice)
				return price.ToString($"N{DataAccess.BranchSettings.PriceDecimals}");
			return "";
        }

        public static string ToTotalString(this decimal total, bool printTotal = false)
        {
            string returnString = "";

            // Same hiding rule as ToPriceString but with TotalsDecimals; any exception, such as
            // from reading the settings, is rethrown wrapped in a NullReferenceException.
            try
            {
				returnString = (DataAccess.BranchSettings.HidePriceInformationOnQuickEntry && !printTotal) ? "" : total.ToString($"N{DataAccess.BranchSettings.TotalsDecimals}");
			}
            catch (Exception ex)
            { throw new NullReferenceException("Exception in ToTotalString", ex); }

            return returnString;
        }

		public static string ToQuantityString(this decimal total, long? productID = null)
        {
            int numberOfDecimals = 0;

            try
            {
                // The branch QuantityDecimals is the default; a product found by productID
                // replaces it only when its QuantityDecimalsOverride flag is set. Each call with
                // an ID performs a database lookup.
                numberOfDecimals = DataAccess.BranchSettings.QuantityDecimals;

                if (productID.HasValue)
                {
                    var product = DataAccess.Database.Find<Product>(productID);

                    if(product != null)
                    {
                        if (product.QuantityDecimalsOverride)
                            numberOfDecimals = product.QuantityDecimals;
                    }
                }
            }
            catch (Exception ex)
            { throw new Exception("Exception in ToQuantityString", ex); }

            // N format adds group separators, unlike the Product overload below: 1234.5 with 2
            // decimals gives "1,234.50" here but "1234.50" there.
            return total.ToString("N" + numberOfDecimals);
        }

		/// <summary>
		/// Same decimal selection as the ID overload, but it takes an already loaded product and
		/// skips the database lookup; a null product keeps the branch default.
		/// </summary>
		public static string ToQuantityString(this decimal total, Product product)
        {
            int numberOfDecimals = 0;

            try
            {
                numberOfDecimals = DataAccess.BranchSettings.QuantityDecimals;

                if (product != null)
                {
                    if (product.QuantityDecimalsOverride)
                        numberOfDecimals = product.QuantityDecimals;
                }
            }
            catch (Exception ex)
            { throw new Exception("Error in ToQuantityString2", ex); }

            return total.ToString("F" + numberOfDecimals);
        }

        public static string Fit(this string str, int totalLength, bool padLeft=false)
        {
			if (padLeft)
				str = str.PadLeft(totalLength);
			else
				str = str.PadRight(totalLength);

			// Padding first keeps Substring within bounds, then the text is cut to exactly
			// totalLength keeping the leftmost characters: "abc".Fit(5) gives "abc  ",
			// "abc".Fit(5, true) gives "  abc", and "abcdef".Fit(4) gives "abcd" either way.
			return str.Substring(0, totalLength);
        }
        
        public static string PascalToWords(this string text)
        {
            // A space goes only before an uppercase letter that follows a lowercase one, so
            // "OrderTotal" becomes "Order Total" while runs of capitals stay joined, as in
            // "ABCTotal".
            return Regex.Replace(text, "(?<=[a-z])([A-Z])", " $1",
                                 RegexOptions.Compiled);
        }

        public static Bitmap ToGrayscale(this Bitmap bmpOriginal)
        {        
            // The copy has no alpha channel (RGB565), so transparent areas of the source end up
            // black; the source bitmap is left untouched and the caller owns both.
            var bmpGrayscale = Bitmap.CreateBitmap(bmpOriginal.Width, bmpOriginal.Height, Bitmap.Config.Rgb565);
            var canvas = new Canvas(bmpGrayscale);

            var paint = new Paint();
            var cm = new ColorMatrix();

            // Saturation 0 reduces each pixel to a gray of its brightness.
            cm.SetSaturation(0);
            var filter = new ColorMatrixColorFilter(cm);

            paint.SetColorFilter(filter);
            canvas.DrawBitmap(bmpOriginal, 0, 0, paint);

            return bmpGrayscale;
        }

        public static void MMSetTextAppearance(this Android.Widget.TextView view, Android.Content.Context context, int resId = Resource.Style.TextViewStyle)
        {
            // API 23 added the overload without a Context; older versions need the context form.
            if(Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.M)
            {
                view.SetTextAppearance(resId);
            }
            else
            {
                view.SetTextAppearance(context, resId);
            }
        }

        public static Color MMGetColor(this Resources resources, int id, Resources.Theme theme = null)
        {
            Color color = Color.Transparent;
            // Before API 23 there is no theme overload, so the theme argument is ignored there.
            if(Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.M)
            {
                color = resources.GetColor(id, theme); 
            }
            else
            {
                color = resources.GetColor(id);
            }
            return color;
        }

        public static int SatellitesUsed(this GnssStatus status)
        {
            int used = 0;

            // Counts indices whose satellite contributed to the position fix; 0 when none did.
            for (int i = 0; i < status.SatelliteCount; i++)
            {
                if (status.UsedInFix(i))
                    used++;
            }

            return used;
        }

        #region WordWrap

        /// <summary>
        /// Splits text into lines that are no longer than the given width.
        /// </summary>
        public static string[] WordWrap(this String text, int width)
        {
             int pos, next;
            List<string> lines = new List<string>();

            // Text no longer than width, or any text when width is 0 or less, comes back as one
            // element without splitting on newlines. Otherwise each newline-delimited segment is
            // wrapped on its own, and empty segments add no line, so blank lines are dropped.
            if (width > 0 && text.Length > width)
            {
                for (pos = 0; pos < text.Length; pos = next)
	            {
		            // Find end of line
                    int eol = text.IndexOf(Environment.NewLine, pos);
                    if (eol == -1)
                        next = eol = text.Length;
                    else
                        next = eol + Environment.NewLine.Length;

                    if (eol > pos)
		            {
			            do
			            {
				            int len = eol - pos;
				            // Example: "hello world foo" at width 8: BreakLine returns 5, giving
				            // "hello"; the space is skipped, the remaining 9 characters break to
				            // "world", and "foo" fits, giving three lines.
				            if (len > width)
					            len = BreakLine(text, pos, width);

				            lines.Add(text.Substring(pos, len));

				            // Trim whitespace following break
				            pos += len;
				            // Whitespace at the break is dropped so the next line does not start
				            // with it.
				            while (pos < eol && Char.IsWhiteSpace(text[pos]))
					            pos++;
			            } while (eol > pos);
		            }
	            }
            }
            else 
            { 
                lines.Add(text);
            }

            return lines.ToArray();
        }

        /// <summary>
        /// Returns the length of the next line starting at position. Checking starts at position +
        /// maximumWidth, the character just past the limit, so a space there allows a line of full
        /// width.
        /// </summary>
        private static int BreakLine(string text, int position, int maximumWidth)
        {
            // Find last whitespace in line
            int i = maximumWidth;
            while (i >= 0 && !Char.IsWhiteSpace(text[position + i]))
                i--;
            if (i >= 0)
            {
                // Found last whitespace
                while (i >= 0 && Char.IsWhiteSpace(text[position + i]))
                    i--;
                // After backing over the whitespace run, the increment turns i into the count of
                // characters before it.
                i++;
            }
            // With no whitespace in range the word is cut at maximumWidth.
            if (i < 0)
            {
                // No whitespace found; break at maximum width
                i = maximumWidth < text.Length ? maximumWidth : text.Length;
            }

            return i;
        }
        #endregion

        /// <summary>
        /// Position is counted from the front of the queue, the dequeue order, using Equals; only
        /// the first match is reported and -1 means not found.
        /// </summary>
        public static int IndexOf<T>(this Queue<T> queue, T searchItem)
        {
            int index = -1;
            int i = 0;
            foreach (T item in queue)
            {
                if (item.Equals(searchItem))
                {
                    index = i;
                    break;
                }
                i += 1;
            }

            return index;
        }

		public static string CleanOrderNoteTags(this string deliveryNote)
		{
			string result = deliveryNote;
			try
            {
                // Keeps the text before the first tag and after the second, dropping both tags and
                // everything between; with a single tag only the tag itself goes. For example
                // "Call ahead" + tag + "2 tanks" + tag + " Gate code" becomes "Call ahead", a
                // newline, then " Gate code".
                if (result.Contains(orderNoteTag))
                {
					string beforeTag = result.Substring(0, result.IndexOf(orderNoteTag)).Trim();
					string afterTag = result.Substring(result.IndexOf(orderNoteTag) + orderNoteTag.Length);					
					if (afterTag.Contains(orderNoteTag)) 
						afterTag = afterTag.Substring(afterTag.IndexOf(orderNoteTag) + orderNoteTag.Length);
                    result = (beforeTag + Environment.NewLine + afterTag).Trim();
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a null note, returns the input unchanged.
                result = deliveryNote;
            }

			return result;
		}
    }

	/// <summary>
	/// Wraps an arbitrary managed object in a Java.Lang.Object so it can be stored where the
	/// Android bindings accept only Java objects; it is read back through Instance.
	/// </summary>
	public class JavaHolder : Java.Lang.Object
	{
		public readonly object Instance;

		public JavaHolder(object instance) => Instance = instance;
	}
}
