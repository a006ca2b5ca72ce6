// Stand-in for java.util.Locale (no Java VM here): the host's cultures and regions.
using System.Globalization;
using System.Linq;

namespace Java.Util
{
    public sealed class Locale : Java.Lang.Object
    {
        readonly CultureInfo culture;
        readonly RegionInfo region;

        Locale(CultureInfo culture)
        {
            this.culture = culture;
            try { region = new RegionInfo(culture.Name); } catch (System.ArgumentException) { }
        }

        public static Locale[] GetAvailableLocales()
            => CultureInfo.GetCultures(CultureTypes.AllCultures).Select(c => new Locale(c)).ToArray();

        /// <summary>The two-letter country code, empty for a language-only locale.</summary>
        public string Country => region?.TwoLetterISORegionName ?? "";
        public string ISO3Country => region?.ThreeLetterISORegionName ?? "";
        public string DisplayCountry => region?.EnglishName ?? "";
        public override string ToString() => culture.Name.Replace('-', '_');
    }
}
