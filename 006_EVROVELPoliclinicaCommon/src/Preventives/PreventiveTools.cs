/*
 * Transliterates Cyrillic text to Latin letters, strips characters outside a fixed set, and joins
 * exception messages into one string, all through one lazily created shared instance. The
 * constructor fills the character map once, and both Translit and ReplaceBadCharacters read that
 * same map. Keys are lowercase single characters, so uppercase input is handled by Translit's case
 * conversion and not by separate entries.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace EVROVEL.Policlinica.Common.Preventives
{
    public class PreventiveTools
    {
        private static PreventiveTools _instance;

        /// <summary>
        /// Creates the instance on first access, so the map is built only once and then reused.
        /// </summary>
        public static PreventiveTools Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new PreventiveTools();
                }
                return _instance;
            }
        }

       private PreventiveTools()
        {
            literals = new Dictionary<string, string>();
            literals.Add("а", "a");
            literals.Add("б", "b");
            literals.Add("в", "v");
            literals.Add("г", "g");
            literals.Add("д", "d");
            literals.Add("е", "e");
            literals.Add("ё", "e");
            literals.Add("ж", "z");
            literals.Add("з", "z");
            literals.Add("и", "i");
            literals.Add("й", "i");
            literals.Add("к", "k");
            literals.Add("л", "l");
            literals.Add("м", "m");
            literals.Add("н", "n");
            literals.Add("о", "o");
            literals.Add("п", "p");
            literals.Add("р", "r");
            literals.Add("с", "s");
            literals.Add("т", "t");
            literals.Add("у", "u");
            literals.Add("ф", "f");
            literals.Add("х", "x");
            literals.Add("ц", "c");
            literals.Add("ч", "ch");
            literals.Add("ш", "sh");
            literals.Add("щ", "shch");
            literals.Add("ъ", "");
            literals.Add("ы", "y");
            literals.Add("ь", "");
            literals.Add("э", "e");
            literals.Add("ю", "u");
            literals.Add("я", "ya");
            literals.Add(" ", "_");
            literals.Add("/", "_");
        }

        /// <summary>
        /// Maps each lowercase Cyrillic letter, the space and the slash to a replacement; hard and
        /// soft signs map to an empty string, so they disappear from the output.
        /// </summary>
        private Dictionary<string, string> literals;

        public string Translit(string text)
        {
            if (String.IsNullOrEmpty(text))
                return String.Empty;


            string result = text;

            foreach (KeyValuePair<string, string> pair in literals)
            {
                result = result.Replace(pair.Key, pair.Value);
                // Replaces the uppercase form with the uppercased value, so "Щ" becomes "SHCH";
                // characters that are not keys stay unchanged.
                result = result.Replace(pair.Key.ToUpper(), pair.Value.ToUpper());
            }
            return result;
        }

        public string ReplaceBadCharacters(string text)
        {
            string result = text;
            // Walks backwards, so removing a character does not shift the indexes still to be
            // checked. Only map keys survive: "аB 1" becomes "а ", because uppercase letters and
            // digits are not keys. Expects non-null text.
            for (int i = text.Length - 1; i >= 0; i--)
            {
                if (!literals.ContainsKey(result[i].ToString()))
                {
                    result = result.Remove(i, 1);
                }
            }
            return result;
        }

        public string GetExceptionTexts(Exception ex)
        {
            if (ex == null)
                return string.Empty;

            var sb = new StringBuilder();
            sb.AppendLine(ex.Message);
            if (ex.InnerException != null)
                sb.AppendLine(GetExceptionTexts(ex.InnerException));

            return sb.ToString();
        }
    }
}
