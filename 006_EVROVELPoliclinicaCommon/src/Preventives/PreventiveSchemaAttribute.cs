namespace EVROVEL.Policlinica.Common.Preventives
{
    using System;

    /// <summary>
    /// Атрибут, помечающий. что это поле схемы осмотра
    /// </summary>
    [global::System.Serializable]
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class PreventiveSchemaAttribute : Attribute
    {
        /// <summary>
        /// Set once in the constructor; the attribute exposes no setters.
        /// </summary>
        private string _caption;
        private PropertyType _PropertyType;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="caption">Заголовок поля, что будет отображаться пользователю. Для прав.</param>
        /// <param name="propertyType">Тип поля</param>
        public PreventiveSchemaAttribute(string caption, PropertyType propertyType)
        {
            // The caption is the text shown to the user for this schema property and used for
            // access rights. The type tells the editor how to present it.
            _caption = caption;
            _PropertyType = propertyType;
        }

        /// <summary>
        /// Заголовок поля, что будет отображаться пользователю. Для прав.
        /// </summary>
        public string Caption
        {
            get { return _caption; }
        }

        /// <summary>
        /// Тип поля
        /// </summary>
        public PropertyType PropertyType
        {
            get { return _PropertyType; }
        }

    }
}
