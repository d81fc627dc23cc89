// Stands in for InfoPath itself as SemiTrust form code sees it: Application with XDocuments (Open,
// NewFromSolution), XDocument (_XDocument2) with its DOM, adapters, data objects, UI and View, and
// the part of InfoPath that opens a form template and runs the form's code: it reads the
// template's manifest (format below), creates the FormCode, calls _Startup and raises the events
// the FormCode declares with InfoPathEventHandler. Alerts and opened documents are printed on
// standard output ("ALERT: <text>", "OPEN <path>"), an exception out of a handler as
// "ERROR: <type>: <message>".
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using System.Xml;

[assembly: InternalsVisibleTo("InfoPath")]

namespace Microsoft.Office.Interop.InfoPath.SemiTrust
{
	public class Application
	{
		public Application() { XDocuments = new XDocuments(this); }

		public XDocuments XDocuments { get; private set; }

		/// <summary>The document the host's commands go to: the last one opened.</summary>
		internal XDocument Current { get; set; }
		internal readonly List<XDocument> Documents = new List<XDocument>();
	}

	public class XDocuments
	{
		readonly Application _app;

		internal XDocuments(Application app) { _app = app; }

		/// <summary>Opens a saved form: its processing instruction names the form template (.xsn).</summary>
		public XDocument Open(string url, int behavior)
		{
			Console.WriteLine("OPEN " + url);
			XmlDocument doc = XDocument.LoadXml(url);
			string href = null;
			foreach (XmlNode n in doc.ChildNodes)
				if (n is XmlProcessingInstruction && n.Name == "mso-infoPathSolution")
					href = Regex.Match(((XmlProcessingInstruction)n).Data, "href=\"([^\"]*)\"").Groups[1].Value;
			if (href == null)
				throw new InvalidOperationException("Not an InfoPath form: " + url);
			string xsn = Path.GetFileName(Uri.UnescapeDataString(href).Replace('\\', '/'));
			return Start(new XDocument(_app, Path.Combine(Directory.GetCurrentDirectory(), xsn), doc));
		}

		/// <summary>Opens a new form from a form template (.xsn folder) and its initial XML document.</summary>
		public XDocument NewFromSolution(string url)
		{
			Console.WriteLine("OPEN " + url);
			return Start(new XDocument(_app, url, null));
		}

		XDocument Start(XDocument doc)
		{
			_app.Documents.Add(doc);
			_app.Current = doc;
			doc.Start();
			return doc;
		}
	}

	public interface _XDocument2
	{
		object QueryAdapter { get; }
	}

	public class UI
	{
		public void Alert(string message) { Console.WriteLine("ALERT: " + message); }
	}

	public class View
	{
		readonly XDocument _doc;

		internal View(XDocument doc, string name) { _doc = doc; Name = name; }

		public string Name { get; private set; }

		public void SwitchView(string name)
		{
			if (!_doc.Views.Contains(name))
				throw new ArgumentException("No view " + name);
			Name = name;
			_doc.RaiseSwitchView();
		}
	}

