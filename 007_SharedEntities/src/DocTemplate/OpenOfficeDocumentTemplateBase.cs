/*
 * Fills Open Document templates by turning field hyperlinks in content.xml into plain text.
 * GetDocument unpacks the template bytes into a temporary folder, Substituate rewrites content.xml
 * there, and the folder is zipped again and passed to the subclass's CreateDocument. The base
 * class runs this whole pipeline, and each subclass supplies only its type id, extension,
 * description and document object. For each anchor whose href the matcher turns into a field name,
 * Substituating is raised so a handler can cancel or supply a value, then Substituated is raised
 * once the text is in place.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using DocTemplate.Utils;
using ICSharpCode.SharpZipLib.Zip;

namespace DocTemplate
{
    /// <summary>
    /// Represents an abstract document template for Open Office documents.
    /// </summary>
    public abstract class OpenOfficeDocumentTemplateBase : DocumentTemplate
    {
        protected const string _TextNamespace = "urn:oasis:names:tc:opendocument:xmlns:text:1.0";
        protected const string _XLinkNamespace = "http://www.w3.org/1999/xlink";
        protected const string _AnchorElement = "a";
        protected const string _HrefAttribute = "href";
        protected const string _ContentFilePath = "content.xml";

        /// <summary>
        /// Archive entries the constructor's check requires. The static constructor fills it once,
        /// and every subclass shares it.
        /// </summary>
        protected static List<string> _requiredContent = null;

        static OpenOfficeDocumentTemplateBase()
        {
            _requiredContent = new List<string>();
            _requiredContent.Add(_ContentFilePath);
        }

        /// <summary>
        /// Checks the archive content for specific entries.
        /// </summary>
        /// <param name="content">The raw data of the document (zip-archive) to check.</param>
        /// <returns>"True" if all specific archive entries avaliable.</returns>
        private bool CheckDocumentType(byte[] content)
        {
            return Documents.CheckArchiveContains(content, _requiredContent);
        }

        /// <summary>
        /// When check is false the archive is not inspected at all. Both subclasses here pass true,
        /// so each needs a content.xml entry.
        /// </summary>
        public OpenOfficeDocumentTemplateBase(byte[] content, bool check)
          : base(content)
        {
            if (check && !CheckDocumentType(content))
                throw new InvalidDataException(_InvalidDataFormatMessage);
        }

        /// <summary>
        /// Every derived class should provide specific document object using the content parameter.
        /// </summary>
        /// <param name="content">The content of the document.</param>
        /// <returns>The responsible document.</returns>
        protected abstract Document CreateDocument(byte[] content);

        private void Substituate(TemporaryFolder tempFolder
          , IDictionary<string, object> substituations)
        {
            XmlDocument xcontent = new XmlDocument();
            xcontent.XmlResolver = null;
            // Whitespace-only text between elements is kept through load and save, so the saved
            // file changes only where anchors were replaced.
            xcontent.PreserveWhitespace = true;
            string contentFile = Path.Combine(tempFolder.FolderName, _ContentFilePath);

            xcontent.Load(contentFile);

            XmlNodeList xanchors = xcontent.GetElementsByTagName(_AnchorElement, _TextNamespace);
            SubstituationTargetMatcher matcher = new SubstituationTargetMatcher();
            // GetElementsByTagName returns a live list, so anchors are collected first. Replacing
            // them while enumerating that list would change it underneath the loop.
            List<XmlElement> toSubst = new List<XmlElement>(xanchors.Count);

            foreach (XmlElement xlink in xanchors)
            {
                string target = xlink.GetAttribute(_HrefAttribute, _XLinkNamespace);
                target = matcher.GetSubstituationTarget(target);

                // Every field anchor is taken, with or without a supplied value, so the default value
                // or a handler value can fill a link that has no key in the dictionary.
                if (target != null)
                    toSubst.Add(xlink);
            }

            foreach (XmlElement xlink in toSubst)
            {
                // The field name is derived again from the href rather than kept from the first
                // pass.
                string subsTarget = matcher.GetSubstituationTarget(
                    xlink.GetAttribute(_HrefAttribute, _XLinkNamespace));
                SubstituatingEventArgs args = new SubstituatingEventArgs(substituations, subsTarget);

                OnSubstituating(args);

                // An anchor is filled only if it is not cancelled and some value exists. Otherwise
                // it stays a working hyperlink in the output. Example: no "Name" key, no handler
                // value and UseDefaultValue false leaves the "Name" link as it was.
                if (!args.Cancel && (substituations.ContainsKey(subsTarget) || args.Value != null
                  || UseDefaultValue))
                {
                    // Precedence is the handler value, then the dictionary entry, then
                    // DefaultValue. Example: the handler leaves Value null and the dictionary maps
                    // "Qty" to 42, so the text becomes "42". A null value converts to an empty
                    // string.
                    object value = args.Value ?? (substituations.ContainsKey(subsTarget)
                      ? substituations[subsTarget] : DefaultValue);
                    XmlText xtext = xcontent.CreateTextNode(Convert.ToString(value));
                    // The whole anchor, including any spans inside it, becomes one text node.
                    // Formatting inside the link is lost, while the enclosing paragraph keeps its
                    // own.
                    xlink.ParentNode.ReplaceChild(xtext, xlink);
                    OnSubstituated(new SubstituatedEventArgs(substituations, subsTarget, value));
                }
            }

            // Saved even when no anchor matched.
            xcontent.Save(contentFile);
        }

        /// <summary>
        /// Implements the abstract parent <see cref="DocumentTemplate.GetDocument"/>
        /// method.
        /// </summary>
        public override Document GetDocument(IDictionary<string, object> substituations)
        {
            using (TemporaryFile odtTemplate = new TemporaryFile(Content))
            using (TemporaryFolder tempFolder = new TemporaryFolder())
            {
                FastZip unzip = new FastZip();

                // A null filter extracts every entry of the archive.
                unzip.ExtractZip(odtTemplate.FilePath, tempFolder.FolderName, null);

                Substituate(tempFolder, substituations);

                using (MemoryStream content = new MemoryStream())
                {
                    // The whole folder is packed recursively, untouched files included. The
                    // temporary file and folder are disposed only after the bytes have been copied
                    // out.
                    unzip.CreateZip(content, tempFolder.FolderName, true, null, null);
                    return CreateDocument(content.ToArray());
                }
            }
        }
    }

    /// <summary>
    /// Calc variant: same substitution over content.xml, returning an OpenOfficeOdsDocument.
    /// </summary>
    [DocumentTemplateAttribute(OpenOfficeOdsTemplate._TemplateTypeStrId, DocumentType = ".ods")]
    public class OpenOfficeOdsTemplate : OpenOfficeDocumentTemplateBase
    {
        public const string _TemplateTypeStrId = "6BD4A2CE-DF86-40c1-9EA8-954C7F9A0528";

        public OpenOfficeOdsTemplate(byte[] content)
          : base(content, true)
        {
        }

        /// <summary>
        /// Parsed from the same string the attribute above carries, so both identify this template
        /// type.
        /// </summary>
        private static readonly Guid _TemplateTypeId = new Guid(_TemplateTypeStrId);

        public override Guid TemplateTypeId
        {
            get { return _TemplateTypeId; }
        }

        public override string DocumentType
        {
            get { return ".ods"; }
        }

        public override string TemplateDescription
        {
            get
            {
                return "Hyperlink based Open Office Calc document template";
            }
        }

        protected override Document CreateDocument(byte[] content)
        {
            return new OpenOfficeOdsDocument(content);
        }
    }

    /// <summary>
    /// Represents a document template for Open Office Writer (with .odt extension)
    /// documents.
    /// </summary>
    [DocumentTemplateAttribute(OpenOfficeOdtTemplate._TemplateTypeStrId, DocumentType = ".odt")]
    public class OpenOfficeOdtTemplate : OpenOfficeDocumentTemplateBase
    {
        /// <summary>
        /// Must stay equal to the value used by the attribute and by _TemplateTypeId below, since
        /// both read this constant.
        /// </summary>
        public const string _TemplateTypeStrId = "84A65DD1-1DA3-45b7-9CFE-8467617777BE";

        public OpenOfficeOdtTemplate(byte[] content)
          : base(content, true)
        {
        }

        public static readonly Guid _TemplateTypeId = new Guid(_TemplateTypeStrId);

        public override Guid TemplateTypeId
        {
            get { return _TemplateTypeId; }
        }

        public override string DocumentType
        {
            get { return ".odt"; }
        }

        public override string TemplateDescription
        {
            get
            {
                return "Hyperlink based Open Office Writer document template";
            }
        }

        protected override Document CreateDocument(byte[] content)
        {
            return new OpenOfficeOdtDocument(content);
        }
    }
}
