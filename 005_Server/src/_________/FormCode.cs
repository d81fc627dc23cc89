/*
 * Code-behind for an InfoPath settings form. On load it points the form's ADO query adapter at a
 * database.mdb file in a base folder and runs the query. Its buttons check the connection fields
 * or open a drop-down options file. _Startup keeps the application and document objects that the
 * handlers use later. The base folder is stored in _path by the load handler and reused by both
 * click handlers, so loading must happen before either button is pressed.
 */
using Microsoft.Office.Interop.InfoPath.SemiTrust;
using System;
using System.Xml.XPath;
using System.Diagnostics;
using System.IO;
using System.ServiceModel;
using EVROVEL.Policlinica.Common.WcfInterfaces;
using EVROVEL.Policlinica.Common;

namespace Настройки
{
    [InfoPathNamespace("xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:q=\"http://schemas.microsoft.com/office/infopath/2003/ado/queryFields\" xmlns:d=\"http://schemas.microsoft.com/office/infopath/2003/ado/dataFields\" xmlns:dfs=\"http://schemas.microsoft.com/office/infopath/2003/dataFormSolution\" xmlns:xdado=\"http://schemas.microsoft.com/office/infopath/2003/adomapping\" xmlns:my=\"http://schemas.microsoft.com/office/infopath/2003/myXSD/2009-04-01T03:42:50\" xmlns:xd=\"http://schemas.microsoft.com/office/infopath/2003\"")]
    public class FormCode
    {
        private XDocument thisXDocument;
        private Application thisApplication;
        /// <summary>
        /// Base folder ending in a backslash, set once in the load handler.
        /// </summary>
        private string _path;

        public void _Startup(Application app, XDocument doc)
        {
            thisXDocument = doc;
            thisApplication = app;
        }

        public void _Shutdown()
        {
        }

        [InfoPathEventHandler(EventType = InfoPathEventType.OnLoad)]
        public void FormEvents_OnLoad(DocReturnEvent e)
        {
            _path = Directory.GetCurrentDirectory();
            _path += "\\";
            // The trailing backslash is added first so that the suffix test and the later database
            // and XML file names line up.
            if (_path.EndsWith(@"bin\Debug\"))
            {
                // Cutting 11 characters removes the 10-character bin\Debug\ suffix plus the
                // backslash before it, and the next line then drops the project folder. For
                // example, C:\app\Settings\bin\Debug\ becomes C:\app\Settings and then C:\app\.
                _path = _path.Substring(0, _path.Length - 11);
                _path = _path.Substring(0, _path.LastIndexOf(@"\") + 1);
            }

            var queryAdapter = (ADOAdapter)thisXDocument.QueryAdapter;
            queryAdapter.Connection = "Provider=Microsoft.Jet.OLEDB.4.0; \r\n                Data Source=\"" + _path + "database.mdb\";\r\n                User Id=admin; Password=;";
            
            // The query runs only after the connection string above is set, so it reads from the
            // database file in _path.
            thisXDocument.Query();
        }

        [InfoPathEventHandler(MatchPath = "TestConnection", EventType = InfoPathEventType.OnClick)]
        public void TestConnection_OnClick(DocActionEvent e)
        {
            var dom = thisXDocument.DOM;
            // The three values are read as attributes of the node the button belongs to.
            var login = e.Source.selectSingleNode("@Login").text;
            var password = e.Source.selectSingleNode("@Password").text;
            var serverUri = e.Source.selectSingleNode("@ServerUri").text;

            if (String.IsNullOrEmpty(login))
            {
                thisXDocument.UI.Alert(@"Логин не может быть пустым");
                return;
            }

            if (String.IsNullOrEmpty(password))
            {
                thisXDocument.UI.Alert(@"Пароль не может быть пустым");
                return;
            }

            // The null-or-empty test comes first, so StartsWith and EndsWith are never called on a
            // null address.
            if (String.IsNullOrEmpty(serverUri) || !serverUri.StartsWith(@"net.tcp://") || !serverUri.EndsWith(":9000/BAL"))
            {
                thisXDocument.UI.Alert("Ошибка в адресе сервера. Адрес сервера должен быть указан как \n net.tcp://domain:9000/BAL \n net.tcp://0.0.0.0:9000/BAL");
                return;
            }
            // _path is passed along with the credentials, so this depends on the load handler
            // having run.
            IBussinessAccessLayer connection = Server.Connection.Obtain(login, password, _path, serverUri);
            try
            {
                connection.Ping();
            }
            catch (Exception ee)
            {
                thisXDocument.UI.Alert(@"Ошибка при попытке связи с сервером " + ee.Message);
                // The connection is closed, or aborted when faulted, on both the failure and success
                // paths.
                Server.Connection.Close(connection);
                return;
            }
            // The success alert is reached only when Ping returns without throwing.
            thisXDocument.UI.Alert(@"Соединение прошло успешно");
            Server.Connection.Close(connection);
        }

        [InfoPathEventHandler(MatchPath = "OpenDropDownSettings", EventType = InfoPathEventType.OnClick)]
        public void OpenDropDownSettings_OnClick(DocActionEvent e)
        {
            // The options file is looked up in the same base folder as the database.
            thisApplication.XDocuments.Open(_path + "DropDownListBoxOptions.xml", 1);
        }
    }
}
