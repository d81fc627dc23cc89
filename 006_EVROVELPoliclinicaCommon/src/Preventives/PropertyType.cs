namespace EVROVEL.Policlinica.Common.Preventives
{
    using System;

    /// <summary>
    /// Тип значения в схеме осмотра
    /// </summary>
    [Serializable]
    public enum PropertyType
    {
        /// <summary>
        /// Строка
        /// </summary>
        String,
        /// <summary>
        /// Логическое
        /// </summary>
        Boolean,
        /// <summary>
        /// Число
        /// </summary>
        Numeric,
        /// <summary>
        /// Массив строк
        /// </summary>
        StringArray
    }

}
