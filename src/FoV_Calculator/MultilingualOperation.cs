using System.Collections.Generic;
using System.IO;

namespace FoV_Calculator
{
    /// <summary>
    /// Translates the window's English texts into the language of config.txt. Language\Korean.txt
    /// holds one text a line: the English text, a tab and the translation. A language without a
    /// file, such as English, and a text without a line come back unchanged.
    /// </summary>
    public static class MultilingualOperation
    {
        private static string loadedLanguage;
        private static Dictionary<string, string> translations;

        public static string GetTransText(string text)
        {
            string language = Program.LocalInfo.LocalizeLanguage;
            if (language != loadedLanguage)
            {
                translations = new Dictionary<string, string>();
                string path = Path.Combine("Language", language + ".txt");
                if (File.Exists(path))
                {
                    foreach (string line in File.ReadAllLines(path))
                    {
                        string[] pair = line.Split('\t');
                        if (pair.Length == 2)
                            translations[pair[0]] = pair[1];
                    }
                }
                loadedLanguage = language;
            }

            string translated;
            return translations.TryGetValue(text, out translated) ? translated : text;
        }
    }
}
