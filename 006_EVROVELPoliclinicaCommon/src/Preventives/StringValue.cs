namespace EVROVEL.Policlinica.Common.Preventives
{
    using System;
    using System.Runtime.Serialization;
    using System.Xml;
    using System.Xml.Schema;

    /// <summary>
    /// Строковое значение схемы
    /// </summary>
    [Serializable]
    [KnownType(typeof(StringValue))]
    public class StringValue : PreventiveSchemaValue
    {
        /// <summary>
        /// The display caption passed to PreventiveSchemaAttribute for FieldName. It is the same
        /// text in every value type.
        /// </summary>
        private const string FIELD_NAME = "Имя поля";
        private const string CAPTION = "Название";

        /// <summary>
        /// The serialized state is only these four fields. The schema objects below are rebuilt by
        /// the GetXmlSchema* methods.
        /// </summary>
        [DataMember]
        private string _value;
        [DataMember]
        private string _fieldName = string.Empty;
        [DataMember]
        private string _caption = string.Empty;
        [DataMember]
        private string _xmlQualifiedName = "string";

        /// <summary>
        /// Caches of the last GetXmlSchemaSimpleType and GetXmlSchemaElement results. They stay
        /// null until those methods run, and are not serialized.
        /// </summary>
        [NonSerialized]
        private XmlSchemaSimpleType _simpleType;
        [NonSerialized]
        private XmlSchemaElement _element;

        /// <summary>
        /// Конструктор
        /// </summary>
        public StringValue()
        {
            // ValueType is what the Value setter compares against, so it must be set before any
            // value is assigned.
            ValueType = typeof(string);
        }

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
                // Setting Caption always overwrites FieldName with a transliteration of the
                // caption. To keep a hand-set FieldName, assign it after Caption.
                _caption = value;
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
            get { return _value; }
            set
            {

                // Only an exact string is accepted, with no conversion from other types. A null
                // argument fails at GetType().
                if (!value.GetType().Equals(ValueType))
                    throw new System.InvalidCastException();

                _value = (string)value;
            }
        }

        /// <summary>
        /// Значение поля в string
        /// </summary>
        public override string ValueString
        {
            get { return _value; }
        }

        /// <summary>
        /// Значение, которое увидит пользователь
        /// </summary>
        public override string UserValue
        {
            get { return _value; }
        }

        /// <summary>
        /// Сгенерировать строку, описывающую объект
        /// </summary>
        /// <returns>Строка с описанием</returns>
        public override string ToString()
        {
            return string.Format("{0} , FieldName: {1}, Type: {2};", Caption, FieldName, XmlQualifiedName);
        }

        /// <summary>
        /// Получить xsd-описание простого типа передаваемого значения 
        /// </summary>
        /// <returns>xsd-тег типа</returns>
        public override XmlSchemaSimpleType GetXmlSchemaSimpleType()
        {
            // Strings carry no restriction, so the element refers straight to the built-in xsd
            // type and no simple type is produced.
            _simpleType = null;
            return null;
        }

        /// <summary>
        /// Получить xsd-элемент, в котором будет содержаться значение поля
        /// </summary>
        /// <returns>xsd-тег</returns>
        public override XmlSchemaElement GetXmlSchemaElement()
        {
            XmlSchemaElement schemaElement = new XmlSchemaElement();
            // The element is named after FieldName, so an empty FieldName yields an element with
            // an empty name.
            schemaElement.Name = FieldName;

            XmlSchemaAnnotation annotation = new XmlSchemaAnnotation();
            schemaElement.Annotation = annotation;

            XmlSchemaDocumentation doc = new XmlSchemaDocumentation();
            annotation.Items.Add(doc);
            // The documentation holds the user-facing caption. The appinfo below records the
            // runtime class name, so a subclass writes its own name there.
            doc.Markup = TextToNodeArray(Caption);

            XmlSchemaAppInfo appInfo = new XmlSchemaAppInfo();
            annotation.Items.Add(appInfo);
            appInfo.Markup = TextToNodeArray(GetType().Name);

            schemaElement.SchemaTypeName = new System.Xml.XmlQualifiedName(XmlQualifiedName, PreventiveXmlSchema.W3orgSchemaURL);

            // Nillable so that a form field left empty can still be written as an element.
            schemaElement.IsNillable = true;
            _element = schemaElement;
            return _element;
        }
    }
}
