/*
 * Holds the process-wide culture, which starts as the installed OS UI culture, and looks up
 * strings from Translations for it.
 */
using System;
using System.Globalization;

namespace BriveRio
{
    public static class Translator
    {
        public static event EventHandler? LanguageChanged;
        public static CultureInfo Culture = CultureInfo.InstalledUICulture;

        public static string Language
        {
            get
            {
                return Culture.Name;
            }
            set
            {
                // Only a different name replaces Culture and raises LanguageChanged, with a null
                // sender and null args.
                if (value != Culture.Name)
                {
                    Culture = CultureInfo.GetCultureInfo(value);
                    LanguageChanged?.Invoke(null, null);
                }
            }
        }

        /// <summary>
        /// Names must match exactly, so "zh-CN" or "ja" return false.
        /// </summary>
        public static bool IsAsianLanguage => Language.Equals("zh-Hans") || Language.Equals("ja-JP");

        public static string Localized(string text)
        {
            // A missing key returns the key text itself.
            return Translations.ResourceManager.GetString(text, culture: Culture) ?? text;
        }
    }
}
