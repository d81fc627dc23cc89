// Stands in for InfoPath's data connections as SemiTrust form code sees them: ADOAdapter (an ADO
// query, run here through the Jet stand-in), XMLFileAdapter (an XML file) and DataObject (a
// secondary data source with its own DOM).
using System;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;

namespace Microsoft.Office.Interop.InfoPath.SemiTrust
{
	public class ADOAdapter
	{
		internal const string Dfs = "http://schemas.microsoft.com/office/infopath/2003/dataFormSolution";
		internal const string D = "http://schemas.microsoft.com/office/infopath/2003/ado/dataFields";

		readonly XmlDocument _target;

		internal ADOAdapter(XmlDocument target, string connection, string command)
		{
			_target = target;
			Connection = connection;
			Command = command;
		}

		public string Connection { get; set; }
		public string Command { get; set; }

		/// <summary>
		/// Runs Command on Connection and puts the rows in dfs:myFields/dfs:dataFields of its DOM:
		/// one d:element a row, named after the (first) table of the command, one attribute a column;
		/// NULL as an empty attribute, dates as yyyy-MM-ddTHH:mm:ss.
		/// </summary>
		public void Query()
		{
			XmlElement root = _target.DocumentElement;
			if (root == null)
				root = (XmlElement)_target.AppendChild(_target.CreateElement("dfs", "myFields", Dfs));
			XmlNode fields = null;
			foreach (XmlNode n in root.ChildNodes)
				if (n.LocalName == "dataFields" && n.NamespaceURI == Dfs) fields = n;
			if (fields == null) fields = root.AppendChild(_target.CreateElement("dfs", "dataFields", Dfs));
			string table = Regex.Match(Command, @"\bfrom\s+\[?(\w+)", RegexOptions.IgnoreCase).Groups[1].Value;

			using (OleDbConnection conn = new OleDbConnection(Connection))
			{
				conn.Open();
				using (OleDbDataReader reader = new OleDbCommand(Command, conn).ExecuteReader())
				{
					fields.RemoveAll();
					while (reader.Read())
					{
						XmlElement row = _target.CreateElement("d", table, D);
						for (int i = 0; i < reader.FieldCount; i++)
						{
							object v = reader.GetValue(i);
							row.SetAttribute(XmlConvert.EncodeLocalName(reader.GetName(i)),
								v is DateTime ? ((DateTime)v).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture)
								: v is bool ? XmlConvert.ToString((bool)v)
								: Convert.ToString(v, CultureInfo.InvariantCulture));
						}
						fields.AppendChild(row);
					}
				}
			}
		}
	}

	public class XMLFileAdapter
	{
		readonly XmlDocument _target;

		internal XMLFileAdapter(XmlDocument target, string fileUrl)
		{
			_target = target;
			FileURL = fileUrl;
		}

		public string FileURL { get; set; }

		/// <summary>Loads the file at FileURL into its DOM.</summary>
		public void Query()
		{
			using (Stream s = File.OpenRead(FileURL))
				_target.Load(s);
		}
	}

	public class DataObject
	{
		readonly XmlDocument _doc;

		internal DataObject(string name, XmlDocument doc, object adapter, XmlNamespaceManager ns)
		{
			Name = name;
			_doc = doc;
			QueryAdapter = adapter;
			DOM = (IXMLDOMDocument)DOMNode.Wrap(doc, ns);
		}

		public string Name { get; private set; }
		public object QueryAdapter { get; private set; }
		public IXMLDOMDocument DOM { get; private set; }

		public void Query()
		{
			if (QueryAdapter is ADOAdapter) ((ADOAdapter)QueryAdapter).Query();
			else ((XMLFileAdapter)QueryAdapter).Query();
		}
	}
}
