using System;
using System.Collections.Generic;
using System.IO;

namespace EVROVEL.Policlinica.Common
{
    /// <summary>
    /// Возвращает нужное окончание существительного в зависимости от числа
    /// </summary>
    public static class CaseChooser_Russian
    {
        /// <summary>
        /// Возвращает нужный падеж
        /// </summary>
        /// <param name="count">Число, к которому нужно добавить окончание</param>
        /// <param name="cases">Окончания. 
        /// Должно быть 3 падежа в следующем порядке: Именительный, Родительный, Родительный множественны</param>
        public static string Choose(int count, IList<string> cases)
        {
            // Checked before the length test, so null gives a guard error rather than a count
            // error.
            Guard.ArgumentNotNull(cases, "cases");
            // Negative counts take the same ending as positive ones, so -21 acts like 21.
            count = Math.Abs(count);
            if (cases.Count != 3)
            {
                throw new InvalidDataException(
                    "Cases must contain 3 elements in nominative, partitive genitive and partitive genitive plular forms");
            }

            // Ends in 1 but not 11: 1, 21, 101 take cases[0]; 11 and 111 do not.
            if (count % 10 == 1 && count % 100 != 11)
            {
                return cases[0];
            }
            // Ends in 2 to 4 outside the teens: 3, 24 take cases[1]; 12 and 14 fall through.
            if (count % 10 >= 2 && count % 10 <= 4
                && (count % 100 < 10 || count % 100 > 20))
            {
                return cases[1];
            }
            // Everything else, including 0, 5 to 20 and 111, takes cases[2].
            return cases[2];
        }
    }
}
