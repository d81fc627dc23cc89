// Stands in for InfoPath.exe, the program the forms run in: opens a form (its name, for
// <name>.xsn/ in the current directory, or a saved form's file) and reads typed commands from
// standard input, one a line, in place of the user's clicks and typing:
//   set <xpath> <value>    insert <xpath>    remove <xpath>    click <button> [<xpath>]
//   view <name>            submit            print [<xpath>]   close
// An <xpath> written <DataObject>:<xpath> is taken in that data object's DOM. submit raises
// OnSubmitRequest; a form with none whose main data source is a database writes back its changed rows.
using System;
using System.IO;
using System.Text;
using System.Xml;
using Microsoft.Office.Interop.InfoPath.SemiTrust;

namespace InfoPathHost
{
	static class Program
	{
		static int Main(string[] args)
		{
			if (args.Length != 1)
			{
				Console.Error.WriteLine("usage: InfoPath.exe <form name> | <form file>");
				return 2;
			}
			Console.OutputEncoding = new UTF8Encoding(false);
			Application app = new Application();
			XDocument.Catch(delegate
			{
				if (File.Exists(args[0])) app.XDocuments.Open(args[0], 1);
				else app.XDocuments.NewFromSolution(Path.Combine(Directory.GetCurrentDirectory(), args[0].EndsWith(".xsn") ? args[0] : args[0] + ".xsn"));
			});
			if (app.Current == null) return 1;

			TextReader input = new StreamReader(Console.OpenStandardInput(), new UTF8Encoding(false));
			string line;
			while ((line = input.ReadLine()) != null && line.Trim() != "close")
			{
				string[] w = line.Trim().Split(new[] { ' ' }, 2);
				string rest = w.Length > 1 ? w[1] : "";
				XDocument doc = app.Current;
				XDocument.Catch(delegate
				{
					switch (w[0])
					{
						case "set":
							string[] p = rest.Split(new[] { ' ' }, 2);
							XmlNode node = Select(doc, p[0]);
							if (node is XmlAttribute) node.Value = p.Length > 1 ? p[1] : "";
							else
							{
								// A field given a value is no longer nil, as when the user types into it.
								((XmlElement)node).RemoveAttribute("nil", "http://www.w3.org/2001/XMLSchema-instance");
								node.InnerText = p.Length > 1 ? p[1] : "";
							}
							break;
						case "insert":
							node = Nodes(doc, rest)[0];
							if (node == null) doc.InsertFragment(rest);
							else node.ParentNode.InsertAfter(node.CloneNode(true), node);
							break;
						case "remove":
							node = Select(doc, rest);
							node.ParentNode.RemoveChild(node);
							break;
						case "click":
							p = rest.Split(new[] { ' ' }, 2);
							XmlNode source = p.Length > 1 ? Select(doc, p[1]) : doc.Xml.DocumentElement;
							if (!doc.Raise(InfoPathEventType.OnClick, p[0], new DocActionEvent { XDocument = doc, Source = Wrap(doc, source) }))
								throw new InvalidOperationException("No button " + p[0]);
							break;
						case "view":
							doc.View.SwitchView(rest);
							break;
						case "submit":
							if (doc.Raise(InfoPathEventType.OnSubmitRequest, null, new DocReturnEvent { XDocument = doc })) break;
							if (doc.QueryAdapter is ADOAdapter) ((ADOAdapter)doc.QueryAdapter).Submit();
							else throw new InvalidOperationException("The form has no submit");
							break;
						case "print":
							if (rest == "") Console.WriteLine(doc.Xml.OuterXml);
							else foreach (XmlNode n in Nodes(doc, rest)) Console.WriteLine(n.OuterXml);
							break;
						case "":
							break;
						default:
							throw new ArgumentException("Unknown command " + w[0]);
					}
				});
			}
			foreach (XDocument d in app.Documents) d.Shutdown();
			return 0;
		}

		/// <summary>The nodes at path in the main DOM or, written DataObject:xpath, in a data object's DOM.</summary>
		static XmlNodeList Nodes(XDocument doc, string path)
		{
			int colon = path.IndexOf(':');
			DataObject o = colon > 0 ? doc.DataObject(path.Substring(0, colon)) : null;
			XmlNode root = o == null ? doc.Xml : ((DOMNode)o.DOM).Node;
			return root.SelectNodes(o == null ? path : path.Substring(colon + 1), doc.Ns);
		}

		static XmlNode Select(XDocument doc, string path)
		{
			XmlNodeList nodes = Nodes(doc, path);
			if (nodes.Count == 0) throw new ArgumentException("No node " + path);
			return nodes[0];
		}

		static IXMLDOMNode Wrap(XDocument doc, XmlNode node) { return DOMNode.Wrap(node, doc.Ns); }
	}
}
