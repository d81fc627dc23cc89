using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

using ICSharpCode.SharpZipLib.Zip;

using DocTemplate.Utils;

namespace DocTemplate
{
    /// <summary>
    /// MS Office Excel 2007 template with link based substituation.
    /// </summary>
    [DocumentTemplateAttribute(MsXlsxHLTemplate._TemplateTypeStrId, DocumentType = ".xlsx")]
    public class MsXlsxHLTemplate : DocumentTemplate
    {
        public const string _TemplateTypeStrId = "DDE1A51C-A721-4ab0-B0F1-6CDAA59E8695";

        private const string _MainNamespace = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
        private const string _WorksheetFolder = "xl/worksheets/";
        private const string _RelationsFolder = _WorksheetFolder + "_rels";
        private const string _SharedStringsFilePath = "xl/sharedStrings.xml";
        private const string _SheetFilesPattern = "sheet*.xml";
        private const string _RelationsExtension = ".xml.rels";
        private const string _HyperlinkElement = "hyperlink";
        private const string _CellValueElement = "v";
        private const string _HyperlinksElement = "hyperlinks";
        private const string _refAttribute = "ref";
        private const string _TypeAttribute = "t";
        private const string _UniqueCountAttr = "uniqueCount";
        private const string _CountAttr = "count";
        private const string _IdAttr = "Id";
        private const string _StyleAttr = "s";
        private const string _CellTag = "c";
        private const string _CoordsAttribute = "r";
        private const string _ShareStringsType = "s";
        private const string _StringType = "str";
        private const string _RowTag = "row";

        private static List<string> _requiredArchiveContent = null;

        static MsXlsxHLTemplate()
        {
            _requiredArchiveContent = new List<string>();
            // Only sheet1 is checked, so a workbook whose first sheet file is named otherwise
            // fails the constructor check even if later sheets carry links.
            _requiredArchiveContent.Add(_RelationsFolder + @"/sheet1.xml.rels");
            _requiredArchiveContent.Add(_WorksheetFolder + "sheet1.xml");
        }

        /// <summary>
        /// Checks the archive content for specific entries.
        /// </summary>
        /// <param name="content">The raw data of the document (zip-archive) to check.</param>
        /// <returns>"True" if all specific archive entries avaliable.</returns>
        private bool CheckDocumentType(byte[] content)
        {
            // Looks only at entry names in the zip; the XML inside is not opened until GetDocument
            // runs.
            return Documents.CheckArchiveContains(content, _requiredArchiveContent);
        }

        public MsXlsxHLTemplate(byte[] content)
          : base(content)
        {
            if (!CheckDocumentType(content))
                throw new InvalidDataException(_InvalidDataFormatMessage);
        }

        private static readonly Guid _TemplateTypeId = new Guid(_TemplateTypeStrId);

        public override string DocumentType
        {
            get { return ".xlsx"; }
        }

        public override string TemplateDescription
        {
            get
            {
                return "Hyperlink based Microsoft Office Excel 2007 template";
            }
        }

        public override Guid TemplateTypeId
        {
            get { return _TemplateTypeId; }
        }

        /// <summary>
        /// Identify the relationships between the substituators and targets in the sheet file.
        /// Loads the relation file of the worksheet, and takes out all elements with necessary
        /// information. Then removes them from the file, to avoid accidental behaviours.
        /// </summary>
        /// <param name="folder">Temporary folder extracted after unpacking template.</param>
        /// <param name="substituations">Substituations to perform.</param>
        /// <returns>A dictionary with relationship mappings.</returns>
        public IDictionary<string, string> GetTargets(TemporaryFolder folder
          , string worksheetFile, IDictionary<string, object> substituations)
        {
            Dictionary<string, string> targets = new Dictionary<string, string>(25);
            XmlDocument xrels = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while the template XML
            // loads.
            xrels.XmlResolver = null;
            string filePath = GetRelationsFilePath(folder, worksheetFile);

            xrels.Load(filePath);

            XmlNodeList rels = xrels.GetElementsByTagName("Relationship");
            List<XmlNode> toRemove = new List<XmlNode>(rels.Count);
            SubstituationTargetMatcher matcher = new SubstituationTargetMatcher();

            foreach (XmlElement xrel in rels)
            {
                string target = xrel.GetAttribute("Target");
                string relId = xrel.GetAttribute(_IdAttr);

                // The assignment inside the condition swaps the raw link target for the matched
                // field name. Every field link is taken, whether or not a substitution exists for
                // it, so the default value or a handler can fill it.
                if (!string.IsNullOrEmpty(relId) && !string.IsNullOrEmpty(target)
                  && !string.IsNullOrEmpty(target = matcher.GetSubstituationTarget(target)))
                {
                    // Dictionary.Add throws on a repeated relationship Id, so each Id must be
                    // unique within one rels file.
                    targets.Add(relId, target);
                    toRemove.Add(xrel);
                }
            }

            // Removal waits until the loop ends because the live XmlNodeList would skip nodes if
            // they were removed while it was being enumerated.
            foreach (XmlNode xrel in toRemove)
            {
                xrel.ParentNode.RemoveChild(xrel);
            }

            // The file is rewritten even when nothing matched. The sheet's hyperlink elements
            // still point at the removed Ids until Substituate deletes them, filled or not.
            xrels.Save(filePath);

            return targets;
        }