	public class XDocument : _XDocument2
	{
		/*
		 * The form template is a folder <form name>.xsn/ holding manifest.xsf and the initial XML
		 * document. manifest.xsf keeps the parts of an InfoPath manifest this host reads, all in
		 * xmlns:xsf="http://schemas.microsoft.com/office/infopath/2003/solutionDefinition":
		 *
		 * <xsf:xDocumentClass xmlns:xsf="...">
		 *   <xsf:managedCode assembly="Журнал_приема" class="Журнал_приема.FormCode"/>   the FormCode
		 *       (the assembly is loaded by name from the host's folder, the app folder)
		 *   <xsf:views default="Журнал">  the view open first
		 *     <xsf:view name="Журнал"/> ... every view SwitchView may name
 *     <xsf:view name="Форма приема"><xsf:editing>  optional and repeating sections: where the
 *         host's insert finds none to copy, it inserts the fragment of the xmlToEdit whose item
 *         ends in the element it names, into parent (taken from container), before the first of
 *         followingSiblings that is there (without them or with none there, at the end)
 *       <xsf:xmlToEdit item="/my:Root/my:DisabilityData" container="/my:Root"><xsf:editWith><xsf:fragmentToInsert>
 *         <xsf:chooseFragment parent="." followingSiblings="my:ICDCodeQuery"><my:DisabilityData>...</my:DisabilityData></xsf:chooseFragment>
 *       </xsf:fragmentToInsert></xsf:editWith></xsf:xmlToEdit>
 *     </xsf:editing></xsf:view>
		 *   </xsf:views>
		 *   <xsf:fileNew><xsf:initialXmlDocument href="template.xml"/></xsf:fileNew>
		 *   <xsf:query initOnLoad="yes">  main data source of a database form (optional);
		 *       initOnLoad="yes" runs the query when the form opens, before OnLoad
		 *     <xsf:adoAdapter connectionString="Provider=...;Data Source=database.mdb;..." commandText="select ..."/>
		 *   </xsf:query>
		 *   <xsf:dataObjects>  secondary data sources, in the order DataObjects enumerates them
		 *     <xsf:dataObject name="Visitors" initOnLoad="no">
		 *       <xsf:query><xsf:adoAdapter connectionString="..." commandText="select ..."/></xsf:query>
		 *     </xsf:dataObject>
		 *     <xsf:dataObject name="Options" initOnLoad="yes">
		 *       <xsf:query><xsf:xmlFileAdapter fileUrl="DropDownListBoxOptions.xml"/></xsf:query>
		 *     </xsf:dataObject>
		 *   </xsf:dataObjects>
		 * </xsf:xDocumentClass>
		 *
		 * An ADO query puts its rows in dfs:myFields/dfs:dataFields of its DOM (see ADOAdapter.Query).
		 * A relative connection Data Source or fileUrl is taken from the current directory.
		 */
		const string Xsf = "http://schemas.microsoft.com/office/infopath/2003/solutionDefinition";

		readonly Application _app;
		readonly XmlDocument _doc;
		readonly object _code;
		readonly List<KeyValuePair<InfoPathEventHandlerAttribute, MethodInfo>> _handlers = new List<KeyValuePair<InfoPathEventHandlerAttribute, MethodInfo>>();
		readonly List<DataObject> _dataObjects = new List<DataObject>();
		readonly List<object> _adapters = new List<object>();
		readonly List<object> _initOnLoad = new List<object>();
		internal readonly List<string> Views = new List<string>();
		internal readonly XmlNamespaceManager Ns;
		readonly XmlNodeList _edits;
		int _quiet;

		internal XDocument(Application app, string xsnPath, XmlDocument doc)
		{
			_app = app;
			XmlDocument manifest = LoadXml(Path.Combine(xsnPath, "manifest.xsf"));
			XmlNamespaceManager m = new XmlNamespaceManager(manifest.NameTable);
			m.AddNamespace("xsf", Xsf);
			_doc = doc ?? LoadXml(Path.Combine(xsnPath, manifest.SelectSingleNode("//xsf:fileNew/xsf:initialXmlDocument/@href", m).Value));

			XmlElement code = (XmlElement)manifest.SelectSingleNode("//xsf:managedCode", m);
			Type type = Assembly.Load(code.GetAttribute("assembly")).GetType(code.GetAttribute("class"), true);
			Ns = new XmlNamespaceManager(_doc.NameTable);
			foreach (InfoPathNamespaceAttribute a in type.GetCustomAttributes(typeof(InfoPathNamespaceAttribute), false))
				foreach (Match x in Regex.Matches(a.Namespaces, "xmlns:(\\w+)=\"([^\"]*)\""))
					Ns.AddNamespace(x.Groups[1].Value, x.Groups[2].Value);
			foreach (string[] p in new[] { new[] { "dfs", ADOAdapter.Dfs }, new[] { "d", ADOAdapter.D } })
				if (!Ns.HasNamespace(p[0])) Ns.AddNamespace(p[0], p[1]);
			DOM = (IXMLDOMDocument)DOMNode.Wrap(_doc, Ns);

			XmlElement query = (XmlElement)manifest.SelectSingleNode("/xsf:xDocumentClass/xsf:query", m);
			if (query != null)
			{
				QueryAdapter = Adapter(query, _doc);
				_adapters.Add(QueryAdapter);
				if (query.GetAttribute("initOnLoad") == "yes") _initOnLoad.Add(QueryAdapter);
			}
			foreach (XmlElement o in manifest.SelectNodes("//xsf:dataObjects/xsf:dataObject", m))
			{
				XmlDocument d = new XmlDocument();
				DataObject dataObject = new DataObject(o.GetAttribute("name"), d, Adapter((XmlElement)o.SelectSingleNode("xsf:query", m), d), Ns);
				_dataObjects.Add(dataObject);
				_adapters.Add(dataObject.QueryAdapter);
				if (o.GetAttribute("initOnLoad") == "yes") _initOnLoad.Add(dataObject);
			}
			_edits = manifest.SelectNodes("//xsf:xmlToEdit", m);
			XmlElement views = (XmlElement)manifest.SelectSingleNode("//xsf:views", m);
			foreach (XmlElement v in views.SelectNodes("xsf:view", m)) Views.Add(v.GetAttribute("name"));
			View = new View(this, views.GetAttribute("default"));
			UI = new UI();

			_code = Activator.CreateInstance(type);
			foreach (MethodInfo method in type.GetMethods())
				foreach (InfoPathEventHandlerAttribute a in method.GetCustomAttributes(typeof(InfoPathEventHandlerAttribute), false))
					_handlers.Add(new KeyValuePair<InfoPathEventHandlerAttribute, MethodInfo>(a, method));
		}

