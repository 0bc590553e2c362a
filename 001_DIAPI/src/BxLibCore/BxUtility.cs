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
        /// The SAP language for SAP's language name such as "ln_Hungarian" (a database entry's Language) or the enum's own name "hu_hu";
        /// en_us when the text names no known language.
        /// </summary>
        public static SBODIVVLanguageEnum GetSAPLangForString(string language)
        {
            // null is treated as empty and so gives en_us.
            string text = (language ?? "").Trim();
            bool sapName = text.StartsWith("ln_", StringComparison.OrdinalIgnoreCase);
            foreach (SBODIVVLanguageEnum lang in Enum.GetValues(typeof(SBODIVVLanguageEnum)))
            {
                // An "ln_" name is built from the first word of the parent culture's English name:
                // hu_hu gives "hu-HU", its parent "hu" is "Hungarian", so the result is
                // "ln_Hungarian". A member whose culture the system lacks makes the CultureInfo
                // constructor throw.
                string name = sapName ? "ln_" + new CultureInfo(GetCultureString(lang)).Parent.EnglishName.Split(' ')[0] : lang.ToString();
                if (name.Equals(text, StringComparison.OrdinalIgnoreCase)) return lang;
            }
            return SBODIVVLanguageEnum.en_us;
        }

        /// <summary>The culture name of the language: hu_hu gives "hu-HU".</summary>
        public static string GetCultureString(SBODIVVLanguageEnum language)
        {
            string[] parts = language.ToString().Split('_');
            // The enum name must contain '_'; en_us gives "en-US".
            return parts[0] + "-" + parts[1].ToUpperInvariant();
        }

        /// <summary>The full name in the language's order: family name first in Hungarian, Chinese, Japanese and Korean.</summary>
        public static string ConcatenateFullName(string firstName, string middleName, string lastName, SBODIVVLanguageEnum language)
        {
            bool familyFirst = language == SBODIVVLanguageEnum.hu_hu || language == SBODIVVLanguageEnum.zh_cn
                || language == SBODIVVLanguageEnum.ja_jp || language == SBODIVVLanguageEnum.ko_kr;
            string[] parts = familyFirst ? new[] { lastName, firstName, middleName } : new[] { firstName, middleName, lastName };
            // null, empty and blank parts are dropped and the rest are trimmed. ("A", null, "B",
            // hu_hu) gives "B A".
            return string.Join(" ", parts.Where(p => !string.IsNullOrEmpty(p) && p.Trim().Length > 0).Select(p => p.Trim()));
        }
    }
}