        /// <summary>
        /// Helper method to find the XmlNode with celll value.
        /// </summary>
        /// <param name="xcell">The xml element of cell.</param>
        /// <returns>The target node.</returns>
        private XmlNode FindCellValue(XmlNode xcell)
        {
            foreach (XmlNode xvalue in xcell.ChildNodes)
            {
                if (xvalue.Name == _CellValueElement)
                    return xvalue;
            }

            return null;
        }

        /// <summary>
        /// Creates the full path for the relations file of the given worksheet in the extracted folder.
        /// </summary>
        /// <param name="tempFolder">The temp folder.</param>
        /// <returns>The path.</returns>
        private string GetRelationsFilePath(TemporaryFolder tempFolder, string worksheetFile)
        {
            return Path.Combine(Path.Combine(tempFolder.FolderName, _RelationsFolder)
              , Path.ChangeExtension(worksheetFile, _RelationsExtension));
        }

        private string GetWorksheetFilePath(TemporaryFolder tempFolder, string worksheetFile)
        {
            return Path.Combine(Path.Combine(tempFolder.FolderName, _WorksheetFolder), worksheetFile);
        }

        private string GetSharedStringsFilePath(TemporaryFolder tempFolder)
        {
            return Path.Combine(tempFolder.FolderName, _SharedStringsFilePath);
        }

        /// <summary>
        /// Returns field name to shared-string index for every value that is not a number. Numeric
        /// values get no entry, and Substituate uses that absence to write them inline.
        /// </summary>
        private Dictionary<string, int> MapSharedStrings(TemporaryFolder folder, IDictionary<string, object> substituations)
        {
            XmlDocument xshared = new XmlDocument();
            xshared.XmlResolver = null;
            string path = GetSharedStringsFilePath(folder);

            xshared.Load(path);

            Dictionary<string, int> strToPos = new Dictionary<string, int>(substituations.Count);
            List<string> strList = new List<string>(100);

            // Begin index tracking all the strings in xml file.
            XmlElement xsst = (XmlElement)xshared.GetElementsByTagName("sst")[0];
            // Each "si" is one entry (its whole text, rich-text runs included), so positions match
            // the "si" order.
            XmlNodeList xtexts = xshared.GetElementsByTagName("si");

            foreach (XmlNode text in xtexts)
            {
                strList.Add(text.InnerText); 
            }

            // Checking each substituation, if alredy present skip, else adds.
            foreach (KeyValuePair<string, object> subst in substituations)
            {
                // Null values become an empty string here, so they are stored as a shared empty
                // string.
                string texted = Convert.ToString(subst.Value);

                if (!Utils.Data.IsNumber(texted))
                {
                    // An existing equal string is reused. For example, if "Total" already sits at
                    // position 3, the field maps to 3 and no new "si" is added.
                    int index = strList.IndexOf(texted);
                    
                    if (index == -1)
                    {
                        XmlElement xsi = xshared.CreateElement("si", _MainNamespace);
                        XmlElement xvalue = xshared.CreateElement("t", _MainNamespace);

                        xvalue.InnerText = texted;
                        xsi.AppendChild(xvalue);
                        xsst.AppendChild(xsi);

                        // The new index equals the list count taken before the append. With 5
                        // strings present, the first new one gets 4? No: it gets 5, and the list
                        // then grows to 6.
                        strToPos.Add(subst.Key, strList.Count);
                        strList.Add(texted);
                    }
                    else
                    {
                        strToPos.Add(subst.Key, index);
                    }
                }
            }

            // uniqueCount is the number of strings in the table. count is removed rather than
            // recomputed.
            xsst.SetAttribute(_UniqueCountAttr, strList.Count.ToString());
            xsst.RemoveAttribute(_CountAttr);
            xshared.Save(path);

            return strToPos;
        }