		static object Adapter(XmlElement query, XmlDocument target)
		{
			XmlElement a = (XmlElement)query.SelectSingleNode("*");
			if (a.LocalName == "adoAdapter")
			{
				if (target.DocumentElement == null)
					target.AppendChild(target.CreateElement("dfs", "myFields", ADOAdapter.Dfs))
						.AppendChild(target.CreateElement("dfs", "dataFields", ADOAdapter.Dfs));
				return new ADOAdapter(target, a.GetAttribute("connectionString"), a.GetAttribute("commandText"));
			}
			return new XMLFileAdapter(target, a.GetAttribute("fileUrl"));
		}

		internal static XmlDocument LoadXml(string path)
		{
			XmlDocument doc = new XmlDocument();
			using (Stream s = File.OpenRead(path))
				doc.Load(s);
			return doc;
		}

		public IXMLDOMDocument DOM { get; private set; }
		public object QueryAdapter { get; private set; }
		public IEnumerable DataAdapters { get { return _adapters; } }
		public IEnumerable DataObjects { get { return _dataObjects; } }
		public UI UI { get; private set; }
		public View View { get; private set; }

		public void Query()
		{
			_quiet++;
			try { ((ADOAdapter)QueryAdapter).Query(); }
			finally { _quiet--; }
		}

		public void SaveAs(string path)
		{
			using (Stream s = File.Create(path))
				_doc.Save(s);
		}

		/// <summary>_Startup, the queries run on open, OnLoad and OnSwitchView for the first view.</summary>
		internal void Start()
		{
			Catch(delegate { _code.GetType().GetMethod("_Startup").Invoke(_code, new object[] { _app, this }); });
			_quiet++;
			try
			{
				foreach (object o in _initOnLoad)
					Catch(delegate { if (o is DataObject) ((DataObject)o).Query(); else Query(); });
				Raise(InfoPathEventType.OnLoad, null, new DocReturnEvent { XDocument = this, ReturnStatus = true });
			}
			finally { _quiet--; }
			_doc.NodeInserted += delegate (object s, XmlNodeChangedEventArgs e) { Changed("Insert", e.Node, e.NewParent, e.Node.Value); };
			_doc.NodeChanged += delegate (object s, XmlNodeChangedEventArgs e)
			{
				Changed("Delete", e.Node, Up(e.Node), e.OldValue);
				Changed("Insert", e.Node, Up(e.Node), e.NewValue);
			};
			_doc.NodeRemoving += delegate (object s, XmlNodeChangedEventArgs e) { _removed.Push(Matching(e.Node, e.OldParent)); };
			_doc.NodeRemoved += delegate (object s, XmlNodeChangedEventArgs e) { Changed("Delete", e.Node, e.OldParent, e.Node.Value, _removed.Pop()); };
			RaiseSwitchView();
		}

		readonly Stack<List<MethodInfo>> _removed = new Stack<List<MethodInfo>>();

