/*
 * Saves the form as an XML options file in a folder worked out at load time. OnLoad sets _path and
 * shows warning alerts, and OnSubmitRequest later writes the whole document into that folder, so
 * submitting relies on OnLoad having run first.
 */
using System;
using Microsoft.Office.Interop.InfoPath.SemiTrust;

namespace Настройка_выпадающих_списков
{
	[InfoPathNamespaceAttribute("xmlns:my=\"http://schemas.microsoft.com/office/infopath/2003/myXSD/2009-04-08T14:13:52\"")]

	public class FormCode
	{
		#region InfoPath generated code. Do not modify or remove
		
		private XDocument thisXDocument;
		
		private Microsoft.Office.Interop.InfoPath.SemiTrust.Application thisApplication;
		
		public void _Startup(Microsoft.Office.Interop.InfoPath.SemiTrust.Application app, XDocument doc) 
		{
			thisXDocument = doc;
			thisApplication = app;
		}
		
		public void _Shutdown() 
		{
		}
		
		#endregion
		
		/// <summary>
		/// Folder prefix ending in a backslash; it stays null until OnLoad sets it.
		/// </summary>
		string _path;

		/// <summary>
		/// Обработчик события Сохранения формы
		/// </summary>
		[InfoPathEventHandler(EventType=InfoPathEventType.OnSubmitRequest)]
		public void FormEvents_OnSubmitRequest(DocReturnEvent e)
		{
			thisXDocument.SaveAs(_path + "DropDownListBoxOptions.xml");
			e.ReturnStatus = true; // Saving is only allowed when this property is set to true
		}

		/// <summary>
		/// Обработчик события Загрузки формы
		/// </summary>
		[InfoPathEventHandler(EventType=InfoPathEventType.OnLoad)]
		public void FormEvents_OnLoad(DocReturnEvent e)
		{
			_path = System.IO.Directory.GetCurrentDirectory();

			_path += "\\";
			// In a debug run, C:\A\B\bin\Debug\ first loses 11 characters to become C:\A\B, then
			// loses everything after its last backslash, giving C:\A\.
			if (_path.EndsWith("bin\\Debug\\"))
			{
				_path = _path.Substring(0, _path.Length - 11);
				_path = _path.Substring(0, _path.LastIndexOf("\\") + 1);
			}
			IXMLDOMDocument d = thisXDocument.DOM;
			IXMLDOMNode node = d.selectSingleNode("//displayname");

			// Warns when the loaded document's displayname text matches this value, but loading
			// still continues.
			if (node.text == "&Амбулаторный прием") thisXDocument.UI.Alert("Вы открыли бланк настройки выпадающих списков. Пожалуйста закройте его и воспользуйтесь ссылкой на форме Настройки");

			thisXDocument.UI.Alert("Изменение существующих значений может повлиять на уже сохраненные Вами формы приема. Рекомендуется только добавлять новые значения.");
		}


	}
}
