/*
 * Describes a set of patient answers as an XML schema and converts it between several forms. It
 * builds an XSD from the list of PreventiveSchemaValue items and writes XML instance text holding
 * their values. It can also build a DataTable with one column per value, or create a new object
 * from XSD text. CreateXMLSchema asks each value for its element and optional named simple type,
 * then compiles the result, and any validation message becomes a ClientException. ParseXMLSchema
 * goes the other way, taking each field's kind from its appinfo and its caption from its
 * documentation. The target namespace is built from static name and version fields shared by all
 * instances, so setting Name or Version on one object changes the namespace every instance
 * reports.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Data;
using System.Xml;
using System.Xml.Schema;
using System.IO;
using System.Text;
using log4net;
using EVROVEL.Policlinica.ClientSide.Interface.Common;
using System.Runtime.Serialization;

namespace EVROVEL.Policlinica.Common.Preventives
{
    /// <summary>
    /// Класс для работы со схемой XML для сохранения ответов пациента по данным о предпрофилактике
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public class PreventiveXmlSchema
    {
        /// <summary>
        /// Appended to a field's element name to find its named simple type when parsing: an
        /// element "Weight" is matched with the type "WeightType".
        /// </summary>
        private static string _typeNamePostfix = "Type";

        // Константы для работы с политикой именования в XML
        private static string _w3orgSchemaURL = "http://www.w3.org/2001/XMLSchema"; 
        /// <summary>
        /// Joined between the name and the version in TargetNamespace: with name "Anketa" and
        /// version 3 the namespace reads "PreventiveNS/Anketa/v3".
        /// </summary>
        private static string _nsmiddle  = "/v";
        private static string _defaultNS = "PreventiveNS";

        /// <summary>
        /// Ошибка получения текста XML схемы
        /// </summary>
        private const string ERROR_GET_SCHEMA_TEXT = "Ошибка получения текста XML схемы.";

        /// <summary>
        /// Ошибка создания XML схемы из текстового представления
        /// </summary>
        private const string ERROR_GET_SCHEMA_BY_TEXT = "Ошибка создания XML схемы из текстового представления";

        /// <summary>
        /// Ошибка парсинга XML документа в объект PreventiveXmlSchema
        /// </summary>
        private const string ERROR_PARSE_XMLSCHEMA = "Ошибка парсинга XML схемы";

        /// <summary>
        /// Ошибка создания XML схемы для данных о предпрофилактике
        /// </summary>
        private const string ERROR_CREATE_SCHEMA = "Ошибка формирования XML схемы";

        // Недопустимые символы для имени переменной в схеме
        public const string INVALID_NAME_CHARACTERS = "1234567890!@#$%^&*()№\";%:?*";

        /// <summary>
        /// Формат для сохранения значений даты/времени
        /// </summary>
        public const string DATE_TIME_FORMAT = "yyyy-mm-ddThh:mm:ss.mmm";
        /// <summary>
        /// These statics are shared by every instance. The Name and Version setters and
        /// CreateXMLSchema overwrite them and TargetNamespace reads them, so the namespace
        /// reflects whichever instance set them last.
        /// </summary>
        public static int version = 0; // Индивидуальная версия документа
        public static string name = ""; // Имя XML документа по умолчанию

        /// <summary>
        /// Имя для записи в общий журнал программы
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(typeof(PreventiveXmlSchema));
        
        /// <summary>
        /// Имя схемы
        /// </summary>
        [DataMemberAttribute]
        private string _name;
        /// <summary>
        /// Список значений в схеме
        /// </summary>
        [DataMemberAttribute]
        private List<PreventiveSchemaValue> _valuesList =
            new List<PreventiveSchemaValue>();

        /// <summary>
        /// Cache for Types, created on the first read and returned from then on.
        /// </summary>
        private static Type[] _types;

        // Версия схемы
        [DataMemberAttribute]
        private int _version;

        /// <summary>
        /// Конструктор
        /// </summary>
        public PreventiveXmlSchema()
        {

        }

        /// <summary>
        /// Версия документа
        /// </summary>
        public int Version
        {
            get { return _version; }
            set
            {
                _version = value;
                // Also writes the shared static version, which TargetNamespace reads, so this
                // changes the namespace reported for every instance.
                version = _version;
            }
        }


        public static Type[] Types
        {
            get
            {
                // Built once on first access; later calls return the same array object, so a
                // change to one of its entries is seen by every later reader.
                if(_types == null)
                {
                    // The five PreventiveSchemaValue subclasses this class builds and reads, in a
                    // fixed order.
                    _types = new Type[5]{
                        typeof(StringValue), 
                        typeof(NumberValue), 
                        typeof(BooleanValue),
                        typeof(EnumerableValue),
                        typeof(DateTimeValue)
                    };
                }
                return _types;
            }
        }

        /// <summary>
        /// Постфикс для типа, который идет после имени поля
        /// </summary>
        public static string TypeNamePostfix
        {
            get
            {
                return _typeNamePostfix;
            }
        }

        /// <summary>
        /// Целевое пространство имен схемы
        /// </summary>
        public static string TargetNamespace
        {
            get
            {
                // Composed from the shared statics, not from this instance's fields. Before any
                // Name or Version is set, name is empty and version is 0, so the result is
                // "PreventiveNS//v0".
                return _defaultNS + "/" + name + _nsmiddle + version;
            }
        }
    
        /// <summary>
        /// Имя схемы в интернете в формате W3ORG
        /// </summary>
        public static string W3orgSchemaURL
        {
            get { return PreventiveXmlSchema._w3orgSchemaURL; }
            // The field is static, so a new URL applies to all instances.
            set { PreventiveXmlSchema._w3orgSchemaURL = value; }
        }

        /// <summary>
        /// Имя схемы
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                // The assigned text goes through PreventiveTools.Instance.Translit before it is
                // stored, so Name can read back differently from what was assigned. The result is
                // also copied to the static name used by TargetNamespace.
                _name = PreventiveTools.Instance.Translit(value);
                name = _name;
            }
        }

        /// <summary>
        /// Список значений в схеме
        /// </summary>
        public List<PreventiveSchemaValue> ValuesList
        {
            get { return _valuesList; }
            // Replaces the list reference. A null list makes the methods that walk ValuesList
            // throw, while CreateXMLSchema skips a null list.
            set { _valuesList = value; }
        }

        /// <summary>
        /// Получить XML документ схемы сохраненных значений
        /// </summary>
        /// <returns>XML документ</returns>
        public XmlDocument GetXMLDocumentByValues()
        {
            // CreateXMLSchema runs first and throws ClientException if the values do not give a
            // valid schema. It also sets the shared name and version, so the TargetNamespace used
            // below belongs to this instance.
            XmlDocument result = new XmlDocument();

            // Создаем XML документ
            XmlSchema schema = CreateXMLSchema();
            // Attaching the compiled schema set does not validate the elements added below.
            XmlSchemaSet set = new XmlSchemaSet();
            set.Add(schema);
            result.Schemas = set;
            // The root carries the literal prefix "xs:" in its name, and GetValuesByXML looks it
            // up by the same prefixed name.
            XmlElement root = result.CreateElement("xs:" + this.Name);

            // Проходим по всем значениям значениям схемы и вставляем в корневой элемент
            foreach (PreventiveSchemaValue value in this.ValuesList)
            {
                // One child per value in list order, named by FieldName and holding ValueString as
                // its text.
                XmlElement element = result.CreateElement(value.FieldName);
                element.InnerText = value.ValueString;
                root.AppendChild(element);
            }

            // Добавляем в атрибуты корневого элемента пространство имен
            XmlAttribute attribute = result.CreateAttribute("xmlns:xs");
            // Binds the xs prefix to this schema's TargetNamespace, not to the W3C schema
            // namespace.
            attribute.Value = TargetNamespace;
            root.Attributes.Append(attribute);

            // The root is attached last, after its children and attribute are in place.
            result.AppendChild(root);

            return result;
        }

        /// <summary>
        /// Получить XML для сохраненных значений схемы
        /// </summary>
        /// <returns>XML</returns>
        public string GetXMLByValues()
        {
            XmlDocument document = GetXMLDocumentByValues();
            string result = string.Empty;
            if (document != null)
            {
                result = document.OuterXml;
                // Adds the "xs:" prefix by plain text replacement: for Name "A", "</A>" becomes
                // "</xs:A>" and "<A" becomes "<xs:A". Any other text in the document matching
                // these patterns is rewritten as well.
                result = result.Replace(this.Name + ">", "xs:" + this.Name + ">");
                result = result.Replace("<" + this.Name, "<xs:" + this.Name);
                return result;
            }
            return string.Empty;
        }

        /// <summary>
        /// Парсинг XML
        /// </summary>
        /// <param name="xml">XML для парсинга</param>
        public void GetValuesByXML(string xml)
        {
            XmlDocument doc = new XmlDocument();
            // With no resolver, LoadXml does not fetch external DTDs or entities referenced by the
            // input.
            doc.XmlResolver = null;
            
            doc.LoadXml(xml);

            // The root must be named "xs:" plus this instance's Name, as GetXMLByValues writes it.
            // If it is absent, rootNode is null and the loop throws at the first value.
            XmlElement rootNode = doc["xs:" + this.Name];
            foreach (PreventiveSchemaValue value in this.ValuesList)
            {
                // Values are matched by FieldName, so ValuesList must already hold the fields, for
                // example from ParseXMLSchema. Only the first matching element is read, and a
                // missing element makes list[0] null so the next line throws. Elements with no
                // matching value are ignored.
                XmlNodeList list = rootNode.SelectNodes(value.FieldName);
                // Each value receives the element's text as a string.
                value.Value = list[0].InnerText;
            }
        }

        /// <summary>
        ///  Создать таблицу по схеме
        /// </summary>
        /// <returns>Таблица</returns>
        public DataTable CreateTableBySchema()
        {
            // Создаем таблицу
            DataTable result = new DataTable();

            // Задаем имя
            result.TableName = this.Name;

            // Задаем колонки
            for (int i = 0; i < this.ValuesList.Count; i++)
            {
                PreventiveSchemaValue value = this.ValuesList[i];
                // One column per value in list order, named by FieldName and typed by ValueType.
                // Two values with the same FieldName make Columns.Add throw
                // DuplicateNameException.
                DataColumn column = new DataColumn(value.FieldName);
                column.Caption = value.Caption;
                column.DataType = value.ValueType;
                result.Columns.Add(column);
            }

            return result;
        }

        /// <summary>
        /// Создать таблицу с одной строкой по схеме
        /// </summary>
        /// <returns>Таблица</returns>
        public DataTable CreateTableWithRow()
        {
            DataTable result = CreateTableBySchema();
            // NewRow only builds a row matching the columns; Rows.Add attaches it, so the table
            // has exactly one row.
            result.Rows.Add(result.NewRow());
            return result;
        }

        /// <summary>
        /// Создать таблицу и заполнить данными
        /// </summary>
        /// <returns>Таблица с данными</returns>
        public DataTable CreateTableWithData()
        {
            DataTable result = this.CreateTableWithRow();

            // Only the first row is filled. Values whose Value is null are skipped, so their cells
            // stay DBNull.
            if (result != null && result.Rows.Count > 0)
            foreach(PreventiveSchemaValue value in ValuesList)
            {
                if(value.Value != null)
                    result.Rows[0][value.FieldName] = value.Value;
            }

            return result;
        }

         /// <summary>
        /// Получить текст схемы XML
        /// </summary>
        /// <returns>Текст схемы</returns>
        public string CreateXMLSchemaText()
        {
            try
            {
                // CreateXMLSchema already logs and wraps its own failures. A failure there is
                // therefore logged twice and reaches the caller as a ClientException wrapping
                // another ClientException.
                XmlSchema schema = CreateXMLSchema();
                StringBuilder result = new StringBuilder();
                result.Append(GetSchemaText(schema));

                return result.ToString();
            }
            catch (Exception e)
            {
                log.Error(ERROR_GET_SCHEMA_TEXT, e);
                throw new ClientException(ERROR_GET_SCHEMA_TEXT, e);
            }
        }

        /// <summary>
        /// Builds an XSD with one root element whose complex type is a sequence of the elements
        /// each value produces. Any named simple types the values produce are added at top level,
        /// and the schema is then compiled. Every validation message, warnings included, raises
        /// ClientException through ValidationCallback, and the catch here logs and wraps it again.
        /// </summary>
        public XmlSchema CreateXMLSchema()
        {
            try
            {
                XmlSchema schema = new XmlSchema();
                
                // Создаем целевое пространство имен
                version = Version;
                name = Name;
                // The static version and name are taken from this instance first.
                schema.TargetNamespace = TargetNamespace;
                // The version is also stored as the schema's version attribute, which
                // ParseXMLSchema reads back with int.TryParse.
                schema.Version = Version.ToString();

                // Создаем корневой элемент
                XmlSchemaElement rooltElement = new XmlSchemaElement();
                // The root element takes the instance Name, which ParseXMLSchema later restores
                // into Name.
                rooltElement.Name = this.Name;

                // Создаем сложный тип для корневого элемента
                XmlSchemaComplexType complexType = new XmlSchemaComplexType();
                
                // Создаем последовательность для сложного тип
                XmlSchemaSequence sequence = new XmlSchemaSequence();
                // The complex type is linked to the root before its Particle is set further down.
                // It is the same object, so that later assignment still takes effect.
                rooltElement.SchemaType = complexType;

                // Проходим по всем значениям схемы
                if (_valuesList != null)
                {
                    foreach (PreventiveSchemaValue value in _valuesList)
                    {
                        // Called for its effect before Element and SimpleType are read. A value
                        // whose SimpleType is null adds only its element.
                        value.GetXmlSchemaElement();
                        sequence.Items.Add(value.Element);
                        if (value.SimpleType != null)
                            schema.Items.Add(value.SimpleType);
                    }
                } 
                
                complexType.Particle = sequence;
                // The root is added after the simple types collected in the loop.
                schema.Items.Add(rooltElement);

                // Проверяем схему
                XmlSchemaSet schemaSet = new XmlSchemaSet();
                schemaSet.ValidationEventHandler += new ValidationEventHandler(ValidationCallback);
                schemaSet.Add(schema);
                // Compile resolves references from the elements to the named types. If it reports
                // anything, ValidationCallback throws and the schema is not returned.
                schemaSet.Compile();

                return schema;
            }
            catch (Exception e)
            {
                log.Error(ERROR_CREATE_SCHEMA, e);
                throw new ClientException(ERROR_CREATE_SCHEMA, e);
            }
        }

        /// <summary>
        /// Парсинг XML схемы
        /// </summary>
        /// <param name="schemaText">Текст XML схемы</param>
        /// <returns>Значения для схемы</returns>
        public static PreventiveXmlSchema ParseXMLSchema(string schemaText)
        {
            // Reading and compiling the text first fills the post-compilation properties
            // ParseXMLSchema uses: Elements, SchemaTypes, ElementSchemaType, ContentTypeParticle
            // and TypeCode.
            XmlSchema xsd = CreateXmlSchemaByText(schemaText);
            // Получаем схему
            return ParseXMLSchema(xsd);
        }

        /// <summary>
        /// Парсинг XML схемы
        /// </summary>
        /// <param name="schema">XML схема</param>
        /// <returns>Значения для схемы</returns>
        public static PreventiveXmlSchema ParseXMLSchema(XmlSchema schema)
        {
            try
            {
                // Создаем отчет
                PreventiveXmlSchema result = new PreventiveXmlSchema();
                // If the version attribute is missing or not an integer, Version stays at its
                // default 0 and the shared static version is left as it was.
                int version = -1;
                if (int.TryParse(schema.Version, out version))
                    result.Version = version;
                // Each global element is treated as a root. With more than one, Name ends as the
                // last one visited, and ValuesList collects fields from all of them.
                foreach (XmlSchemaElement rootElement in schema.Elements.Values)
                {
                    // The root must have a complex type with a sequence. Otherwise a cast yields
                    // null and the next access throws, which the catch turns into ClientException.
                    XmlSchemaComplexType rootType = rootElement.ElementSchemaType as XmlSchemaComplexType;
                    result.Name = rootElement.Name;
                    XmlSchemaSequence sequence = rootType.ContentTypeParticle as XmlSchemaSequence;
                    foreach(XmlSchemaElement element in sequence.Items) 
                    {
                        string fieldName = "";
                        string caption = "";
                        XmlSchemaSimpleType type = null;
                        // Every field element needs an annotation: its documentation gives the
                        // caption and its appinfo gives the value kind as a class name such as
                        // "NumberValue". An element without an annotation makes ann null and the
                        // parse fails.
                        XmlSchemaAnnotation ann = element.Annotation;
                        foreach (XmlSchemaObject annSchema in ann.Items)
                        {
                            if (annSchema is XmlSchemaDocumentation)
                            {
                                // Only the first markup node of each entry is read, and a later
                                // documentation or appinfo entry overwrites an earlier one.
                                if((annSchema as XmlSchemaDocumentation).Markup.Length > 0)
                                    caption = (annSchema as XmlSchemaDocumentation).Markup[0].InnerText;
                            }
                            else if (annSchema is XmlSchemaAppInfo)
                            {
                                if((annSchema as XmlSchemaAppInfo).Markup.Length > 0)
                                    fieldName = (annSchema as XmlSchemaAppInfo).Markup[0].InnerText;
                            }
                        }

                        // The named simple type is found by name, so element "Weight" uses type
                        // "WeightType". If none matches, type stays null and the field is built
                        // from its built-in type below.
                        foreach (XmlSchemaType schemaType in schema.SchemaTypes.Values)
                        {
                            if (schemaType.Name == element.Name + TypeNamePostfix)
                            {
                                type = schemaType as XmlSchemaSimpleType;
                                break;
                            }
                        }

                        if (type != null)
                        {
                            // With a named simple type, only NumberValue and EnumerableValue are
                            // built. Other kinds are not added to ValuesList, and DateTimeValue
                            // throws.
                            if (fieldName == typeof(NumberValue).Name)
                             {
                                 NumberValue value = new NumberValue();
                                 value.FieldName = element.Name;
                                 value.Caption = caption;
                                 // The simple type's TypeCode is compared case-insensitively with
                                 // "integer". XmlTypeCode.Integer gives IsFloat false, while any
                                 // other code, such as Decimal or Int, gives true.
                                 value.IsFloat = (type.TypeCode.ToString().ToUpper() == "integer".ToUpper() ? false : true);

                                 // Ищем границы значений
                                 if (type.Content is XmlSchemaSimpleTypeRestriction)
                                 {
                                     XmlSchemaSimpleTypeRestriction restriction = type.Content as XmlSchemaSimpleTypeRestriction;
                                     foreach (XmlSchemaObject obj in restriction.Facets)
                                     {
                                         // Bounds are taken from the maxInclusive and minInclusive
                                         // facets; other facets are ignored.
                                         if (obj is XmlSchemaMaxInclusiveFacet)
                                             value.MaxValue = (obj as XmlSchemaMaxInclusiveFacet).Value;
                                         else if (obj is XmlSchemaMinInclusiveFacet)
                                             value.MinValue = (obj as XmlSchemaMinInclusiveFacet).Value;

                                         // HasMinMax is recomputed after each facet, so it ends
                                         // true only if both bounds are non-null after the last
                                         // facet. With no facets it keeps the value NumberValue
                                         // starts with.
                                         if (value.MaxValue != null && value.MinValue != null)
                                             value.HasMinMax = true;
                                         else
                                             value.HasMinMax = false;
                                     }
                                 }

                                 result.ValuesList.Add(value);
                             }
                             else if (fieldName == typeof(EnumerableValue).Name)
                             {
                                 EnumerableValue value = new EnumerableValue();
                                 value.FieldName = element.Name;
                                 value.Caption = caption;

                                 // Ищем сами значения
                                 if (type.Content is XmlSchemaSimpleTypeRestriction)
                                 {
                                     XmlSchemaSimpleTypeRestriction restriction = type.Content as XmlSchemaSimpleTypeRestriction;
                                     // The loop casts every facet to XmlSchemaEnumerationFacet. A
                                     // restriction with any other facet, such as maxLength, throws
                                     // InvalidCastException and fails the parse.
                                     foreach (XmlSchemaEnumerationFacet obj in restriction.Facets)
                                     {
                                         value.Values.Add(obj.Value);
                                     }
                                 }

                                 result.ValuesList.Add(value);
                             }
                             else if (fieldName == typeof(DateTimeValue).Name)
                             {
                                 // Caught below, so the caller sees a ClientException.
                                 throw new Exception("SimpleType for DateTimeValue not supported");
                             }
                        }
                        else
                        {
                            // Without a named type, the kind comes only from appinfo. An unknown
                            // or empty kind leaves value null, so value.FieldName throws and the
                            // whole parse fails.
                            PreventiveSchemaValue value = null;

                            // Создаем значение
                            if (fieldName == typeof(BooleanValue).Name) {
                                BooleanValue booleanValue = new BooleanValue();
                                value = booleanValue;
                            }
                            else if (fieldName == typeof(StringValue).Name) {
                                StringValue stringValue = new StringValue();
                                value = stringValue;
                            }
                            else if (fieldName == typeof(NumberValue).Name) {
                                NumberValue numberValue = new NumberValue();
                                // Here IsFloat comes from the element's type reference name
                                // instead: "integer" in any case gives false, while "decimal" or
                                // "double" gives true.
                                numberValue.IsFloat = element.SchemaTypeName.Name.ToUpper() == "integer".ToUpper() ? false : true;
                                value = numberValue;
                            }
                            else if (fieldName == typeof(DateTimeValue).Name) {
                                DateTimeValue dateTimeValue = new DateTimeValue();
                                value = dateTimeValue;
                            }
                            value.FieldName = element.Name;
                            value.Caption = caption;
                            // Создаем значение для схемы
                            result.ValuesList.Add(value);
                        }
                    }
                }
                return result;
            }
            catch (Exception e)
            {
                log.Error(ERROR_PARSE_XMLSCHEMA, e);
                throw new ClientException(ERROR_PARSE_XMLSCHEMA, e);
            }
        }

        /// <summary>
        /// Получить описание схемы по пользовательски заполненным значениям
        /// </summary>
        /// <returns>Польученное описание заполненной схемы</returns>
        public string GetUserValuesDescr()
        {
            StringBuilder result = new StringBuilder();
            for (int i = 0; i < this.ValuesList.Count; i++)
            {
                // Each value adds "Caption: UserValue; ", so two values give, for example, "Age:
                // 40; Smoker: no; " including the trailing separator.
                result.Append(string.Format("{0}: {1}; ", this.ValuesList[i].Caption, this.ValuesList[i].UserValue));
            }
            return result.ToString();
        }
            
        /// <summary>
        /// Строковое представление схемы
        /// </summary>
        /// <returns>Строковое представление схемы</returns>
        public override string ToString()
        {
            StringBuilder result = new StringBuilder();
            // Name on the first line, then one line per value from its own ToString.
            result.AppendLine(this.Name);
            for (int i = 0; i < this.ValuesList.Count; i++)
            {
                result.AppendLine(this.ValuesList[i].ToString());
            }
            return result.ToString();
        }

        /// <summary>
        /// Получить текст из схемы
        /// </summary>
        /// <param name="schema">Схема</param>
        /// <returns>Текст схемы</returns>
        public static string GetSchemaText(XmlSchema schema)
        {
            StringBuilder result = new StringBuilder();
            try
            {
                // Writing through a StringWriter reports UTF-16 as the encoding, so the XML
                // declaration in the returned text names utf-16.
                StringWriter writer = new StringWriter(result);
                schema.Write(writer);
                return result.ToString();
            }
            catch (Exception e)
            {
                log.Error(ERROR_GET_SCHEMA_TEXT, e);
                throw new ClientException(ERROR_GET_SCHEMA_TEXT, e); ;
            }
        }

        /// <summary>
        /// Создать схему по тексту
        /// </summary>
        /// <param name="schemaText">Текст схемы</param>
        /// <returns>Схема из текста</returns>
        public static XmlSchema CreateXmlSchemaByText(string schemaText)
        {
            try
            {
                // Reading alone does not resolve types. Compiling in a set fills the properties
                // ParseXMLSchema relies on, and any compile message raises ClientException through
                // ValidationCallback.
                XmlSchema schema = XmlSchema.Read(new StringReader(schemaText), new ValidationEventHandler(ValidationEventHandler));
                XmlSchemaSet schemaSet = new XmlSchemaSet();
                schemaSet.ValidationEventHandler += new ValidationEventHandler(ValidationCallback);
                schemaSet.Add(schema);
                schemaSet.Compile();

                return schema;
            }
            catch (Exception e)
            {
                log.Error(ERROR_GET_SCHEMA_BY_TEXT, e);
                throw new ClientException(ERROR_GET_SCHEMA_BY_TEXT, e);
            }
        }

        private static void ValidationEventHandler(object sender, ValidationEventArgs e)
        {
            if (e.Severity == XmlSeverityType.Warning)
            {
            }
            else if (e.Severity == XmlSeverityType.Error)
            {
            }
        }

        /// <summary>
        /// Заполнить тестовыми значениями для схемы
        /// </summary>
        public void FillTestValues()
        {
            // Set through the property, so the shared static version becomes 1 as well; Name is
            // not set here.
            Version = 1;
            DateTimeValue value = new DateTimeValue();
            value.Caption = "Дата";
            value.Value = DateTime.Now;
            _valuesList.Add(value);
            
            StringValue stringValue = new StringValue();
            stringValue.Caption = "Строка";
            stringValue.Value = "Пример строки";
            _valuesList.Add(stringValue);

            BooleanValue booleanValue = new BooleanValue();
            booleanValue.Caption = "Да/Нет";
            booleanValue.Value = true;
            _valuesList.Add(booleanValue);

            EnumerableValue enutmerableValue = new EnumerableValue();
            enutmerableValue.Caption = "Перечисление";
            enutmerableValue.Values.Add("ABC");
            enutmerableValue.Values.Add("DEF");
            enutmerableValue.Values.Add("GHI");
            enutmerableValue.Values.Add("JKL");
            // Value is taken from Values, so it is one of the allowed entries.
            enutmerableValue.Value = enutmerableValue.Values[0];
            _valuesList.Add(enutmerableValue);

            NumberValue numberValue = new NumberValue();
            numberValue.Caption = "Число";
            numberValue.IsFloat = true;
            // HasMinMax is true with bounds 0 and 10, and Value 3 lies inside them.
            numberValue.HasMinMax = true;
            numberValue.Value = 3;
            numberValue.MinValue = 0;
            numberValue.MaxValue = 10;
            _valuesList.Add(numberValue);
        }

        /// <summary>
        /// Создание схемы для тестов
        /// </summary>
        /// <returns>Схема</returns>
        public static XmlSchema CreateTestSchema()
        {
            // Builds a fixed Customer schema that ignores the instance fields and statics. It has
            // FirstName as xs:string, LastName of the named type LastNameType, and a required
            // positiveInteger CustomerId attribute.
            var targetNamespace = "MyNS";
            var xmlSchemaNamespace = "http://www.w3.org/2001/XMLSchema";

            // Задаем поля схемы
            XmlSchemaElement firstNameElement = new XmlSchemaElement();
            firstNameElement.Name = "FirstName";

            XmlSchemaElement lastNameElement = new XmlSchemaElement();
            lastNameElement.Name = "LastName";

            XmlSchemaAttribute attribute = new XmlSchemaAttribute();
            attribute.Name = "CustomerId";
            attribute.Use = XmlSchemaUse.Required;

            // Создаем простейший тип для поля
            XmlSchemaSimpleType lastNameType = new XmlSchemaSimpleType();
            lastNameType.Name = "LastNameType";

            // Создаем максимальную длину для типа
            XmlSchemaSimpleTypeRestriction typeRestr1 = new XmlSchemaSimpleTypeRestriction();

            // Сохраняем имя базового типа
            typeRestr1.BaseTypeName = new XmlQualifiedName("string", xmlSchemaNamespace);

            // Создаем максимальную длину
            XmlSchemaMaxLengthFacet maxLengthFacet = new XmlSchemaMaxLengthFacet();
            maxLengthFacet.Value = "20";


            // LastNameType combines a maxLength of 20 with a two-value enumeration, so a valid
            // LastName must be one of those values and at most 20 characters.
            typeRestr1.Facets.Add(maxLengthFacet);

            // Создаем перечисляемый тип
            XmlSchemaEnumerationFacet firstElement = new XmlSchemaEnumerationFacet();
            firstElement.Value = "Первое";

            XmlSchemaEnumerationFacet secondElement = new XmlSchemaEnumerationFacet();
            secondElement.Value = "Второе";

            // Заполняем перечисляемые возможности
            typeRestr1.Facets.Add(firstElement);
            typeRestr1.Facets.Add(secondElement);

            // Указываем содержимое простого типа
            lastNameType.Content = typeRestr1;

            // Указываем имя простого типа
            firstNameElement.SchemaTypeName = new XmlQualifiedName("string", xmlSchemaNamespace);
            // Refers to LastNameType by qualified name in the target namespace, so the type must
            // be in the same schema when it is compiled.
            lastNameElement.SchemaTypeName = new XmlQualifiedName("LastNameType", targetNamespace);

            // Указываем тип атрибута
            attribute.SchemaTypeName = new XmlQualifiedName("positiveInteger", xmlSchemaNamespace);

            // Корневой элемент       
            XmlSchemaElement root = new XmlSchemaElement();
            root.Name = "Customer";
            XmlSchemaComplexType custType = new XmlSchemaComplexType();
            XmlSchemaSequence custSeq = new XmlSchemaSequence();
            custSeq.Items.Add(firstNameElement);
            custSeq.Items.Add(lastNameElement);

            custType.Particle = custSeq;
            custType.Attributes.Add(attribute);
            root.SchemaType = custType;

            // Создаем схемы
            XmlSchema schema = new XmlSchema();
            schema.TargetNamespace = targetNamespace;
            schema.Items.Add(root);
            schema.Items.Add(lastNameType);

            XmlSchema schema2 = new XmlSchema();
            schema2.TargetNamespace = targetNamespace;
            schema2.Items.Add(root);
            schema2.Items.Add(lastNameType);

            // Проверяем схемы
            XmlSchemaSet schemaSet = new XmlSchemaSet();
            schemaSet.ValidationEventHandler += new ValidationEventHandler(ValidationCallback);
            schemaSet.Add(schema);
            // Compile raises ClientException through ValidationCallback on any message, and this
            // method has no catch.
            schemaSet.Compile();

            // Only schema was added to the set, so the loop ends holding that same compiled
            // object.
            foreach (XmlSchema schema2Obj in schemaSet.Schemas())
            {
                schema = schema2Obj;
            }

            return schema;        
        }


        /// <summary>
        /// Throws on every validation message, warnings included, which stops the compile that
        /// raised it. In CreateXMLSchema and CreateXmlSchemaByText, their catch blocks log it and
        /// wrap it again.
        /// </summary>
        private static void ValidationCallback(object sender, ValidationEventArgs args)
        {
            throw new ClientException(args.Message);
        }
    }
}
