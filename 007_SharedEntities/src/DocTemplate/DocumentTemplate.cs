using System;
using System.Collections.Generic;

namespace DocTemplate
{
    /// <summary>
    /// A document template made from the template file's bytes. GetDocument fills the fields the
    /// template marks with the given substituations.
    /// </summary>
    public abstract class DocumentTemplate
    {
        protected const string _InvalidDataFormatMessage = "The template content is not a document of the expected format.";

        private readonly byte[] _content;

        protected DocumentTemplate(byte[] content)
        {
            _content = content;
        }

        /// <summary>
        /// The template file's bytes.
        /// </summary>
        public byte[] Content
        {
            get { return _content; }
        }

        public abstract Guid TemplateTypeId { get; }

        /// <summary>
        /// The extension of the documents the template produces, e.g. ".docx".
        /// </summary>
        public abstract string DocumentType { get; }

        public abstract string TemplateDescription { get; }

        /// <summary>
        /// When set, a field with no substituation and no handler value gets DefaultValue.
        /// </summary>
        public bool UseDefaultValue { get; set; }

        public object DefaultValue { get; set; }

        /// <summary>
        /// Raised before a field is filled; a handler can cancel it or give the value.
        /// </summary>
        public event EventHandler<SubstituatingEventArgs> Substituating;

        /// <summary>
        /// Raised after a field is filled.
        /// </summary>
        public event EventHandler<SubstituatedEventArgs> Substituated;

        protected virtual void OnSubstituating(SubstituatingEventArgs e)
        {
            EventHandler<SubstituatingEventArgs> handler = Substituating;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnSubstituated(SubstituatedEventArgs e)
        {
            EventHandler<SubstituatedEventArgs> handler = Substituated;
            if (handler != null)
                handler(this, e);
        }

        public abstract Document GetDocument(IDictionary<string, object> substituations);
    }

    /// <summary>
    /// Marks a document template class with its template type id and document type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class DocumentTemplateAttribute : Attribute
    {
        private readonly string _id;

        public DocumentTemplateAttribute(string id)
        {
            _id = id;
        }

        public string Id
        {
            get { return _id; }
        }

        public string DocumentType { get; set; }
    }

    public class SubstituatingEventArgs : System.ComponentModel.CancelEventArgs
    {
        private readonly IDictionary<string, object> _substituations;
        private readonly string _target;

        public SubstituatingEventArgs(IDictionary<string, object> substituations, string target)
        {
            _substituations = substituations;
            _target = target;
        }

        public IDictionary<string, object> Substituations
        {
            get { return _substituations; }
        }

        /// <summary>
        /// The field's key.
        /// </summary>
        public string Target
        {
            get { return _target; }
        }

        /// <summary>
        /// A value set here is used instead of the substituation's.
        /// </summary>
        public object Value { get; set; }
    }

    public class SubstituatedEventArgs : EventArgs
    {
        private readonly IDictionary<string, object> _substituations;
        private readonly string _target;
        private readonly object _value;

        public SubstituatedEventArgs(IDictionary<string, object> substituations, string target, object value)
        {
            _substituations = substituations;
            _target = target;
            _value = value;
        }

        public IDictionary<string, object> Substituations
        {
            get { return _substituations; }
        }

        public string Target
        {
            get { return _target; }
        }

        /// <summary>
        /// The value written into the field.
        /// </summary>
        public object Value
        {
            get { return _value; }
        }
    }
}
