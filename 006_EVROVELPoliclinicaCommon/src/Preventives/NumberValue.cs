/*
 * Represents a numeric field of an examination schema, integer or fractional as IsFloat says, with
 * optional inclusive bounds. IsFloat drives both the CLR ValueType, through UpdateValueType, and
 * the XSD base type that XmlQualifiedName returns. The Value setter parses text into a boxed int
 * or double, and ValueString writes it back with a point as the decimal separator.
 * GetXmlSchemaElement first rebuilds the bounded simple type through GetXmlSchemaSimpleType, then
 * types the element by it or by the built-in type; both results are cached.
 */
namespace EVROVEL.Policlinica.Common.Preventives
{
    using System;
    using System.Globalization;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Text;
    using System.Xml.Schema;

    /// <summary>
    /// Число
    /// </summary>
    [Serializable]
    [KnownType(typeof(NumberValue))]
    [DataContract]
    public class NumberValue : PreventiveSchemaValue
    {
        /// <summary>
        /// Captions for the PreventiveSchema attributes that mark the editable properties below.
        /// </summary>
        private const string FIELD_NAME = "Имя поля";
        private const string CAPTION = "Название";
        private const string HAS_MIN_MAX = "Имееет минимум, максимум";
        private const string MIN = "Минимум";
        private const string MAX = "Максимум";
        private const string IS_FLOAT = "Дробное";

        private const string ERROR_VALUE_NOT_A_NUMBER = "Значение не является числом";

        /// <summary>
        /// Holds a boxed int, a boxed double or null, as chosen by the Value setter from the parsed
        /// text.
        /// </summary>
        [DataMember]
        private object _value;
        [DataMember]
        private string _fieldName = string.Empty;
        [DataMember]
        private string _caption = string.Empty;
        /// <summary>
        /// XSD built-in type names; XmlQualifiedName picks one of the two by IsFloat.
        /// </summary>
        [DataMember]
        private string _xmlQualifiedNameInt = "integer";
        [DataMember]
        private string _xmlQualifiedNameDouble = "double";
        /// <summary>
        /// Bounds start as a boxed int 0 and keep whatever object their setters accepted; they
        /// reach the schema only while HasMinMax is true.
        /// </summary>
        [DataMember]
        private object _maxValue = 0;
        [DataMember]
        private object _minValue = 0;
        [DataMember]
        private bool _hasMinMax = false;
        [DataMember]
        private bool _isFloat = false;

        /// <summary>
        /// Caches of the last schema builder results; neither DataMember nor binary-serialized, so
        /// they are null after deserialization until rebuilt.
        /// </summary>
        [NonSerialized]
        private XmlSchemaSimpleType _simpleType;
        [NonSerialized]
        private XmlSchemaElement _element;

        /// <summary>
        /// Конструктор
        /// </summary>
        public NumberValue()
        {
            // Runs while _isFloat is still false, so a new instance starts with ValueType int.
            UpdateValueType();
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
            set {
                _caption = value;
                // Assigning Caption replaces FieldName with the transliterated caption, so a
                // custom FieldName has to be set afterwards.
                _fieldName = PreventiveTools.Instance.Translit(_caption);
            }
        }

