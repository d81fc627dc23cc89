using System;

namespace EVROVEL.Policlinica.Common.Visit
{
    /// <summary>
    /// Содержит информацию о состоянии (верхней зоны при работе по обычному алгоритму)
    /// назначения или посещения. 
    /// </summary>
    [Serializable]
    public sealed class StateInfo
    {
        

        /// <summary>
        /// Text form of the parameters, kept beside Parameters; nothing here keeps the two in step.
        /// </summary>
        public string ParametersAsText { get; set; }

        /// <summary>
        /// Анамнез.
        /// </summary>
        public string Anamnesis { get; set; }

        /// <summary>
        /// Обращения.
        /// </summary>
        public string Appeal { get; set; }
        
        /// <summary>
        /// Параметры.
        /// </summary>
        public string Parameters { get; set; }
    }
}
