namespace EVROVEL.Policlinica.Common
{
    /// <summary>
    /// SortType
    /// </summary>
    [System.Serializable]
    public enum SortType : byte
    {
        /// <summary>
        /// Не сортировать
        /// </summary>
        None = 0,
        /// <summary>
        /// По возрастанию
        /// </summary>
        Asc = 1,
        /// <summary>
        /// По убыванию
        /// </summary>
        Desc = 2
    }

    /// <summary>
    /// Делегат процедуры без аргументов
    /// </summary>
    public delegate void VoidDelegate();

}