        /// <summary>
        /// Значение
        /// </summary>
        public override object Value
        {
            get { return _value;}

            // при установке значения, конвертируется в int или double
            set
            {
                if (value == null)
                {
                    _value = null;
                    return;
                }

                // если привели к строке, то меняем у числа "." на десятичный разделитель
                string tmpString = value.ToString().Replace(".", CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                // Parsing uses the current culture. The point is swapped for the culture's decimal
                // separator, so "3.5" parses as 3.5 under ru-RU ("3,5") and en-US alike.
                int result = 0;
                double resVal = 0;

                // Integer parsing is tried first, so "42" becomes a boxed int even when IsFloat is
                // true, while "3.5" falls through to double; the stored type follows the text, not
                // IsFloat, and HasMinMax bounds are not checked here. Text that neither parse
                // accepts throws InvalidCastException and keeps the previous value.
                if (int.TryParse(tmpString, out result))
                    _value = result;
                else
                    if (double.TryParse(tmpString, out resVal))                
                        _value = resVal;
                    else
                        throw new System.InvalidCastException("Erorr convert value from string");
            }
        }

        /// <summary>
        /// Значение поля в string
        /// </summary>
        public override string ValueString
        {
            // Culture-formatted text has its comma turned back into a point, so 3.5 stored under
            // ru-RU gives "3.5", the same form the Value setter converts from.
            get { return _value == null ? null : _value.ToString().Replace(",", "."); }
        }

        /// <summary>
        /// Значение, которое увидит пользователь
        /// </summary>
        public override string UserValue
        {
            // Formatted in the current culture, e.g. "3,5" under ru-RU.
            get { return _value == null ? null : _value.ToString(); }
        }

        /// <summary>
        /// Дробное
        /// </summary>
        [PreventiveSchema(IS_FLOAT, PropertyType.Boolean)]
        public bool IsFloat
        {
            get { return _isFloat; }
            // Changing IsFloat at once switches ValueType and the XSD base type; a value already
            // stored keeps its boxed type.
            set { _isFloat = value; UpdateValueType(); }
        }

        /// <summary>
        /// Имееет минимум, максимум
        /// </summary>
        [PreventiveSchema(HAS_MIN_MAX, PropertyType.Boolean)]
        public bool HasMinMax
        {
            get { return _hasMinMax; }
            // Only a flag: turning it on makes the schema builders emit a bounded simple type from
            // MinValue and MaxValue.
            set { _hasMinMax = value;}
        }

        /// <summary>
        /// FieldType, для xsd-тегов
        /// </summary>
        public override string XmlQualifiedName
        {
            get {
                // The XSD type follows IsFloat alone: "double" when it is true, otherwise
                // "integer".
                if (IsFloat)
                    return _xmlQualifiedNameDouble;
                else
                    return _xmlQualifiedNameInt;
            
            }
            set { }
        }

        /// <summary>
        /// Максимум
        /// </summary>
        [PreventiveSchema(MAX, PropertyType.Numeric)]
        public object MaxValue
        {
            get { return _maxValue; }
            set {
                double doubleTmp = double.NaN;
                // The value is checked by formatting it with the invariant culture and parsing it
                // as a float, but the original object is stored, not the parsed double; so 10
                // stays a boxed int 10, "2.5" stays a string, and "abc" throws
                // InvalidCastException with the not-a-number message.
                if (double.TryParse(((IConvertible)value).ToString(CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out doubleTmp))
                    _maxValue = value;
                else
                    throw new System.InvalidCastException(ERROR_VALUE_NOT_A_NUMBER);
            }
        }

        /// <summary>
        /// Минимум
        /// </summary>
        [PreventiveSchema(MIN, PropertyType.Numeric)]
        public object MinValue
        {
            get { return _minValue; }
            set
            {
                double doubleTmp = double.NaN;
                // Same check and storage rule as MaxValue.
                if (double.TryParse(((IConvertible)value).ToString(CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out doubleTmp))
                    _minValue = value;
                else
                    throw new System.InvalidCastException(ERROR_VALUE_NOT_A_NUMBER);
            }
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
            sb.Append(string.Format(fieldName, "Float", this.IsFloat));
            sb.Append(string.Format(fieldName, "Type", this.XmlQualifiedName));
            sb.Append(string.Format(fieldName, "HasMinMax", this.HasMinMax));
            // Bounds are listed only while they take effect.
            if (HasMinMax) { 
                sb.Append(string.Format(fieldName, "Min", this.MinValue.ToString()));
                sb.Append(string.Format(fieldName, "Max", this.MaxValue.ToString()));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Получить xsd-описание простого типа передаваемого значения (если есть ограничения)
        /// </summary>
        /// <returns>xsd-тег типа или null</returns>
        public override XmlSchemaSimpleType GetXmlSchemaSimpleType()
        {
            // Without bounds there is nothing to restrict, so the cache is cleared and the element
            // uses the built-in type.
            if (HasMinMax)
            {
                XmlSchemaSimpleType simpleType = new XmlSchemaSimpleType();
                // The type name is derived from FieldName, so each bounded field gets its own
                // type, which GetXmlSchemaElement refers to by this name.
                simpleType.Name = FieldName + PreventiveXmlSchema.TypeNamePostfix;

                XmlSchemaSimpleTypeRestriction str = new XmlSchemaSimpleTypeRestriction();
                str.BaseTypeName = new System.Xml.XmlQualifiedName(XmlQualifiedName, PreventiveXmlSchema.W3orgSchemaURL);

                XmlSchemaMaxInclusiveFacet max = new XmlSchemaMaxInclusiveFacet();
                // Bounds are written with the invariant culture, so a double bound of 2.5 reads
                // "2.5" in the schema whatever the current culture is; both facets are inclusive.
                max.Value = Convert.ToString(MaxValue, CultureInfo.InvariantCulture);
                str.Facets.Add(max);

                XmlSchemaMinInclusiveFacet min = new XmlSchemaMinInclusiveFacet();
                min.Value = Convert.ToString(MinValue, CultureInfo.InvariantCulture);
                str.Facets.Add(min);

                simpleType.Content = str;
                _simpleType = simpleType;
            }
            else
            {
                _simpleType = null;
            }
            return _simpleType;
        }

        /// <summary>
        /// Получить xsd-элемент, в котором будет содержаться значение поля
        /// </summary>
        /// <returns>xsd-тег</returns>
        public override XmlSchemaElement GetXmlSchemaElement()
        {
            // Rebuilds _simpleType first so that the HasMinMax branch below reads a type named
            // from the current FieldName rather than a null or earlier one.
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

            // Bounded fields point at the generated simple type in the schema's target namespace;
            // unbounded ones use the built-in type in the W3 schema namespace.
            if (!HasMinMax)
            {
                schemaElement.SchemaTypeName = new System.Xml.XmlQualifiedName(XmlQualifiedName, PreventiveXmlSchema.W3orgSchemaURL);
            }
            else
            {
                schemaElement.SchemaTypeName = new System.Xml.XmlQualifiedName(_simpleType.Name, PreventiveXmlSchema.TargetNamespace);
            }
            // Nillable, so an instance may carry an empty element, matching a null Value and the
            // null ValueString.
            schemaElement.IsNillable = true;
            _element = schemaElement;
            return _element;

        }

        /// <summary>
        /// Обновить тип значения в зависимости от признака дробности
        /// </summary>
        private void UpdateValueType()
        {
            // Keeps ValueType consistent with IsFloat: double for fractional fields, int
            // otherwise.
            if (IsFloat)
                ValueType = typeof(double);
            else 
                ValueType = typeof(int);
        }

    }
}
