using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;

namespace EVROVEL.Policlinica.Common.Preventives
{
  /// <summary>
  /// Значение, выбираемое из выпадающего списка
  /// </summary>
  [Serializable]
  [DataContract]
  [KnownType(typeof(EnumerableValue))]
  public class EnumerableValue : PreventiveSchemaValue
  {
    #region Constants

    /// <summary>
    /// Название поля
    /// </summary>
    private const string FIELD_NAME = "Имя поля";

    /// <summary>
    /// Название поля
    /// </summary>
    private const string CAPTION = "Название";

    /// <summary>
    /// Список значений
    /// </summary>
    private const string VALUES_LIST = "Список значений";

    #endregion

    #region Fields

    /// <summary>
    /// Имя поля
    /// </summary>
    [DataMember]
    private string _fieldName = string.Empty;

    /// <summary>
    /// Название
    /// </summary>
    [DataMember]
    private string _caption = string.Empty;

    /// <summary>
    /// Выбранное значение
    /// </summary>
    [DataMember]
    private string _value;

    /// <summary>
    /// Имя типа в схеме XML
    /// </summary>
    [DataMember]
    private string _xmlQualifiedName = "string";

    /// <summary>
    /// Список значений для выбора
    /// </summary>
    [DataMember]
    private List<string> _values = new List<string>();

    /// <summary>
    /// XML SimpleType
    /// </summary>
    [NonSerialized]
    private XmlSchemaSimpleType _simpleType;

    /// <summary>
    /// XML Element
    /// </summary>
    [NonSerialized]
    private XmlSchemaElement _element;

    /// <summary>
    /// Тип значения. Помощь при XmlSerialize
    /// </summary>
    private Type _valueType = typeof(string);

    #endregion

    #region  Constructors

    /// <summary>
    /// Конструктор. Создает элемент со значениями по умолчанию (String)
    /// </summary>
    public EnumerableValue()
      : base()
    {
      ValueType = typeof(string);
    }

    #endregion

    #region Properties

    /// <summary>
    /// This stays null until GetXmlSchemaSimpleType runs. It is not a DataMember, so it is rebuilt
    /// after deserialization.
    /// </summary>
    public override XmlSchemaSimpleType SimpleType
    {
      get { return _simpleType; }
    }

    /// <summary>
    /// This stays null until GetXmlSchemaElement runs, and it is also not serialized.
    /// </summary>
    public override XmlSchemaElement Element
    {
      get { return _element; }
    }

    /// <summary>
    /// Имя поля
    /// </summary>
    [PreventiveSchemaAttribute(FIELD_NAME, PropertyType.String)]
    public override string FieldName
    {
      get { return _fieldName; }
      set { _fieldName = value; }
    }

    /// <summary>
    /// Название поля
    /// </summary>
    [PreventiveSchemaAttribute(CAPTION, PropertyType.String)]
    public override string Caption
    {
      get { return _caption; }
      set
      {
        _caption = value;
        // Setting the caption always overwrites the field name with its transliteration. Assign
        // Caption before FieldName if a custom field name must survive.
        _fieldName = PreventiveTools.Instance.Translit(_caption);
      }
    }

    /// <summary>
    /// Значение 
    /// </summary>
    public override object Value
    {
      get { return _value; }
      set
      {
        // The runtime type must equal ValueType exactly, so derived types are rejected. A null
        // value throws from GetType before any cast.
        if (!value.GetType().Equals(ValueType))
          throw new InvalidCastException();
        _value = (string)value;
      }
    }

    /// <summary>
    /// Строковое представление
    /// </summary>
    public override string ValueString
    {
      get { return _value; }
    }

    /// <summary>
    /// Строковое представление для пользователя
    /// </summary>
    public override string UserValue
    {
      get { return ValueString; }
    }

    /// <summary>
    /// Qualified name по типу в схеме XML
    /// </summary>
    public override string XmlQualifiedName
    {
      get { return _xmlQualifiedName; }
      set { _xmlQualifiedName = value; }
    }

    /// <summary>
    /// Список значений для выбора
    /// </summary>
    [PreventiveSchemaAttribute(VALUES_LIST, PropertyType.StringArray)]
    public List<string> Values
    {
      get { return _values; }
      set { _values = value; }
    }

    #endregion

    #region Methods
 
    /// <summary>
    /// Строковое представление
    /// </summary>
    /// <returns></returns>
    public override string ToString()
    {
      const string format = "{0} = {1} ";
      StringBuilder result = new StringBuilder();
      result.Append(Caption + ", ");
      result.Append(string.Format(format, "FieldName", FieldName));
      result.Append(string.Format(format, "Type", XmlQualifiedName));
      // Values can be replaced with null through its setter, so this skips the list rather than
      // throwing.
      if (Values != null)
        for (int i = 0; i < Values.Count; i++)
          result.Append(string.Format(format, i.ToString(), Values[i]));

      return result.ToString();
    }

    /// <summary>
    /// Схема сущности
    /// </summary>
    /// <returns></returns>
    public override XmlSchemaSimpleType GetXmlSchemaSimpleType()
    {
      XmlSchemaSimpleType simpleType = new XmlSchemaSimpleType();
      // The type name is derived from the field name, e.g. field "Vid" gives "Vid" followed by the
      // schema postfix. Two fields with the same name produce clashing type names.
      simpleType.Name = this.FieldName + PreventiveXmlSchema.TypeNamePostfix;
      XmlSchemaSimpleTypeRestriction restriction = new XmlSchemaSimpleTypeRestriction();
      // The base type is looked up in the XML Schema namespace, so XmlQualifiedName must be a
      // built-in type name such as the default "string".
      restriction.BaseTypeName = new XmlQualifiedName(XmlQualifiedName, PreventiveXmlSchema.W3orgSchemaURL);    
     
      // Each listed value becomes one enumeration facet. An empty list leaves the base type
      // unrestricted, and a null list throws here.
      for (int i = 0; i < Values.Count; i++)
      {
        XmlSchemaEnumerationFacet enumFacet = new XmlSchemaEnumerationFacet();
        enumFacet.Value = Values[i];
        restriction.Facets.Add(enumFacet);
      }
      simpleType.Content = restriction;
      this._simpleType = simpleType;
      return this._simpleType;
    }

    public override XmlSchemaElement GetXmlSchemaElement()
    {
      // This must run first, because it fills _simpleType, whose name is read when the element
      // type is set below.
      GetXmlSchemaSimpleType();
      XmlSchemaElement element = new XmlSchemaElement();
      element.Name = FieldName;

      XmlSchemaAnnotation annotation = new XmlSchemaAnnotation();
      element.Annotation = annotation;
      XmlSchemaDocumentation doc = new XmlSchemaDocumentation();
      annotation.Items.Add(doc);
      // The caption is stored as schema documentation, so the element keeps its user-facing name.
      doc.Markup = TextToNodeArray(Caption);
      XmlSchemaAppInfo info = new XmlSchemaAppInfo();
      annotation.Items.Add(info);
      // The class name is stored as appinfo, recording which value kind produced this element.
      info.Markup = TextToNodeArray(GetType().Name);

      // The element refers to its type by name in the target namespace, so the simple type must be
      // added to that schema too.
      element.SchemaTypeName = new XmlQualifiedName(_simpleType.Name, PreventiveXmlSchema.TargetNamespace);
      // The element is nillable, so a record with no selected value still validates.
      element.IsNillable = true;

      this._element = element;
      return this._element;
    }
    #endregion
  }
}
