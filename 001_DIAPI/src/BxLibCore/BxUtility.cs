using System;
using System.Globalization;
using System.Linq;

namespace BxLibCore
{
    /// <summary>
    /// Language helpers: SAP's language for a configured language text, its culture, and a person's full name in its order.
    /// </summary>
    public static class BxUtility
    {
        /// <summary>
        /// The SAP language for a text such as "hu_hu", "hu-HU", "hu", "Hungarian", "ln_Hungarian" or SAP's code "14";
        /// en_us when the text names no known language.
        /// </summary>
        public static SBODIVVLanguageEnum GetSAPLangForString(string language)
        {
            string text = (language ?? "").Trim();
            if (text.StartsWith("ln_", StringComparison.OrdinalIgnoreCase)) text = text.Substring(3);
            if (text.Length == 0) return SBODIVVLanguageEnum.en_us;

            int code;
            if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out code))
                return Enum.IsDefined(typeof(SBODIVVLanguageEnum), code) ? (SBODIVVLanguageEnum)code : SBODIVVLanguageEnum.en_us;

            string name = text.Replace('-', '_');
            foreach (SBODIVVLanguageEnum lang in Enum.GetValues(typeof(SBODIVVLanguageEnum)))
                if (lang.ToString().Equals(name, StringComparison.OrdinalIgnoreCase)) return lang;

            foreach (SBODIVVLanguageEnum lang in Enum.GetValues(typeof(SBODIVVLanguageEnum)))
            {
                CultureInfo culture = new CultureInfo(GetCultureString(lang));
                if (culture.TwoLetterISOLanguageName.Equals(name, StringComparison.OrdinalIgnoreCase)
                    || culture.Parent.EnglishName.Equals(name, StringComparison.OrdinalIgnoreCase)
                    || culture.Parent.NativeName.Equals(name, StringComparison.OrdinalIgnoreCase))
                    return lang;
            }
            return SBODIVVLanguageEnum.en_us;
        }

        /// <summary>The culture name of the language: hu_hu gives "hu-HU".</summary>
        public static string GetCultureString(SBODIVVLanguageEnum language)
        {
            string[] parts = language.ToString().Split('_');
            return parts[0] + "-" + parts[1].ToUpperInvariant();
        }

        /// <summary>The full name in the language's order: family name first in Hungarian, Chinese, Japanese and Korean.</summary>
        public static string ConcatenateFullName(string firstName, string middleName, string lastName, SBODIVVLanguageEnum language)
        {
            bool familyFirst = language == SBODIVVLanguageEnum.hu_hu || language == SBODIVVLanguageEnum.zh_cn
                || language == SBODIVVLanguageEnum.ja_jp || language == SBODIVVLanguageEnum.ko_kr;
            string[] parts = familyFirst ? new[] { lastName, firstName, middleName } : new[] { firstName, middleName, lastName };
            return string.Join(" ", parts.Where(p => !string.IsNullOrEmpty(p) && p.Trim().Length > 0).Select(p => p.Trim()));
        }
    }
}
