/*
 * Abstract base for a named, captioned value that subclasses describe as an XML Schema simple type
 * and element; only the runtime value type is stored here, and a static helper wraps text as a
 * single XML text node.
 */
namespace EVROVEL.Policlinica.Common.Preventives
{
    using System;
    using System.Xml.Schema;
    using System.Xml;

    [Serializable]
    public abstract class PreventiveSchemaValue
    {
        #region Static
        public static XmlNode[] TextToNodeArray(string text)
        {
            // The text node is owned by this throwaway XmlDocument, so inserting it into another
            // document requires importing it first.
            XmlDocument doc = new XmlDocument();
            return new XmlNode[1] { doc.CreateTextNode(text) };
        }
        #endregion

        private Type _valueType;
        public Type ValueType
        {
            get { return _valueType; }
            set { _valueType = value; }
        }

        public abstract string FieldName { get; set; }
        public abstract string Caption { get; set; }
        public abstract string XmlQualifiedName { get; set; }
        public abstract XmlSchemaSimpleType SimpleType { get; }
        public abstract XmlSchemaElement Element { get; }
        public abstract object Value { get; set; }
        public abstract string ValueString { get; }
        public abstract string UserValue { get; }

        public abstract XmlSchemaSimpleType GetXmlSchemaSimpleType();
        public abstract XmlSchemaElement GetXmlSchemaElement();
    }
}
