namespace EVROVEL.Policlinica.Common.Preventives
{
    using System;
    using System.Linq;
    using System.Text;
    using System.Xml.Schema;
    using System.Globalization;
    using System.Runtime.Serialization;


    /// <summary>
    /// Дата
    /// </summary>
    [Serializable]
    [KnownType(typeof(DateTimeValue))]
    [DataContract]
    public class DateTimeValue : PreventiveSchemaValue
    {
        private const string FIELD_NAME = "Имя поля";
        private const string CAPTION = "Название";

        [DataMember]
        private string _fieldName = string.Empty;
        [DataMember]
        private string _caption = string.Empty;
        [DataMember]
        private string _xmlQualifiedName = "dateTime";
        /// <summary>
        /// A new instance defaults to the moment of construction, not to an empty date.
        /// </summary>
        [DataMember]
        private DateTime _datetime = DateTime.Now;
        /// <summary>
        /// 'Z' is a literal here: the text is written in UTC and read back as local time.
        /// Static, so a deserialized value that ran no field initializers has it too.
        /// </summary>
        private static readonly string _dateTimePattern = "yyyy-MM-ddTHH:mm:ss.fff'Z'";

        [NonSerialized]
        private XmlSchemaSimpleType _simpleType;
        [NonSerialized]
        private XmlSchemaElement _element;


        /// <summary>
        /// Конструктор
        /// </summary>
        public DateTimeValue()
        {
            // Marks the value type as DateTime for code that reads ValueType.
            ValueType = typeof(DateTime);
        }

        /// <summary>
        /// Формат даты и времени
        /// </summary>
        public string DateTimeFormatPattern { get { return _dateTimePattern; } }

        /// <summary>
        /// simpleType
        /// </summary>
        public override XmlSchemaSimpleType SimpleType
        {
            get { return _simpleType; }
        }

        /// <summary>
        /// Schema Element
        /// </summary>
        public override XmlSchemaElement Element
        {
            get { return _element; }
        }

        /// <summary>
        /// Имя поля
        /// </summary>
        [PreventiveSchema(FIELD_NAME, PropertyType.String)]
        public override string FieldName
        {
            get { return _fieldName; }
            set { _fieldName = value; }
        }

        /// <summary>
        /// Заголовок, название поля
        /// </summary>
        [PreventiveSchema(CAPTION, PropertyType.String)]
        public override string Caption
        {
            get { return _caption; }
            set
            {
                _caption = value;
                // Setting Caption always overwrites FieldName with a transliteration of the
                // caption.
                _fieldName = PreventiveTools.Instance.Translit(_caption);
            }
        }
        /// <summary>
        /// FieldType, для xsd-тегов
        /// </summary>
        public override string XmlQualifiedName
        {
            get { return _xmlQualifiedName; }
            set { _xmlQualifiedName = value; }
        }

        /// <summary>
        /// Значение
        /// </summary>
        public override object Value
        {
            get { return _datetime; }
            set
            {
                // Null is ignored and the previous date is kept, so a value can never be cleared
                // to empty.
                if (value == null)
                    return;

                if (value is DateTime)
                {
                    _datetime = (DateTime)value;
                }
                else
                {
                    DateTimeFormatInfo dtFmt = CultureInfo.CurrentCulture.DateTimeFormat;

                    DateTime convResult = System.DateTime.Now;
                    // Text must match the pattern exactly, including milliseconds and the trailing
                    // 'Z'. For example, "2000-01-31T08:05:00.000Z" matches.
                    if (System.DateTime.TryParseExact(value.ToString(), _dateTimePattern,
                                                      dtFmt, System.Globalization.DateTimeStyles.AssumeUniversal, out convResult))
                    {
                        // AssumeUniversal takes the text as UTC and gives the local time.
                        _datetime = convResult;
                    }
                    else
                        throw new System.InvalidCastException("Erorr convert DateTime value from string");
                }
            }
        }

        /// <summary>
        /// Значение поля в string
        /// </summary>
        public override string ValueString
        {
            // Uses the same pattern as the parser, so ValueString can be fed back into Value.
            get { return _datetime.ToUniversalTime().ToString(_dateTimePattern); }
        }

        /// <summary>
        /// Значение, которое увидит пользователь
        /// </summary>
        public override string UserValue
        {
            // Formatted with the current culture, so the text shown depends on the machine's
            // settings.
            get { return _datetime.ToString(); }
        }

        /// <summary>
        /// Display in a debugger and other similar scenarios
        /// </summary>
        /// <returns><see cref="string"/></returns>
        public override string ToString()
        {
            var fieldName = "{0} = {1} ";
            var sb = new StringBuilder();
            sb.Append(Caption + ", ");
            sb.Append(string.Format(fieldName, "FieldName", this.FieldName));
            sb.Append(string.Format(fieldName, "Type", this.XmlQualifiedName));
            return sb.ToString();
        }

        /// <summary>
        /// Получить xsd-описание простого типа передаваемого значения (если есть ограничения)
        /// </summary>
        /// <returns>xsd-тег типа или null</returns>
        public override XmlSchemaSimpleType GetXmlSchemaSimpleType()
        {
            // Dates carry no restriction, so no simple type is produced.
            _simpleType = null;
            return _simpleType;
        }

        /// <summary>
        /// Получить xsd-элемент, в котором будет содержаться значение поля
        /// </summary>
        /// <returns>xsd-тег</returns>
        public override XmlSchemaElement GetXmlSchemaElement()
        {
            GetXmlSchemaSimpleType();
            XmlSchemaElement schemaElement = new XmlSchemaElement();
            schemaElement.Name = FieldName;

            XmlSchemaAnnotation annotation = new XmlSchemaAnnotation();
            schemaElement.Annotation = annotation;

            XmlSchemaDocumentation doc = new XmlSchemaDocumentation();
            annotation.Items.Add(doc);
            doc.Markup = TextToNodeArray(Caption);

            XmlSchemaAppInfo appInfo = new XmlSchemaAppInfo();
            annotation.Items.Add(appInfo);
            appInfo.Markup = TextToNodeArray(GetType().Name);

            // Unlike the other value types, this element is not marked nillable.
            schemaElement.SchemaTypeName = new System.Xml.XmlQualifiedName(XmlQualifiedName, PreventiveXmlSchema.W3orgSchemaURL);

            _element = schemaElement;
            return _element;
        }

    }
}
