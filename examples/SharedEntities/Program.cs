/*
 * Builds a minimal Word package in memory, fills it and shows the result. Each part is held as
 * text under its path in the archive, then zipped into a memory stream whose bytes go to
 * MsDocxHLTemplate. The filled bytes are written to disk and unzipped again to print the body.
 * Field and Link must be paired by relationship id, because the body's hyperlink holds only the id
 * and the relationship holds the target.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DocTemplate;
using ICSharpCode.SharpZipLib.Zip;

// Example for 007: makes a small .docx template whose fields are links to "field:<key>",
// fills it with MsDocxHLTemplate and writes the result (default: filled.docx beside the program).
class Program
{
	/// <summary>
	/// Binds the w and r prefixes that the body and Field use.
	/// </summary>
	const string W = "xmlns:w=\"http://schemas.openxmlformats.org/wordprocessingml/2006/main\" xmlns:r=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships\"";

	static string Field(string relId, string caption)
	{
		return "<w:hyperlink r:id=\"" + relId + "\"><w:r><w:t>" + caption + "</w:t></w:r></w:hyperlink>";
	}

	/// <summary>
	/// A target of "field:Patient" yields the key "Patient" through SubstituationTargetMatcher, and
	/// that key must match a key in values.
	/// </summary>
	static string Link(string relId, string key)
	{
		return "<Relationship Id=\"" + relId + "\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/hyperlink\" Target=\"field:" + key + "\" TargetMode=\"External\"/>";
	}

	static void Main(string[] args)
	{
		Console.OutputEncoding = new UTF8Encoding(false);
		// These are the four parts a minimal package needs: content types, the package
		// relationship to the main document, the body, and the body's relationships.
		var parts = new Dictionary<string, string>
		{
			{ "[Content_Types].xml", "<Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/><Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/word/document.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml\"/></Types>" },
			{ "_rels/.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\"><Relationship Id=\"rId1\" Type=\"http://schemas.openxmlformats.org/officeDocument/2006/relationships/officeDocument\" Target=\"word/document.xml\"/></Relationships>" },
			{ "word/document.xml", "<w:document " + W + "><w:body><w:p><w:r><w:t xml:space=\"preserve\">Пациент: </w:t></w:r>" + Field("rId2", "ФИО")
				+ "</w:p><w:p><w:r><w:t xml:space=\"preserve\">Дата приема: </w:t></w:r>" + Field("rId3", "дата") + "</w:p></w:body></w:document>" },
			{ "word/_rels/document.xml.rels", "<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">" + Link("rId2", "Patient") + Link("rId3", "VisitDate") + "</Relationships>" },
		};
		var template = new MemoryStream();
		// Disposing the zip stream writes the archive's central directory before
		// template.ToArray() runs. MemoryStream.ToArray still works after the stream is closed.
		using (var zip = new ZipOutputStream(template))
			foreach (var part in parts)
			{
				zip.PutNextEntry(new ZipEntry(part.Key));
				byte[] bytes = Encoding.UTF8.GetBytes(part.Value);
				zip.Write(bytes, 0, bytes.Length);
			}

		// The date text follows the current culture's short date format, so the output differs
		// between machines.
		var values = new Dictionary<string, object> { { "Patient", "Иванов Иван Иванович" }, { "VisitDate", new DateTime(2024, 3, 5).ToShortDateString() } };
		Document filled = new MsDocxHLTemplate(template.ToArray()).GetDocument(values);
		// An optional first argument gives the output path.
		string output = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "filled.docx");
		File.WriteAllBytes(output, filled.Content);

		using (var zip = new ZipFile(new MemoryStream(filled.Content)))
			Console.WriteLine(new StreamReader(zip.GetInputStream(zip.GetEntry("word/document.xml"))).ReadToEnd());
		Console.WriteLine("written: " + Path.GetFullPath(output));
	}
}
