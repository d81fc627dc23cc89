// Stands in for the MSXML DOM as InfoPath's SemiTrust interop gives it to form code (IXMLDOMNode,
// IXMLDOMElement, IXMLDOMDocument, IXMLDOMNodeList, DOMNodeList): the members the forms call, over
// System.Xml. XPath prefixes are those of the form's InfoPathNamespace attribute.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;

namespace Microsoft.Office.Interop.InfoPath.SemiTrust
{
	public interface IXMLDOMNode
	{
		string text { get; set; }
		string xml { get; }
		string nodeName { get; }
		IXMLDOMNode parentNode { get; }
		IXMLDOMNode firstChild { get; }
		IXMLDOMNode nextSibling { get; }
		IXMLDOMNode previousSibling { get; }
		IXMLDOMNode selectSingleNode(string queryString);
		DOMNodeList selectNodes(string queryString);
		IXMLDOMNode cloneNode(bool deep);
		IXMLDOMNode insertBefore(IXMLDOMNode newChild, object refChild);
		IXMLDOMNode removeChild(IXMLDOMNode childNode);
		IXMLDOMNode appendChild(IXMLDOMNode newChild);
	}

	public interface IXMLDOMElement : IXMLDOMNode
	{
		/// <summary>The attribute's value, or DBNull.Value when the element has no such attribute.</summary>
		object getAttribute(string name);
		void setAttribute(string name, object value);
	}

	public interface IXMLDOMDocument : IXMLDOMNode
	{
		/// <summary>type 1 makes an element.</summary>
		IXMLDOMNode createNode(object type, string name, string namespaceURI);
	}

	public interface IXMLDOMNodeList : IEnumerable
	{
		int length { get; }
		IXMLDOMNode this[int index] { get; }
		IXMLDOMNode nextNode();
	}

	/// <summary>The nodes an XPath selected, taken when selected.</summary>
	public class DOMNodeList : IXMLDOMNodeList
	{
		readonly List<IXMLDOMNode> _nodes = new List<IXMLDOMNode>();
		int _next;

		internal DOMNodeList(XmlNodeList nodes, XmlNamespaceManager ns)
		{
			foreach (XmlNode n in nodes) _nodes.Add(DOMNode.Wrap(n, ns));
		}

		public int length { get { return _nodes.Count; } }
		public IXMLDOMNode this[int index] { get { return index < _nodes.Count ? _nodes[index] : null; } }
		public IXMLDOMNode nextNode() { return _next < _nodes.Count ? _nodes[_next++] : null; }
		public IEnumerator GetEnumerator() { return _nodes.GetEnumerator(); }
	}

	public class DOMNode : IXMLDOMNode
	{
		internal readonly XmlNode Node;
		internal readonly XmlNamespaceManager Ns;

		internal DOMNode(XmlNode node, XmlNamespaceManager ns) { Node = node; Ns = ns; }

		internal static IXMLDOMNode Wrap(XmlNode node, XmlNamespaceManager ns)
		{
			if (node == null) return null;
			if (node is XmlElement) return new DOMElement(node, ns);
			if (node is XmlDocument) return new DOMDocument((XmlDocument)node, ns);
			return new DOMNode(node, ns);
		}

		internal static XmlNode Unwrap(object node) { return node == null ? null : ((DOMNode)node).Node; }

		public string text { get { return Node.InnerText; } set { Node.InnerText = value; } }
		public string xml { get { return Node.OuterXml; } }
		public string nodeName { get { return Node.Name; } }
		public IXMLDOMNode parentNode { get { return Wrap(Node.ParentNode, Ns); } }
		public IXMLDOMNode firstChild { get { return Wrap(Node.FirstChild, Ns); } }
		public IXMLDOMNode nextSibling { get { return Wrap(Node.NextSibling, Ns); } }
		public IXMLDOMNode previousSibling { get { return Wrap(Node.PreviousSibling, Ns); } }
		public IXMLDOMNode selectSingleNode(string queryString) { return Wrap(Node.SelectSingleNode(queryString, Ns), Ns); }
		public DOMNodeList selectNodes(string queryString) { return new DOMNodeList(Node.SelectNodes(queryString, Ns), Ns); }
		public IXMLDOMNode cloneNode(bool deep) { return Wrap(Node.CloneNode(deep), Ns); }
		public IXMLDOMNode insertBefore(IXMLDOMNode newChild, object refChild) { return Wrap(Node.InsertBefore(Unwrap(newChild), Unwrap(refChild)), Ns); }
		public IXMLDOMNode removeChild(IXMLDOMNode childNode) { return Wrap(Node.RemoveChild(Unwrap(childNode)), Ns); }
		public IXMLDOMNode appendChild(IXMLDOMNode newChild) { return Wrap(Node.AppendChild(Unwrap(newChild)), Ns); }
	}

	public class DOMElement : DOMNode, IXMLDOMElement
	{
		internal DOMElement(XmlNode node, XmlNamespaceManager ns) : base(node, ns) { }

		public object getAttribute(string name)
		{
			XmlAttribute a = ((XmlElement)Node).GetAttributeNode(name);
			return a == null ? (object)DBNull.Value : a.Value;
		}

		public void setAttribute(string name, object value) { ((XmlElement)Node).SetAttribute(name, Convert.ToString(value)); }
	}

	public class DOMDocument : DOMNode, IXMLDOMDocument
	{
		internal DOMDocument(XmlDocument doc, XmlNamespaceManager ns) : base(doc, ns) { }

		/// <summary>
		/// Type is only converted to an integer here, so a string node type such as "element"
		/// throws, although MSXML accepts it.
		/// </summary>
		public IXMLDOMNode createNode(object type, string name, string namespaceURI)
		{
			return Wrap(((XmlDocument)Node).CreateNode((XmlNodeType)Convert.ToInt32(type), name, namespaceURI), Ns);
		}
	}
}
