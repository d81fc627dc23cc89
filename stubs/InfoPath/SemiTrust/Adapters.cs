// Stands in for InfoPath's data connections as SemiTrust form code sees them: ADOAdapter (an ADO
// query, run here through the Jet stand-in), XMLFileAdapter (an XML file) and DataObject (a
// secondary data source with its own DOM).
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;

namespace Microsoft.Office.Interop.InfoPath.SemiTrust
{
	public class ADOAdapter
	{
		internal const string Dfs = "http://schemas.microsoft.com/office/infopath/2003/dataFormSolution";
		internal const string D = "http://schemas.microsoft.com/office/infopath/2003/ado/dataFields";

		readonly XmlDocument _target;
		// The rows Query put in the DOM, each with the values the query returned and the texts written.
		readonly List<Tuple<XmlElement, object[], string[]>> _rows = new List<Tuple<XmlElement, object[], string[]>>();
		string[] _columns;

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
					_rows.Clear();
					_columns = new string[reader.FieldCount];
					for (int i = 0; i < _columns.Length; i++) _columns[i] = reader.GetName(i);
					while (reader.Read())
					{
						XmlElement row = _target.CreateElement("d", table, D);
						object[] values = new object[reader.FieldCount];
						string[] texts = new string[values.Length];
						reader.GetValues(values);
						for (int i = 0; i < values.Length; i++)
						{
							object v = values[i];
							texts[i] = v is DateTime ? ((DateTime)v).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture)
								: v is bool ? XmlConvert.ToString((bool)v)
								: Convert.ToString(v, CultureInfo.InvariantCulture);
							row.SetAttribute(XmlConvert.EncodeLocalName(_columns[i]), texts[i]);
						}
						fields.AppendChild(row);
						_rows.Add(Tuple.Create(row, values, texts));
					}
				}
			}
		}

		/// <summary>
		/// Writes back each row of Query whose attributes changed since, as a database form's submit
		/// does: an update of its table's columns, the row found by the values the query returned for
		/// it (NULL by "is null"); a changed attribute left empty is NULL, a date column's text a date
		/// again, an unchanged one keeps its value. No inserts or deletes.
		/// </summary>
		public void Submit()
		{
			using (OleDbConnection conn = new OleDbConnection(Connection))
			{
				conn.Open();
				foreach (Tuple<XmlElement, object[], string[]> row in _rows)
				{
					string[] texts = new string[_columns.Length];
					for (int i = 0; i < texts.Length; i++) texts[i] = row.Item1.GetAttribute(XmlConvert.EncodeLocalName(_columns[i]));
					if (texts.SequenceEqual(row.Item3)) continue;
					object[] values = new object[texts.Length];
					List<object> parameters = new List<object>();
					string set = "", where = "";
					for (int i = 0; i < texts.Length; i++)
					{
						values[i] = texts[i] == row.Item3[i] ? row.Item2[i] : texts[i] == "" ? DBNull.Value
							: row.Item2[i] is DateTime ? DateTime.Parse(texts[i], CultureInfo.InvariantCulture) : (object)texts[i];
						set += (i > 0 ? "," : "") + "[" + _columns[i] + "]=?";
						where += (i > 0 ? " and " : "") + "[" + _columns[i] + (row.Item2[i] is DBNull ? "] is null" : "]=?");
						if (!(row.Item2[i] is DBNull)) parameters.Add(row.Item2[i]);
					}
					OleDbCommand command = new OleDbCommand("update [" + row.Item1.LocalName + "] set " + set + " where " + where, conn);
					foreach (object v in values.Concat(parameters)) command.Parameters.AddWithValue("?", v);
					command.ExecuteNonQuery();
					// A later submit finds the row by what it now holds.
					values.CopyTo(row.Item2, 0);
					texts.CopyTo(row.Item3, 0);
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
