using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

using ICSharpCode.SharpZipLib.Zip;

using DocTemplate.Utils;

namespace DocTemplate
{
    /// <summary>
    /// Represents a Microsoft Office Word 2007 template that uses link based substituation scheme.
    /// </summary>
    [DocumentTemplateAttribute(MsDocxHLTemplate._TemplateTypeStrId, DocumentType = ".docx")]
    public class MsDocxHLTemplate : DocumentTemplate
    {
        public const string _TemplateTypeStrId = "E506E0C6-317C-437f-877B-EFC847D8FA4C";

        private const string _MainNamespace = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
        private const string _IdAttr = "Id";
        private const string _RElement = "r";
        private const string _TextElement = "t";
        private const string _HyperlinkElement = "hyperlink";
        private const string _TemplateDescription = "Hyperlink based template";
        private const string _RelationsFile = @"word/_rels/document.xml.rels";
        private const string _DocumentFile = @"word/document.xml";

        private static List<string> _requiredArchiveContent = null;

        static MsDocxHLTemplate()
        {
            _requiredArchiveContent = new List<string>();
            _requiredArchiveContent.Add(@"word/document.xml");
            _requiredArchiveContent.Add(@"word/_rels/document.xml.rels");
        }

        /// <summary>
        /// Checks the archive content for specific entries.
        /// </summary>
        /// <param name="content">The raw data of the document (zip-archive) to check.</param>
        /// <returns>"True" if all specific archive entries avaliable.</returns>
        private bool CheckDocumentType(byte[] content)
        {
            return Documents.CheckArchiveContains(content, _requiredArchiveContent);
        }

        public MsDocxHLTemplate(byte[] content)
          : base(content)
        {
            if (!CheckDocumentType(content))
                throw new InvalidDataException(_InvalidDataFormatMessage);
        }

        public override string TemplateDescription
        {
            get { return _TemplateDescription; }
        }

        public override Guid TemplateTypeId
        {
            get { return _TemplateTypeId; }
        }

        private static readonly Guid _TemplateTypeId = new Guid(_TemplateTypeStrId);

        public override string DocumentType
        {
            get { return ".docx"; }
        }

        /// <summary>
        /// Identify the relationships between the substituators and targets in the document file.
        /// Loads the relation file of the document, and takes out all elements with necessary
        /// information. Then removes them from the file, to avoid accidental behaviours.
        /// </summary>
        /// <param name="folder">Temporary folder extracted after unpacking template.</param>
        /// <returns>A dictionary with relationship mappings.</returns>
        public IDictionary<string, string> GetTargets(TemporaryFolder folder)
        {
            Dictionary<string, string> targets = new Dictionary<string, string>(25);
            XmlDocument xrels = new XmlDocument();
            xrels.XmlResolver = null;
            string filePath = Path.Combine(folder.FolderName, _RelationsFile);

            xrels.Load(filePath);

            XmlNodeList rels = xrels.GetElementsByTagName("Relationship");
            List<XmlNode> toRemove = new List<XmlNode>(rels.Count);
            SubstituationTargetMatcher matcher = new SubstituationTargetMatcher();

            foreach (XmlElement xrel in rels)
            {
                string target = xrel.GetAttribute("Target");
                string relId = xrel.GetAttribute(_IdAttr);

                // Every matched link is taken whether or not a substitution exists for it. That
                // lets the default value or a handler fill it.
                if (!string.IsNullOrEmpty(relId) && !string.IsNullOrEmpty(target)
                  && !string.IsNullOrEmpty(target = matcher.GetSubstituationTarget(target)))
                {
                    // Throws on a repeated relationship Id.
                    targets.Add(relId, target);
                    toRemove.Add(xrel);
                }
            }

            foreach (XmlNode xrel in toRemove)
            {
                xrel.ParentNode.RemoveChild(xrel);
            }

            xrels.Save(filePath);

            return targets;
        }

        /// <summary>
        /// Performs data subsituation using <paramref name="targets"/> and substituation mappings.
        /// </summary>
        /// <param name="folder">Path to the extracted content.</param>
        /// <param name="targets">Targets identified by link pointing to them.</param>
        /// <param name="substituations">Substituations to perform.</param>
        public void Substituate(TemporaryFolder folder
           , IDictionary<string, string> targets, IDictionary<string, object> substituations)
        {
            XmlDocument xdoc = new XmlDocument();
            xdoc.XmlResolver = null;
            string filePath = Path.Combine(folder.FolderName, _DocumentFile);

            xdoc.Load(filePath);

            XmlNodeList links = xdoc.GetElementsByTagName(_HyperlinkElement, _MainNamespace);
            List<XmlElement> toSubst = new List<XmlElement>(links.Count);

            foreach (XmlElement xlink in links)
            {
                string id = xlink.GetAttribute("id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");

                if (targets.ContainsKey(id))
                    toSubst.Add(xlink);
            }

            // Replacement happens after collection because changing the tree would disturb the
            // live hyperlink list.
            foreach (XmlElement xlink in toSubst)
            {
                string target = targets[xlink.GetAttribute("id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships")];
                SubstituatingEventArgs args = new SubstituatingEventArgs(substituations, target);

                OnSubstituating(args);

                if (!args.Cancel && (args.Value != null
                  || substituations.ContainsKey(target) || UseDefaultValue))
                {
                    // The new run takes the prefix the hyperlink uses for the main namespace, so
                    // it serializes with the same prefix.
                    XmlElement xrun = xdoc.CreateElement(xlink.GetPrefixOfNamespace(_MainNamespace), _RElement, _MainNamespace);
                    XmlElement xtext = xdoc.CreateElement(xlink.GetPrefixOfNamespace(_MainNamespace), _TextElement, _MainNamespace);
                    object value = args.Value ?? (substituations.ContainsKey(target)
                      ? substituations[target] : DefaultValue);

                    xtext.InnerText = Convert.ToString(value);
                    xrun.AppendChild(xtext);

                    // The whole hyperlink, with its own runs and formatting, becomes one plain run
                    // holding only the text.
                    xlink.ParentNode.ReplaceChild(xrun, xlink);
                    OnSubstituated(new SubstituatedEventArgs(substituations, target, value));
                }
                else
                    xlink.RemoveAttribute("id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
            }

            xdoc.Save(filePath);
        }

        /// <summary>
        /// Produces document content using the given substituations.
        /// </summary>
        /// <param name="substituations">Substituations to use.</param>
        /// <returns>Document containing results of this template applied to the
        /// specified substituations.</returns>
        public override Document GetDocument(IDictionary<string, object> substituations)
        {
            using (TemporaryFile template = new TemporaryFile(Content))
            using (TemporaryFolder folder = new TemporaryFolder())
            {
                FastZip unzip = new FastZip();
                // Everything the template holds is extracted, and all of it, edited or not, is
                // repacked below.
                unzip.ExtractZip(template.FilePath, folder.FolderName, null);

                // Gets all relationships in the document that need substituation.
                IDictionary<string, string> targets = GetTargets(folder);

                // Performs substituation, thus modifying the document.
                Substituate(folder, targets, substituations);

                // Packing extract content to a new zip.
                using (MemoryStream content = new MemoryStream())
                {
                    unzip.CreateZip(content, folder.FolderName, true, null, null);
                    return new MsDocxDocument(content.ToArray());
                }
            }
        }
    }
}
