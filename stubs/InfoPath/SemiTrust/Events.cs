// Stands in for InfoPath's SemiTrust form-code attributes and event objects: InfoPathNamespace,
// InfoPathEventHandler with InfoPathEventType, and DocActionEvent, DocReturnEvent, DocEvent and
// DataDOMEvent with the members the forms call.
using System;

namespace Microsoft.Office.Interop.InfoPath.SemiTrust
{
	/// <summary>The xmlns declarations whose prefixes the form's XPaths use.</summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class InfoPathNamespaceAttribute : Attribute
	{
		public InfoPathNamespaceAttribute(string namespaces) { Namespaces = namespaces; }
		public string Namespaces { get; private set; }
	}

	public enum InfoPathEventType { OnLoad, OnClick, OnAfterChange, OnSwitchView, OnSubmitRequest }

	[AttributeUsage(AttributeTargets.Method)]
	public class InfoPathEventHandlerAttribute : Attribute
	{
		public string MatchPath { get; set; }
		public InfoPathEventType EventType { get; set; }
	}

	public class DocEvent
	{
		public XDocument XDocument { get; internal set; }
	}

	public class DocReturnEvent : DocEvent
	{
		public bool ReturnStatus { get; set; }
	}

	public class DocActionEvent : DocEvent
	{
		/// <summary>The node the clicked button stands on.</summary>
		public IXMLDOMNode Source { get; internal set; }
	}

	public class DataDOMEvent : DocEvent
	{
		/// <summary>"Insert" or "Delete"; a changed value comes as a Delete of the old and an Insert of the new.</summary>
		public string Operation { get; internal set; }
		/// <summary>The node inserted or deleted (for a value, its text node).</summary>
		public IXMLDOMNode Site { get; internal set; }
		public IXMLDOMNode Parent { get; internal set; }
		public object NewValue { get; internal set; }
	}
}
