/*
 * InfoPath form code that, on load, points the form's ADO query adapter at a Jet database file,
 * database.mdb, found from the current working directory. _Startup must run first, because OnLoad
 * uses the document it stores.
 */
using System;
using System.IO;
using Microsoft.Office.Interop.InfoPath.SemiTrust;

namespace Пациенты
{
	[InfoPathNamespace("xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:q=\"http://schemas.microsoft.com/office/infopath/2003/ado/queryFields\" xmlns:d=\"http://schemas.microsoft.com/office/infopath/2003/ado/dataFields\" xmlns:dfs=\"http://schemas.microsoft.com/office/infopath/2003/dataFormSolution\" xmlns:xdado=\"http://schemas.microsoft.com/office/infopath/2003/adomapping\" xmlns:my=\"http://schemas.microsoft.com/office/infopath/2003/myXSD/2009-03-04T09:50:40\" xmlns:xd=\"http://schemas.microsoft.com/office/infopath/2003\"")]
	public class FormCode
	{

		private XDocument thisXDocument;
		private Application thisApplication;

        /// <summary>
        /// Directory holding database.mdb, always ending in a backslash; set in OnLoad.
        /// </summary>
        private string _path;

        public void _Startup(Microsoft.Office.Interop.InfoPath.SemiTrust.Application app, XDocument doc)
		{
			thisXDocument = doc;
			thisApplication = app;
			
		}

		public void _Shutdown()
		{

		}

		#region Events

		
		// Намеченные события
		
		[InfoPathEventHandler(EventType = InfoPathEventType.OnLoad)]
		public void FormEvents_OnLoad(DocReturnEvent e)
		{
			this._path = System.IO.Directory.GetCurrentDirectory();
            this._path += "\\";

            if (_path.EndsWith("bin\\Debug\\"))
            {
                // Trace: "C:\a\proj\bin\Debug\" loses its last 11 characters to give "C:\a\proj",
                // and the next line cuts after the last backslash to give "C:\a\".
                _path = _path.Substring(0, _path.Length - 11);
                _path = _path.Substring(0, _path.LastIndexOf("\\") + 1);
            }

            ((ADOAdapter)(((_XDocument2)(this.thisXDocument)).QueryAdapter)).Connection = "Provider=Microsoft.Jet.OLEDB.4.0; \r\n                Data Source=\"" + _path + "database.mdb\";\r\n                User Id=admin; Password=;";
		}
		
		#endregion
	}

}