        private void Substituate(TemporaryFolder folder
          , string worksheetFile
          , IDictionary<string, int> sharedStringsIndex
          , IDictionary<string, string> targets
          , IDictionary<string, object> substituations)
        {
            XmlDocument xsheet = new XmlDocument();
            xsheet.XmlResolver = null;
            string worksheetPath = GetWorksheetFilePath(folder, worksheetFile);

            xsheet.Load(worksheetPath);

            // Create a associative array of cells.
            XmlNodeList xcells = xsheet.GetElementsByTagName(_CellTag, _MainNamespace);
            Dictionary<string, XmlElement> cells = new Dictionary<string, XmlElement>(xcells.Count);

            foreach (XmlElement xcell in xcells)
            {
                // Throws if two cells share a reference. A hyperlink whose ref has no matching
                // cell gets a new one.
                cells.Add(xcell.GetAttribute(_CoordsAttribute), xcell);
            }

            // Find the all the <hyperlink> nodes and the <hyperlinks> node.
            XmlNodeList xlinks = xsheet.GetElementsByTagName(_HyperlinkElement, _MainNamespace);
            // This list is live, so after the hyperlink children are removed it still shows
            // whether the container exists.
            XmlNodeList xhyperlinks = xsheet.GetElementsByTagName(_HyperlinksElement, _MainNamespace);
            List<XmlElement> toSubst = new List<XmlElement>(xlinks.Count);

            foreach (XmlElement xlink in xlinks)
            {
                string id = xlink.GetAttribute("id"
                  , "http://schemas.openxmlformats.org/officeDocument/2006/relationships");

                if (targets.ContainsKey(id))
                    toSubst.Add(xlink);
            }

            // Candidates are collected first because removing a hyperlink while iterating the live
            // list would skip entries.
            foreach (XmlElement xlink in toSubst)
            {
                string target = targets[xlink.GetAttribute("id"
                  , "http://schemas.openxmlformats.org/officeDocument/2006/relationships")];
                SubstituatingEventArgs args = new SubstituatingEventArgs(substituations, target);

                OnSubstituating(args);

                // A value from a handler or the default can fill a field that has no substitution
                // entry.
                if (!args.Cancel && (substituations.ContainsKey(target)
                  || args.Value != null || UseDefaultValue))
                {
                    // We use cell range to locate specific node; a merged range's link belongs to
                    // its first cell.
                    string cellRange = xlink.GetAttribute(_refAttribute).Split(':')[0];
                    
                    // To avoid saving unused nodes into final content.
                    xlink.ParentNode.RemoveChild(xlink);

                    XmlElement xcell;
                    if (!cells.TryGetValue(cellRange, out xcell))
                    {
                        // A link on a cell with no element yet: the cell is made in its row (made
                        // too when missing), before the cell or row that follows it.
                        string row = cellRange.TrimStart("ABCDEFGHIJKLMNOPQRSTUVWXYZ".ToCharArray());
                        XmlNamespaceManager nm = new XmlNamespaceManager(xsheet.NameTable);
                        nm.AddNamespace("m", _MainNamespace);
                        XmlElement xrow = (XmlElement)xsheet.SelectSingleNode("//m:row[@r=" + row + "]", nm);
                        if (xrow == null)
                        {
                            xrow = xsheet.CreateElement(_RowTag, _MainNamespace);
                            xrow.SetAttribute(_CoordsAttribute, row);
                            xsheet.SelectSingleNode("//m:sheetData", nm).InsertBefore(xrow, xsheet.SelectSingleNode("//m:row[@r>" + row + "]", nm));
                        }
                        XmlNode xnext = null;
                        foreach (XmlElement xother in xrow.GetElementsByTagName(_CellTag, _MainNamespace))
                        {
                            // In one row a longer reference, or an equally long one sorting after
                            // it, is a cell further right.
                            string other = xother.GetAttribute(_CoordsAttribute);
                            if (xnext == null && (other.Length > cellRange.Length
                              || (other.Length == cellRange.Length && string.CompareOrdinal(other, cellRange) > 0)))
                                xnext = xother;
                        }
                        xcell = xsheet.CreateElement(_CellTag, _MainNamespace);
                        xcell.SetAttribute(_CoordsAttribute, cellRange);
                        xrow.InsertBefore(xcell, xnext);
                        cells.Add(cellRange, xcell);
                    }
                    // Only a supplied text value is shared. A handler's args.Value is written as
                    // it is, as the default value is.
                    bool isShared = args.Value == null && sharedStringsIndex.ContainsKey(target);
                    
                    // If value is not a number, we need to use shared strings.
                    if (!isShared)
                        xcell.RemoveAttribute(_TypeAttribute);
                    else
                        xcell.SetAttribute(_TypeAttribute, _ShareStringsType);

                    // Also removes the style, since we dont know information about the
                    // new cell value.
                    xcell.RemoveAttribute(_StyleAttr);

                    // Find existing cell value.
                    XmlNode xvalue = FindCellValue(xcell);

                    if (xvalue == null)
                    {
                        xvalue = xsheet.CreateElement(_CellValueElement, _MainNamespace);
                        xcell.AppendChild(xvalue);
                    }

                    // Priority is handler value, then supplied value, then DefaultValue. For a
                    // shared field the cell receives the string's index, not its text.
                    object result = args.Value
                      ?? (substituations.ContainsKey(target)
                      ? (isShared ? (object)sharedStringsIndex[target] : substituations[target])
                      : DefaultValue);

                    xvalue.InnerText = Convert.ToString(result);
                    // Text that is not shared goes in the cell as a string.
                    if (!isShared && !Utils.Data.IsNumber(xvalue.InnerText))
                        xcell.SetAttribute(_TypeAttribute, _StringType);
                    OnSubstituated(new SubstituatedEventArgs(substituations, target, result));
                }
                else
                {
                    // Its relationship is gone, so the link goes too; the cell keeps its text.
                    xlink.ParentNode.RemoveChild(xlink);
                }
            }

            // Only the first hyperlinks container is checked. It is dropped once empty, since the
            // file has no use for an empty one.
            if (xhyperlinks.Count > 0)
            {
                XmlNode xhyperlinksNode = xhyperlinks[0];

                if (!xhyperlinksNode.HasChildNodes)
                    xhyperlinksNode.ParentNode.RemoveChild(xhyperlinksNode);
            }

            xsheet.Save(worksheetPath);
        }

