using System.Globalization;

namespace DocTemplate.Utils
{
    public static class Data
    {
        /// <summary>
        /// True when the text is a number as a spreadsheet cell value writes it (invariant form).
        /// </summary>
        public static bool IsNumber(string text)
        {
            double number;
            return double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        }
    }
}
