/*
 * Represents a yes/no field of an examination schema: it holds a bool, converts it to and from
 * text, and describes it as an XSD element. Caption drives FieldName through transliteration, and
 * FieldName becomes the name of the element built by GetXmlSchemaElement, which caches it for the
 * Element property. Value accepts any object whose text bool.TryParse reads, ValueString writes
 * the lower-case form XSD boolean uses, and UserValue shows TrueText or FalseText instead.
 */
namespace EVROVEL.Policlinica.Common.Preventives
{
    using System;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Xml.Schema;

    /// <summary>
    /// Логический тип
    /// </summary>
    [Serializable]
    [DataContract]
    [KnownType(typeof(BooleanValue))]
    public class BooleanValue : PreventiveSchemaValue
    {

        /// <summary>
        /// Captions passed to the PreventiveSchema attributes on FieldName and Caption.
        /// </summary>
        private const string FIELD_NAME = "Имя поля";
        private const string CAPTION = "Название";

        [DataMember]
        private bool _value;
        [DataMember]
        private string _fieldName = string.Empty;
        [DataMember]
        private string _caption = string.Empty;
        /// <summary>
        /// Local name of the XSD built-in type; GetXmlSchemaElement pairs it with the W3 schema
        /// namespace.
        /// </summary>
        [DataMember]
        private string _xmlQualifiedName = "boolean";
        [DataMember]
        private string _trueText = "ДА";
        [DataMember]
        private string _falseText = "НЕТ";

        /// <summary>
        /// Caches of the two schema builders' results; they are neither DataMember nor
        /// binary-serialized, so after deserialization they are null until GetXmlSchemaSimpleType
        /// or GetXmlSchemaElement runs again.
        /// </summary>
        [NonSerialized]
        private XmlSchemaSimpleType _simpleType;
        [NonSerialized]
        private XmlSchemaElement _element;

        /// <summary>
        /// Конструктор
        /// </summary>
        public BooleanValue()
        {
            // Declares bool as the CLR type that Value holds.
            ValueType = typeof(bool);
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
                _caption = value;
                // Setting Caption overwrites FieldName with its transliteration, so a custom
                // FieldName must be assigned after Caption, not before.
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
        /// Текст для значения ИСТИНА
        /// </summary>
        public string TrueText
        {
            get { return _trueText; }
            set { _trueText = value;}
        }

        /// <summary>
        /// Текст для значения ЛОЖЬ
        /// </summary>
        public string FalseText
        {
            get { return _falseText; }
            set { _falseText = value; }
        }

        /// <summary>
        /// Значение
        /// </summary>
        public override object Value
        {
            get { return _value; }
            set
            {
                bool result = false;
                // Accepts a bool or any object whose text is "True" or "False" in any letter case
                // and with surrounding whitespace, as bool.TryParse allows; text such as "1" or
                // "ДА" fails, throws InvalidCastException and leaves the old value in place.
                if (bool.TryParse(value.ToString(), out result))
                {
                    _value = result;
                }
                else
                    throw new System.InvalidCastException();
            }
        }

        /// <summary>
        /// Значение в string
        /// </summary>
        public override string ValueString
        {
            // bool.ToString gives "True" or "False"; lowering it yields "true" or "false", the XSD
            // boolean form, which the Value setter also reads back.
            get { return _value.ToString().ToLower(); }
        }

        /// <summary>
        /// Значение, которое увидит пользователь
        /// </summary>
        public override string UserValue
        {
            // Display text only: with the defaults, the Value setter cannot read "ДА" or "НЕТ"
            // back, so stored data always goes through ValueString.
            get { return _value ? TrueText : FalseText; }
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
            sb.Append(string.Format(fieldName, "TrueText", this.TrueText));
            sb.Append(string.Format(fieldName, "FalseText", this.FalseText));
            sb.Append(string.Format(fieldName, "Type", this.XmlQualifiedName));
            return sb.ToString();
        }

        /// <summary>
        /// Получить xsd-описание простого типа передаваемого значения (если есть ограничения)
        /// </summary>
        /// <returns>xsd-тег типа или null</returns>
        public override XmlSchemaSimpleType GetXmlSchemaSimpleType()
        {
            // A boolean field has no facets, so no named simple type is produced and the cache is
            // cleared to match.
            _simpleType = null;
            return null;
        }

        /// <summary>
        /// Получить xsd-элемент, в котором будет содержаться значение поля
        /// </summary>
        /// <returns>xsd-тег</returns>
        public override XmlSchemaElement GetXmlSchemaElement()
        {

            // The element takes its name from FieldName, so FieldName must be set, directly or
            // through Caption, before this is built.
            XmlSchemaElement schemaElement = new XmlSchemaElement();
            schemaElement.Name = FieldName;

            XmlSchemaAnnotation annotation = new XmlSchemaAnnotation();
            schemaElement.Annotation = annotation;

            XmlSchemaDocumentation doc = new XmlSchemaDocumentation();
            annotation.Items.Add(doc);
            // The documentation carries the human caption and the appinfo the runtime type name,
            // so a reader of the schema can tell which value class produced each element.
            doc.Markup = TextToNodeArray(Caption);

            XmlSchemaAppInfo appInfo = new XmlSchemaAppInfo();
            annotation.Items.Add(appInfo);
            appInfo.Markup = TextToNodeArray(GetType().Name);

            // Typed directly by the built-in XSD type ("boolean" by default) and nillable, so an
            // instance document may leave the value empty.
            schemaElement.SchemaTypeName = new System.Xml.XmlQualifiedName(XmlQualifiedName, PreventiveXmlSchema.W3orgSchemaURL);
            schemaElement.IsNillable = true;
            _element = schemaElement;
            return _element;
        }
    }
}