		/// <summary>
		/// The OnAfterChange handlers for a change at site: those whose MatchPath selects the site
		/// or one of its ancestors (events bubble up). Changes of nodes out of the tree, of xsi:
		/// attributes, made while quiet (OnLoad, queries) raise nothing.
		/// </summary>
		List<MethodInfo> Matching(XmlNode site, XmlNode parent)
		{
			List<MethodInfo> found = new List<MethodInfo>();
			if (_quiet > 0) return found;
			if (parent is XmlAttribute) { site = parent; parent = ((XmlAttribute)parent).OwnerElement; }
			if (site is XmlAttribute && (site.NamespaceURI == "http://www.w3.org/2001/XMLSchema-instance" || site.Prefix == "xmlns" || site.Name == "xmlns")) return found;
			List<XmlNode> chain = new List<XmlNode> { site };
			for (XmlNode n = parent; n != null; n = Up(n)) chain.Add(n);
			if (!(chain[chain.Count - 1] is XmlDocument)) return found;
			foreach (KeyValuePair<InfoPathEventHandlerAttribute, MethodInfo> h in _handlers)
				if (h.Key.EventType == InfoPathEventType.OnAfterChange)
					foreach (XmlNode n in _doc.SelectNodes(h.Key.MatchPath, Ns))
						if (chain.Contains(n)) { found.Add(h.Value); break; }
			return found;
		}

		static XmlNode Up(XmlNode n) { return n is XmlAttribute ? ((XmlAttribute)n).OwnerElement : n.ParentNode; }

		void Changed(string operation, XmlNode site, XmlNode parent, object value, List<MethodInfo> handlers = null)
		{
			handlers = handlers ?? Matching(site, parent);
			if (parent is XmlAttribute) { site = parent; parent = ((XmlAttribute)parent).OwnerElement; }
			foreach (MethodInfo m in handlers)
				Invoke(m, new DataDOMEvent { XDocument = this, Operation = operation, Site = DOMNode.Wrap(site, Ns), Parent = DOMNode.Wrap(parent, Ns), NewValue = value ?? DBNull.Value });
		}

		internal void RaiseSwitchView() { Raise(InfoPathEventType.OnSwitchView, null, new DocEvent { XDocument = this }); }

		/// <summary>Raises an event on the handlers of its type (and MatchPath, when given); false when none handles it.</summary>
		internal bool Raise(InfoPathEventType type, string matchPath, DocEvent e)
		{
			bool found = false;
			foreach (KeyValuePair<InfoPathEventHandlerAttribute, MethodInfo> h in _handlers)
				if (h.Key.EventType == type && (matchPath == null || h.Key.MatchPath == matchPath))
				{
					found = true;
					Invoke(h.Value, e);
				}
			return found;
		}

		void Invoke(MethodInfo m, DocEvent e) { Catch(delegate { m.Invoke(_code, new object[] { e }); }); }

		/// <summary>An exception out of form code is printed and the host goes on, as InfoPath shows its error dialog.</summary>
		internal static void Catch(Action action)
		{
			try { action(); }
			catch (Exception ex)
			{
				while (ex is TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
				Console.WriteLine("ERROR: {0}: {1}", ex.GetType().FullName, ex.Message);
			}
		}

		/// <summary>Inserts the fragment of the xmlToEdit for the element that path names last (format above).</summary>
		internal XmlNode InsertFragment(string path)
		{
			string name = Regex.Match(path, @"([\w.:-]+)(\[[^\]]*\])?$").Groups[1].Value;
			foreach (XmlElement edit in _edits)
				if (edit.GetAttribute("item").EndsWith("/" + name))
				{
					XmlElement choose = (XmlElement)edit.GetElementsByTagName("chooseFragment", Xsf)[0];
					XmlNode parent = _doc.SelectSingleNode(edit.GetAttribute("container"), Ns).SelectSingleNode(choose.GetAttribute("parent"), Ns);
					string following = choose.GetAttribute("followingSiblings");
					return parent.InsertBefore(_doc.ImportNode(choose.FirstChild, true), following == "" ? null : parent.SelectSingleNode(following, Ns));
				}
			throw new ArgumentException("No node " + path);
		}

		internal XmlDocument Xml { get { return _doc; } }
		internal DataObject DataObject(string name) { return _dataObjects.Find(o => o.Name == name); }
		internal void Shutdown() { Catch(delegate { _code.GetType().GetMethod("_Shutdown").Invoke(_code, null); }); }
	}
}
