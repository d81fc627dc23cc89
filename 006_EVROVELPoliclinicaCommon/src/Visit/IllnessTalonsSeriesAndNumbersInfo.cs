/*
 * Serializable record holding one series and number pair, both as strings, with its Id.
 */
using System;

namespace EVROVEL.Policlinica.Common.Visit
{
    [Serializable]
    public class IllnessTalonsSeriesAndNumbersInfo
    {
        public Guid Id {get; set;}
        public String Serie { get; set; }
        public String Number { get; set; }
    }
}
