/*
 * Tests of template filling. Each test builds a small zip package in memory with Zip, passes it to
 * a template class and calls GetDocument with a map from field to value. It then reopens the
 * result's Content with Part and checks the XML by XPath. The Word and Excel tests cover removal
 * of links, whether relationships still match, the Substituating and Substituated events and the
 * default value. The OpenDocument test covers anchors, and the last test checks that content which
 * is not a zip is refused.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using DocTemplate;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

// Filling document templates (007's DocTemplate): each template holds one field link
// ("field:LastName") and one ordinary link; rId3 is a field with no value.
public class DocTemplateTests
{
	/// <summary>
	/// Field links carry a Target that starts with field: followed by the key looked up in the
	/// values map. The rId2 link is an ordinary web address and must stay untouched.
	/// </summary>
	const string Rels = "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">"
		+ "<Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink\" Target=\"field:LastName\" TargetMode=\"External\"/>"
		+ "<Relationship Id=\"rId2\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink\" Target=\"http://example.org/\" TargetMode=\"External\"/>"
		+ "<Relationship Id=\"rId3\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink\" Target=\"field:MiddleName\" TargetMode=\"External\"/></Relationships>";
	/// <summary>
	/// This declares the r prefix that the r:id attributes in the part XML use.
	/// </summary>
	const string R = "xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"";
	/// <summary>
	/// Only LastName has a value; MiddleName, the target of rId3, is missing from the map.
	/// </summary>
	static readonly Dictionary<string, object> Values = new Dictionary<string, object> { { "LastName", "Иванов" } };

	/// <summary>
	/// Arguments come in pairs, an entry name followed by its text, which is written as UTF-8.
	/// </summary>
	static byte[] Zip(params string[] nameThenText)
	{
		var m = new MemoryStream();
		using (var z = new ZipOutputStream(m))
			for (int i = 0; i < nameThenText.Length; i += 2)
			{
				z.PutNextEntry(new ZipEntry(nameThenText[i]));
				var b = Encoding.UTF8.GetBytes(nameThenText[i + 1]);
				z.Write(b, 0, b.Length);
			}
		// Disposing the ZipOutputStream writes the zip's central directory and closes the
		// MemoryStream, and ToArray still works on a closed MemoryStream.
		return m.ToArray();
	}

	// Opens the filled document as a zip and reads one part, with prefix m for the given namespace.
	static XmlDocument Part(Document d, string name, string ns, out XmlNamespaceManager nm)
	{
		// Content holds the filled package's bytes; each call opens them again as a zip over a new
		// MemoryStream.
		using (var z = new ZipFile(new MemoryStream(d.Content)))
		{
			var x = new XmlDocument();
			x.Load(z.GetInputStream(z.GetEntry(name)));
			nm = new XmlNamespaceManager(x.NameTable);
			// Prefix m is bound to the part's main namespace so that XPath can match elements in a
			// default namespace, such as worksheet cells, which unprefixed XPath names would not
			// match.
			nm.AddNamespace("m", ns);
			nm.AddNamespace("r", "http://schemas.openxmlformats.org/officeDocument/2006/relationships");
			nm.AddNamespace("x", "http://www.w3.org/1999/xlink");
			return x;
		}
	}

	[Fact]
	public void DocxFieldLinkBecomesTheValue()
	{
		const string w = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
		var t = new MsDocxHLTemplate(Zip("word/document.xml",
			"<w:document xmlns:w=\"" + w + "\" " + R + "><w:body><w:p><w:hyperlink r:id=\"rId1\"><w:r><w:t>Фамилия</w:t></w:r></w:hyperlink>"
			+ "<w:hyperlink r:id=\"rId2\"><w:r><w:t>сайт</w:t></w:r></w:hyperlink><w:hyperlink r:id=\"rId3\"><w:r><w:t>Отчество</w:t></w:r></w:hyperlink></w:p></w:body></w:document>",
			"word/_rels/document.xml.rels", Rels));
		XmlNamespaceManager nm, rm;
		// The first fill runs before any handler is attached or any default is set.
		var d = t.GetDocument(Values);
		var doc = Part(d, "word/document.xml", w, out nm);
		var rels = Part(d, "word/_rels/document.xml.rels", "http://schemas.openxmlformats.org/package/2006/relationships", out rm);
		// The field's run is left under the paragraph with the value as its text, and its
		// hyperlink wrapper is gone.
		Assert.Equal("Иванов", doc.SelectSingleNode("//m:p/m:r/m:t", nm).InnerText);
		// Only the ordinary link keeps its hyperlink. The field with no value (rId3) also loses
		// its link, even though no default is set.
		Assert.Equal("rId2", doc.SelectSingleNode("//m:hyperlink/@r:id", nm).Value);
		Assert.Single(doc.SelectNodes("//m:hyperlink[@r:id]", nm));
		// Every r:id left in the document must still resolve to a relationship in the rels part.
		foreach (XmlNode id in doc.SelectNodes("//m:hyperlink/@r:id", nm))
			Assert.NotNull(rels.SelectSingleNode("//m:Relationship[@Id='" + id.Value + "']", rm));
		// A handler's Cancel outranks UseDefaultValue, and each filled field raises Substituated.
		var filled = new List<string>();
		t.UseDefaultValue = true;
		t.DefaultValue = "—";
		// Cancel is set only for LastName, so that field keeps its placeholder text and is not
		// reported as filled.
		t.Substituating += (o, e) => e.Cancel = e.Target == "LastName";
		// Each substitution that took place is recorded as target=value.
		t.Substituated += (o, e) => filled.Add(e.Target + "=" + e.Value);
		doc = Part(t.GetDocument(Values), "word/document.xml", w, out nm);
		// The first hyperlink, the cancelled LastName field, is kept along with its template text.
		Assert.Equal("Фамилия", doc.SelectSingleNode("//m:hyperlink/m:r/m:t", nm).InnerText);
		// Only MiddleName is reported, with the default as its value; rId2 is not a field, so it
		// raises no event.
		Assert.Equal(new[] { "MiddleName=—" }, filled);
	}

	[Fact]
	public void XlsxFieldCellGetsTheValueAsSharedString()
	{
		const string s = "http://schemas.openxmlformats.org/spreadsheetml/2006/main";
		// In this sheet, A1 and the merged range A2:C2 link to the field that has a value, and B1
		// is the ordinary link over shared string 0. D1 and B3 link to the field with no value and
		// have no cell element: row 1 goes from B1 straight to AA1, and row 3 does not exist.
		var t = new MsXlsxHLTemplate(Zip("xl/worksheets/sheet1.xml",
			"<worksheet xmlns=\"" + s + "\" " + R + "><sheetData><row r=\"1\"><c r=\"A1\"/><c r=\"B1\" t=\"s\"><v>0</v></c><c r=\"AA1\"/></row>"
			+ "<row r=\"2\"><c r=\"A2\"/><c r=\"B2\"/><c r=\"C2\"/></row></sheetData><mergeCells count=\"1\"><mergeCell ref=\"A2:C2\"/></mergeCells>"
			+ "<hyperlinks><hyperlink ref=\"A1\" r:id=\"rId1\"/><hyperlink ref=\"B1\" r:id=\"rId2\"/><hyperlink ref=\"A2:C2\" r:id=\"rId1\"/>"
			+ "<hyperlink ref=\"D1\" r:id=\"rId3\"/><hyperlink ref=\"B3\" r:id=\"rId3\"/></hyperlinks></worksheet>",
			"xl/worksheets/_rels/sheet1.xml.rels", Rels,
			"xl/sharedStrings.xml", "<sst xmlns=\"" + s + "\" count=\"2\" uniqueCount=\"2\"><si><r><rPr><b/></rPr><t>Талон </t></r><r><t>пациента</t></r></si><si><t>сайт</t></si></sst>"));
		var d = t.GetDocument(Values);
		XmlNamespaceManager nm;
		var sheet = Part(d, "xl/worksheets/sheet1.xml", s, out nm);
		var strings = Part(d, "xl/sharedStrings.xml", s, out nm);
		// The field cell becomes a shared-string cell (t="s"), and its index points at the sst
		// entry that holds the value.
		var v = sheet.SelectSingleNode("//m:c[@r='A1'][@t='s']/m:v", nm);
		Assert.Equal("Иванов", strings.SelectNodes("//m:si", nm)[int.Parse(v.InnerText)].InnerText);
		// uniqueCount goes from 2 to 3, so the value was appended as exactly one new string.
		Assert.Equal("3", strings.DocumentElement.GetAttribute("uniqueCount"));
		// A2, the first cell of the merged range, gets the same index, so one shared string serves
		// both uses of the field.
		Assert.Equal(v.InnerText, sheet.SelectSingleNode("//m:c[@r='A2'][@t='s']/m:v", nm).InnerText);
		// Only B1's link survives; the field links in A1, A2:C2, D1 and B3 are all removed.
		Assert.Equal("rId2", sheet.SelectSingleNode("//m:hyperlink[@ref='B1']/@r:id", nm).Value);
		Assert.Single(sheet.SelectNodes("//m:hyperlink", nm));
		// A cancelled field keeps no link to its removed relationship; a handler's text and the
		// default (here for a field with no value, on cells with no element yet) are text cells.
		t.UseDefaultValue = true;
		t.DefaultValue = "—";
		int calls = 0;
		// The calls counter tracks LastName visits. The first one (A1, the first listed hyperlink)
		// is cancelled, and any later one (the merged range) gets a value from the handler.
		t.Substituating += (o, e) => { if (e.Target == "LastName" && calls++ == 0) e.Cancel = true; else if (e.Target == "LastName") e.Value = "Петров"; };
		sheet = Part(t.GetDocument(Values), "xl/worksheets/sheet1.xml", s, out nm);
		// Again, only the ordinary link remains.
		Assert.Equal("rId2", sheet.SelectSingleNode("//m:hyperlink/@r:id", nm).Value);
		Assert.Single(sheet.SelectNodes("//m:hyperlink", nm));
		// A value from a handler is written inline as t="str" and is not added to the shared
		// strings.
		Assert.Equal("str Петров", sheet.SelectSingleNode("//m:c[@r='A2']/@t", nm).Value + " " + sheet.SelectSingleNode("//m:c[@r='A2']", nm).InnerText);
		// D1 is created as the third cell of row 1, after B1 and before AA1. New cells therefore
		// go in column order (D before AA) rather than at the end or in text order, where "AA1"
		// would sort before "D1".
		var d1 = (XmlElement)sheet.SelectSingleNode("//m:row[@r='1']/m:c[3]", nm);
		Assert.Equal("D1 str —", d1.GetAttribute("r") + " " + d1.GetAttribute("t") + " " + d1.InnerText);
		// Row 3 is created after rows 1 and 2, holding one B3 cell with the default.
		Assert.Equal("B3 —", sheet.SelectSingleNode("//m:row[3][@r='3']/m:c/@r", nm).Value + " " + sheet.SelectSingleNode("//m:row[3]", nm).InnerText);
	}

	[Theory]
	[InlineData(".odt")]
	[InlineData(".ods")]
	public void OpenOfficeFieldAnchorBecomesTheValue(string type)
	{
		const string text = "urn:oasis:names:tc:opendocument:xmlns:text:1.0";
		var content = Zip("content.xml",
			"<office:document-content xmlns:office=\"urn:oasis:names:tc:opendocument:xmlns:office:1.0\" xmlns:text=\"" + text + "\" xmlns:xlink=\"http://www.w3.org/1999/xlink\">"
			+ "<office:body><text:p><text:a xlink:href=\"field:LastName\">Фамилия</text:a> и <text:a xlink:href=\"http://example.org/\">сайт</text:a></text:p>"
			+ "<text:p><text:a xlink:href=\"field:LastName\">Ф</text:a> <text:a xlink:href=\"field:FirstName\">И</text:a> <text:a xlink:href=\"field:MiddleName\">О</text:a></text:p></office:body></office:document-content>");
		// Both OpenDocument classes take the same content.xml; only the template class differs.
		DocumentTemplate t = type == ".odt" ? (DocumentTemplate)new OpenOfficeOdtTemplate(content) : new OpenOfficeOdsTemplate(content);
		t.UseDefaultValue = true;
		t.DefaultValue = "—";
		XmlNamespaceManager nm;
		// FirstName is added to a copy of Values, and MiddleName stays missing so that it gets the
		// default.
		var doc = Part(t.GetDocument(new Dictionary<string, object>(Values) { { "FirstName", "Иван" } }), "content.xml", text, out nm);
		// A field anchor is replaced by its value as plain text inside the paragraph, while the
		// ordinary anchor keeps both its text and its element.
		Assert.Equal("Иванов и сайт", doc.SelectSingleNode("//m:p", nm).InnerText);
		// Each occurrence of a field is filled, including the second LastName, and the missing
		// MiddleName takes the default.
		Assert.Equal("Иванов Иван —", doc.SelectNodes("//m:p", nm)[1].InnerText);
		// The only anchor left is the ordinary link, with its href unchanged.
		Assert.Equal("http://example.org/", doc.SelectSingleNode("//m:a/@x:href", nm).Value);
		Assert.Single(doc.SelectNodes("//m:a", nm));
	}

	[Fact]
	public void ContentThatIsNoArchiveIsRefused()
	{
		// Bytes that are not a zip already fail in the constructor, with InvalidDataException.
		Assert.Throws<InvalidDataException>(() => new MsDocxHLTemplate(Encoding.UTF8.GetBytes("no zip")));
	}
}