        public override Document GetDocument(IDictionary<string, object> substituations)
        {
            using (TemporaryFile template = new TemporaryFile(Content))
            using (TemporaryFolder folder = new TemporaryFolder())
            {
                Document document = null;

                FastZip unzip = new FastZip();

                unzip.ExtractZip(template.FilePath, folder.FolderName, null);

                // Maps all shared strings, appends if necessary.
                Dictionary<string, int> sharedStringsIndex = MapSharedStrings(folder, substituations);

                // Opens all sheet relationships.
                string sheetFilesFolder = Path.Combine(folder.FolderName, _WorksheetFolder);
                // The pattern also matches names such as sheet10.xml. Only the top level of the
                // folder is searched.
                string[] sheetFiles = System.IO.Directory.GetFiles(sheetFilesFolder, _SheetFilesPattern
                  , SearchOption.TopDirectoryOnly);

                foreach (string sheetFile in sheetFiles)
                {
                    string worksheetFileName = System.IO.Path.GetFileName(sheetFile);

                    // Not every worksheet contains relationships.
                    if (File.Exists(GetRelationsFilePath(folder, worksheetFileName)))
                    {
                        // Gets all relationships in the worksheets that need substituation.
                        IDictionary<string, string> targets = GetTargets(folder, worksheetFileName, substituations);

                        // Apply substituation.
                        Substituate(folder, sheetFile, sharedStringsIndex, targets, substituations);
                    }
                }

                using (MemoryStream output = new MemoryStream())
                {
                    // CreateZip packs everything under the folder recursively, including the
                    // edited XML files.
                    unzip.CreateZip(output, folder.FolderName, true, null, null);
                    document = new MsXlsxDocument(output.ToArray());
                }
                return document;
            }
        }
    }
}
