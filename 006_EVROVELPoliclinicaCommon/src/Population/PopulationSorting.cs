namespace EVROVEL.Policlinica.Common.Population
{
    /// <summary>
    /// Направление сортировки
    /// </summary>
    public enum PopulationSorting : short
    {
        /// <summary>
        /// Сортировка по ФИО
        /// </summary>
        ByFIO,

        /// <summary>
        /// Сортировка по дате рождения
        /// </summary>
        ByBirthDate,

        /// <summary>
        /// Сортировка по информации о следующем визите населения
        /// </summary>
        ByNextVisitDate,

        /// <summary>
        /// Сортировка на сервере по ЛПУ и фамилии
        /// </summary>
        Srv_Lpu_LastName
    }
}
