/*
 * Runs a patient-visit form. On load it binds the form's data connections to Jet databases under
 * _path, reads doctor and server settings, and expands the blank template's repeating rows.
 * Patients are found by SQL placed in data adapters or through the BAL service, then copied into
 * the form by ChoosePatient. Submitting writes the form XML to the data folder, inserts or updates
 * its Visits row, sets NextFile in the linked previous form, and sends the visit to the server.
 * Switching to the "Стат талон" view walks the PreviousFile chain oldest first and rebuilds the
 * statistical coupon from every visit.
 */
namespace Форма_приема
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data.OleDb;
    using System.Diagnostics;
    using System.IO;
    using System.ServiceModel;
    using System.Xml;
    using Microsoft.Office.Interop.InfoPath.SemiTrust;
    using EVROVEL.Policlinica.Common;
    using EVROVEL.Policlinica.Common.Visit;
    using EVROVEL.Policlinica.Common.Patients;
    using EVROVEL.Policlinica.Common.Population;
    using EVROVEL.Policlinica.Common.WcfInterfaces;

    /// <summary>
    /// The attribute declares the "my" prefix used by every IXMLDOM XPath against the live form
    /// DOM. _my holds the same URI for XmlDocument loads and for createNode, so the two must change
    /// together.
    /// </summary>
    [InfoPathNamespace("xmlns:my=\"http://schemas.microsoft.com/office/infopath/2003/myXSD/2009-03-04T11:34:23\"")]
    public class FormCode
    {
        /// <summary>
        /// Set once in _Startup. Every handler reaches the live form DOM, its views and its alerts
        /// through thisXDocument.
        /// </summary>
        private XDocument thisXDocument;
        private Application thisApplication;

        /// <summary>
        /// Same namespace URI as the class attribute. Saved forms read as XmlDocument need it in an
        /// XmlNamespaceManager under the "my" prefix, and elements created for the live form are
        /// placed in it.
        /// </summary>
        private string _my = "http://schemas.microsoft.com/office/infopath/2003/myXSD/2009-03-04T11:34:23";
        
        /// <summary>
        /// These data objects are bound in FormEvents_OnLoad. Handlers replace an ADOAdapter's
        /// Command text and call Query, which replaces the rows in that object's DOM. A lookup and
        /// a search on the same object therefore overwrite each other's results.
        /// </summary>
        private DataObject _visitsData;
        private DataObject _preparationsData;
        private DataObject _visitorsData;
        private DataObject _icdData;
        /// <summary>
        /// DOM of the settings query, filled in FormEvents_OnLoad. It is read by attribute XPath
        /// for credentials, signature, institution and doctor codes, and is null before load.
        /// </summary>
        private IXMLDOMDocument _settingsDOM = null;

        /// <summary>
        /// Application folder ending in a backslash, set in FormEvents_OnLoad. It prefixes
        /// database.mdb, icd.mdb, preparation.mdb, DropDownListBoxOptions.xml and the data\ folder
        /// that holds visit files.
        /// </summary>
        private string _path = null;
        /// <summary>
        /// Server credentials and URI are read from settings on load. QueryServer_OnClick and
        /// SaveVisitToServer check them before opening BAL.
        /// </summary>
        private string _login = null;
        private string _password = null;
        private string _serverUri = null;

        /// <summary>
        /// Null until QueryServer_OnClick or SaveVisitToServer obtains a connection with valid
        /// settings; after that the same instance is reused for the session and handed to
        /// Server.Connection.Close on shutdown. ChooseServer_OnClick uses it without a null check
        /// and relies on an earlier server search having opened it.
        /// </summary>
        private IBussinessAccessLayer BAL = null;

        /// <summary>
        /// Each table maps the small integer codes found in form fields and returned by the Get*
        /// mapping methods to server dictionary GUIDs for the talon. Key 0 maps to Guid.Empty, and
        /// indexing with a key that is not present throws KeyNotFoundException.
        /// </summary>
        private Dictionary<int, Guid> _appealPurposes = new Dictionary<int, Guid>();
        private Dictionary<int, Guid> _appealTypes = new Dictionary<int, Guid>();
        private Dictionary<int, Guid> _visitPlaces = new Dictionary<int, Guid>();
        private Dictionary<int, Guid> _visitPurposes = new Dictionary<int, Guid>();

        /// <summary>
        /// Stores the host objects and fills the four lookup tables. Dictionary.Add throws on a
        /// duplicate key, so each table can be filled only once per instance.
        /// </summary>
        public void _Startup(Application app, XDocument doc)
        {
            thisXDocument = doc;
            thisApplication = app;

            // инициализация справочников

            _appealPurposes.Add(0, Guid.Empty);
            _appealPurposes.Add(1, new Guid("380A5153-61E2-43CB-AEDF-338CF8C4EEAD"));
            _appealPurposes.Add(2, new Guid("F894AA2A-02D8-469F-96E4-23412D458B00"));
            _appealPurposes.Add(3, new Guid("60B34244-FB08-4956-8FEB-A78CC9A8D5C2"));
            _appealPurposes.Add(4, new Guid("3D95C825-8EE2-4121-91DC-FA5EAB7F81A9"));
            // There is no key 5 in this table; GetAppealPurpose yields only 0, 1, 3 or 4.
            _appealPurposes.Add(6, new Guid("37F1AC19-D3F0-4AE3-815E-1E1F8DB0D4F0"));

            _appealTypes.Add(0, Guid.Empty);
            _appealTypes.Add(1, new Guid("B8CB4088-2E87-4258-A246-376EC67567B6"));
            _appealTypes.Add(2, new Guid("CDE38112-DFE1-4472-BFA7-013A043B0E42"));

            _visitPlaces.Add(0, Guid.Empty);
            _visitPlaces.Add(1, new Guid("18C5A821-3DA2-DB11-90E2-0007E9328094"));
            _visitPlaces.Add(2, new Guid("37D0F427-212F-4F02-8373-49971736151D"));
            _visitPlaces.Add(3, new Guid("033B519C-5106-4769-A5B6-3400311BE831"));

            _visitPurposes.Add(0, Guid.Empty);
            _visitPurposes.Add(1, new Guid("67593F09-5D11-47A6-A756-06D9267F4B0C"));
            _visitPurposes.Add(2, new Guid("8BED64CF-F717-45C8-BFE7-5DAD857F637D"));
            _visitPurposes.Add(3, new Guid("6FA44B1E-C4B0-492F-9E40-8045A429DF65"));
            _visitPurposes.Add(4, new Guid("4D7BB6CF-D0D0-4655-B999-C0A83E95CE80"));
            _visitPurposes.Add(5, new Guid("ED8EC7F0-ED19-49C8-B17C-C0F5FBDB03B6"));
            _visitPurposes.Add(6, new Guid("0AB4573C-07CB-4944-8FC1-42C109974AEE"));
        }

        /// <summary>
        /// Passes BAL as it stands, which is still null if no server call was made during the
        /// session.
        /// </summary>
        public void _Shutdown()
        {
            // глобальная сессия
            Server.Connection.Close(BAL);
        }

        #region Пациент
        /// <summary>
        /// Нажатие на кнопку Найти в окне выбора пациента в таблице пользователей.
        /// </summary>
        [InfoPathEventHandler(MatchPath = "Query", EventType = InfoPathEventType.OnClick)]
        public void Query_OnClick(DocActionEvent e)
        {
            // функция обрабатывает входные для поиска данные, и составляет SQL запрос

            IXMLDOMDocument dom = thisXDocument.DOM;
            // Builds the visitor search from the non-empty Patient fields, all matched exactly.
            // hasWhere makes the first condition start with where and later ones with and. For
            // example, Policy "123" and Number 7 give: select top 50 * from Visitors where
            // Visitors.Policy='123' and Visitors.Number=7. With every field empty, the query
            // returns the first 50 visitors.
            string query = "select top 50 * from Visitors";
            bool hasWhere = false;

            // Если задан полис...
            string policy = dom.selectSingleNode("my:Root/my:Patient/my:Policy").text;
            if (!String.IsNullOrEmpty(policy))
            {
                if (hasWhere)
                    query = String.Format("{0} and Visitors.Policy='{1}'", query, EscapeSql(policy));
                else
                {
                    query = String.Format("{0} where Visitors.Policy='{1}'", query, EscapeSql(policy));
                    hasWhere = true;
                }
            }

            // Если задана фамилия...
            string surname = dom.selectSingleNode("my:Root/my:Patient/my:Surname").text;
            if (!String.IsNullOrEmpty(surname))
            {
                if (hasWhere)
                    query = String.Format("{0} and Visitors.Surname='{1}'", query, EscapeSql(surname));
                else
                {
                    query = String.Format("{0} where Visitors.Surname='{1}'", query, EscapeSql(surname));
                    hasWhere = true;
                }
            }

            // Если задано имя...
            string name = dom.selectSingleNode("my:Root/my:Patient/my:Name").text;
            if (!String.IsNullOrEmpty(name))
            {
                if (hasWhere)
                    query = String.Format("{0} and Visitors.Name='{1}'", query, EscapeSql(name));
                else
                {
                    query = String.Format("{0} where Visitors.Name='{1}'", query, EscapeSql(name));
                    hasWhere = true;
                }
            }

            int number;
            // The card-number condition is added only when the first my:Number in the document
            // parses as an integer above zero. Empty, zero or non-numeric text adds nothing.
            if ((Int32.TryParse(dom.selectSingleNode("//my:Number").text, out number)) && (number > 0))
            {
                if (hasWhere)
                    query = String.Format("{0} and Visitors.Number={1}", query, number);
                else
                {
                    query = String.Format("{0} where Visitors.Number={1}", query, number);
                    hasWhere = true;
                }
            }

            // запрос
            (_visitorsData.QueryAdapter as ADOAdapter).Command = query;
            // Running the visitors adapter with the new Command replaces the rows of
            // _visitorsData, which the patient selection view lists. Choose_OnClick later reads
            // the VisitorId of a clicked row.
            _visitorsData.Query();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal, e.g. a'b
        /// becomes a''b. Null passes through as null, which String.Format renders as an empty
        /// literal. LIKE wildcards % and _ are left as they are.
        /// </summary>
        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// An element marked xsi:nil="true" must stay empty under XML Schema, so the flag is set to
        /// "false" before text is written. getAttribute returns DBNull.Value when the attribute is
        /// absent, and such elements just receive the text.
        /// </summary>
        private void SetValue(IXMLDOMNode targetNode, string value)
        {
            if ((targetNode as IXMLDOMElement).getAttribute("xsi:nil") != DBNull.Value)
                (targetNode as IXMLDOMElement).setAttribute("xsi:nil", "false");

            targetNode.text = value;
        }

        /// <summary>
        /// Blanks a field by emptying it and marking xsi:nil="true", the form an empty typed value
        /// such as a date or number takes. It acts only when the element already carries an xsi:nil
        /// attribute; otherwise the element is left untouched.
        /// </summary>
        private void SetNullValue(IXMLDOMNode targetNode)
        {
            if ((targetNode as IXMLDOMElement).getAttribute("xsi:nil") != DBNull.Value)
            {
                targetNode.text = String.Empty;
                (targetNode as IXMLDOMElement).setAttribute("xsi:nil", "true");
            }
        }

        /// <summary>
        /// Нажатие на кнопку Выбрать в окне выбора пациента в таблице пользователей.
        /// </summary>
        [InfoPathEventHandler(MatchPath = "Choose", EventType = InfoPathEventType.OnClick)]
        public void Choose_OnClick(Microsoft.Office.Interop.InfoPath.SemiTrust.DocActionEvent e)
        {
            // открытие данных о предыдущих посещениях
            IXMLDOMNode idNode = e.Source.selectSingleNode("@VisitorId");
            // The clicked selection row carries VisitorId as an attribute. A missing or empty one
            // is ignored, and int.Parse throws on non-numeric text.
            if ((idNode != null) && (!String.IsNullOrEmpty(idNode.text)))
            {
                ChoosePatient(int.Parse(idNode.text));
            }
        }
        #endregion

        #region Сохранение
        /// <summary>
        /// Событие при сохранении формы.
        /// </summary>
        [InfoPathEventHandler(EventType = InfoPathEventType.OnSubmitRequest)]
        public void FormEvents_OnSubmitRequest(DocReturnEvent e)
        {
            // The order matters. The file name is fixed first so the saved XML contains its own
            // name, and the file is written before the database row. The previous form is relinked
            // only after the database step, so an exception there stops the handler with the file
            // already on disk.
            IXMLDOMDocument dom = thisXDocument.DOM;

            // название файла и всего посещения
            IXMLDOMNode fileNode = dom.selectSingleNode("my:Root/my:File");
            bool newlySaved = false;
            // An empty File marks a form never saved. It gets a new GUID name ending in .xml and
            // an insert. A form that already has a name keeps it, and its Visits row is updated by
            // matching the Form column.
            if (String.IsNullOrEmpty(fileNode.text))
            {
                fileNode.text = String.Format("{0}.xml", Guid.NewGuid().ToString());
                newlySaved = true;
            }
            string file = fileNode.text;

            // сохранение посещения
            thisXDocument.SaveAs(_path + "data\\" + file);

            // The Jet connection serves only the insert or update. The finally block disposes it
            // whatever happens in between.
            OleDbConnection conn = new OleDbConnection(
                "Provider=Microsoft.Jet.OLEDB.4.0; " +
                "Data Source=\"" + _path + "database.mdb\";" +
                "User Id=admin; Password=;");

            try
            {
                conn.Open();

                // The visit date keeps only its date part. The patient Id must hold an integer, so
                // submitting before a patient is chosen makes Int32.Parse throw. The //my: paths
                // for the diagnosis take the first ICD row only.
                DateTime visitDate = DateTime.Parse(dom.selectSingleNode("my:Root/my:Date").text).Date;
                int visitorId = Int32.Parse(dom.selectSingleNode("my:Root/my:Patient/my:Id").text);
                string icdCode = dom.selectSingleNode("//my:ICDDiagnosis").text;
                string icdReadable = dom.selectSingleNode("//my:ICDDiagnosisReadable").text;
                string illnessNature = dom.selectSingleNode("//my:DiagnosisIllnessNature").text;
                // An empty illness nature is written as NULL. The other text values are written as
                // given, empty strings included.
                object illnessNatureValue = String.IsNullOrEmpty(illnessNature) ? (object)DBNull.Value : illnessNature;
                string caseValue = dom.selectSingleNode("//my:Case").text;

                // OleDb binds ? placeholders by position, not by parameter name, so each Add must
                // follow the column order of the SQL text.
                if (newlySaved)
                {
                    // Запись в базу данных.
                    string sCommand = "insert into [Visits] ([Date],[VisitorId],[Form],[ICD],[Diagnosis],[IllnessNature],[Case]) " +
                                        "values(?,?,?,?,?,?,?)";

                    OleDbCommand insertCommand = new OleDbCommand(sCommand, conn);
                    // The date parameter is typed explicitly as OleDbType.Date rather than
                    // inferred by AddWithValue.
                    insertCommand.Parameters.Add("@Date", OleDbType.Date).Value = visitDate;
                    insertCommand.Parameters.AddWithValue("@VisitorId", visitorId);
                    insertCommand.Parameters.AddWithValue("@Form", file);
                    insertCommand.Parameters.AddWithValue("@ICD", icdCode);
                    insertCommand.Parameters.AddWithValue("@Diagnosis", icdReadable);
                    insertCommand.Parameters.AddWithValue("@IllnessNature", illnessNatureValue);
                    insertCommand.Parameters.AddWithValue("@Case", caseValue);
                    insertCommand.ExecuteNonQuery();
                }
                else
                {
                    // Изменение в базу данных.
                    string sCommand = "update [Visits] set [Date]=?,[VisitorId]=?,[ICD]=?,[Diagnosis]=?,[IllnessNature]=?,[Case]=? where [Form]=?";

                    // выполняем запрос
                    OleDbCommand updateCommand = new OleDbCommand(sCommand, conn);
                    updateCommand.Parameters.Add("@Date", OleDbType.Date).Value = visitDate;
                    updateCommand.Parameters.AddWithValue("@VisitorId", visitorId);
                    updateCommand.Parameters.AddWithValue("@ICD", icdCode);
                    updateCommand.Parameters.AddWithValue("@Diagnosis", icdReadable);
                    updateCommand.Parameters.AddWithValue("@IllnessNature", illnessNatureValue);
                    updateCommand.Parameters.AddWithValue("@Case", caseValue);
                    // Form is added last because it fills the where [Form]=? placeholder at the
                    // end of the update.
                    updateCommand.Parameters.AddWithValue("@Form", file);
                    updateCommand.ExecuteNonQuery();
                }
            }
            finally
            {
                if (conn != null)
                    conn.Dispose();
            }
            // прописать в предыдущий
            string prevFile = dom.selectSingleNode("//my:PreviousFile").text;
            // When this visit is linked to an earlier one, that earlier file is opened read-write
            // and its NextFile is set to this form's File, so the chain can be followed in both
            // directions.
            if (!String.IsNullOrEmpty(prevFile))
            {
                using (FileStream stream = new FileStream(_path + "data\\" + prevFile, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite))
                {
                    XmlDocument prevForm = new XmlDocument();
                    // With XmlResolver set to null, no DTD or external resource is fetched while
                    // the file loads.
                    prevForm.XmlResolver = null;
                    prevForm.Load(stream);

                    // namespace manager
                    XmlNamespaceManager nmg = new XmlNamespaceManager(prevForm.NameTable);
                    nmg.AddNamespace("my", _my);
                    
                    // изменить
                    prevForm.SelectSingleNode("//my:NextFile", nmg).InnerText = dom.selectSingleNode("//my:File").text;
                    // Rewinding and truncating before Save makes the new XML fully replace the old
                    // bytes. Without SetLength(0), a shorter document would leave the old tail in
                    // the file.
                    stream.Seek(0, SeekOrigin.Begin);
                    stream.SetLength(0);
                    prevForm.Save(stream);
                }
            }

            // The submit is reported as successful before the server step. SaveVisitToServer shows
            // server-side refusals only as an alert, but an exception thrown there still leaves
            // this handler.
            e.ReturnStatus = true;

            // сохранить на сервере
            SaveVisitToServer();
        }
        #endregion

        #region Открытие
        /// <summary>
        /// Загрузка формы. Открытие таблиц базы данных для последующего выбора.
        /// </summary>
        [InfoPathEventHandler(EventType = InfoPathEventType.OnLoad)]
        public void FormEvents_OnLoad(DocReturnEvent e)
        {
            // путь к текущей директории
            _path = Directory.GetCurrentDirectory();
            // A trailing backslash is appended so file names can be concatenated. Under a build
            // output folder, the last 11 characters ("\bin\Debug\") and then the last folder name
            // are cut: X:\a\b\bin\Debug\ becomes X:\a\b, then X:\a\.
            _path += "\\";
            if (_path.EndsWith("bin\\Debug\\"))
            {
                _path = _path.Substring(0, _path.Length - 11);
                _path = _path.Substring(0, _path.LastIndexOf("\\") + 1);
            }

            // настройка запросов на извлечение данных
            IEnumerator ienum = thisXDocument.DataObjects.GetEnumerator();

            ienum.MoveNext();
            DataObject dataObject = (DataObject)ienum.Current;
            (dataObject.QueryAdapter as ADOAdapter).Connection =
                "Provider=Microsoft.Jet.OLEDB.4.0; " +
                "Data Source=\"" + _path + "database.mdb\";" +
                "User Id=admin; Password=;";
            _visitorsData = dataObject;

            ienum.MoveNext();
            dataObject = (DataObject)ienum.Current;
            (dataObject.QueryAdapter as XMLFileAdapter).FileURL = _path + "DropDownListBoxOptions.xml";
            dataObject.Query();

            ienum.MoveNext();
            dataObject = (DataObject)ienum.Current;
            (dataObject.QueryAdapter as ADOAdapter).Connection =
                "Provider=Microsoft.Jet.OLEDB.4.0; " +
                "Data Source=\"" + _path + "icd.mdb\";" +
                "User Id=admin; Password=;";
            _icdData = dataObject;
            
            ienum.MoveNext();
            dataObject = (DataObject)ienum.Current;
            (dataObject.QueryAdapter as ADOAdapter).Connection =
                "Provider=Microsoft.Jet.OLEDB.4.0; " +
                "Data Source=\"" + _path + "database.mdb\";" +
                "User Id=admin; Password=;";
            // The settings query must run here, because the credential and signature reads below
            // take their values from its DOM.
            dataObject.Query();
            _settingsDOM = dataObject.DOM;

            ienum.MoveNext();
            dataObject = (DataObject)ienum.Current;
            (dataObject.QueryAdapter as ADOAdapter).Connection =
                "Provider=Microsoft.Jet.OLEDB.4.0; " +
                "Data Source=\"" + _path + "database.mdb\";" +
                "User Id=admin; Password=;";
            _visitsData = dataObject;

            ienum.MoveNext();
            dataObject = (DataObject)ienum.Current;
            (dataObject.QueryAdapter as ADOAdapter).Connection =
                "Provider=Microsoft.Jet.OLEDB.4.0; " +
                "Data Source=\"" + _path + "preparation.mdb\";" +
                "User Id=admin; Password=;";
            _preparationsData = dataObject;

            // подготовить данные для подключения к серверу
            _login = _settingsDOM.selectSingleNode("//@Login").text;
            _password = _settingsDOM.selectSingleNode("//@Password").text;
            _serverUri = _settingsDOM.selectSingleNode("//@ServerUri").text;

            // данные формы
            IXMLDOMDocument dom = thisXDocument.DOM;
            string signature = _settingsDOM.selectSingleNode("//@Signature").text;

            // An empty signature only produces a reminder. Loading continues and writes the empty
            // value into the form.
            if (string.IsNullOrEmpty(signature))
            {
                thisXDocument.UI.Alert("Перед началом работы с формой приема рекомендуется заполнить персональные данные. Пожалуйста воспользуйтесь ссылкой Настройки.");
            }

            SetValue(dom.selectSingleNode("//my:Signature"), signature);
            // The combined field reads "Title, Department", built from LPUTitle and LPUDepartment.
            SetValue(dom.selectSingleNode("//my:LPUFullSignature"),
                String.Format("{0}, {1}",
                    _settingsDOM.selectSingleNode("//@LPUTitle").text,
                    _settingsDOM.selectSingleNode("//@LPUDepartment").text));
            SetValue(dom.selectSingleNode("//my:LPU"), _settingsDOM.selectSingleNode("//@LPUCode").text);

            // обработать статичные данные
            IXMLDOMNodeList nl = dom.selectNodes("//my:DoctorVisits");
            // A single DoctorVisits element means the blank template. Forms saved after expansion
            // already hold five rows, so reopening them skips this block and keeps their data.
            if (nl.length == 1)
            {
                // округляем число возможных визитов до 5
                IXMLDOMNode node = nl.nextNode();
                IXMLDOMNode parent = node.selectSingleNode("..");
                for (int i = 0; i < 4; i++)
                {
                    IXMLDOMNode clone = node.cloneNode(true);
                    // Clones go in before the original, so the original ends up last. Four clones
                    // give each group five identical rows.
                    parent.insertBefore(clone, node);
                }
                node = dom.selectSingleNode("//my:PersonnelVisits");
                parent = node.selectSingleNode("..");
                for (int i = 0; i < 4; i++)
                {
                    IXMLDOMNode clone = node.cloneNode(true);
                    parent.insertBefore(clone, node);
                }
                node = dom.selectSingleNode("//my:Diagnoses");
                // The original Diagnoses row becomes "4 . ". Each loop step clones the current
                // first row, relabels the clone 3, 2, then 1, and inserts it in front, leaving
                // rows labelled 1 to 4 in order.
                SetValue(node.selectSingleNode("my:DiagnosisNumber"), "4 . ");
                parent = node.selectSingleNode("..");
                for (int i = 3; i > 0; i--)
                {
                    IXMLDOMNode clone = node.cloneNode(true);
                    SetValue(clone.selectSingleNode("my:DiagnosisNumber"), String.Format("{0} . ", i.ToString()));
                    parent.insertBefore(clone, node);
                    node = clone;
                }
                node = dom.selectSingleNode("//my:DoctorServices");
                parent = node.selectSingleNode("..");
                for (int i = 0; i < 4; i++)
                {
                    IXMLDOMNode clone = node.cloneNode(true);
                    parent.insertBefore(clone, node);
                }
                node = dom.selectSingleNode("//my:PersonnelServices");
                parent = node.selectSingleNode("..");
                for (int i = 0; i < 4; i++)
                {
                    IXMLDOMNode clone = node.cloneNode(true);
                    parent.insertBefore(clone, node);
                }

                node = dom.selectSingleNode("//my:Examination");
                // The template's placeholder rows of these groups are removed so they start empty.
                // ChoosePreparation_OnClick later builds Prescriptions rows from scratch.
                node.removeChild(node.selectSingleNode("my:LymphNode"));
                node.removeChild(node.selectSingleNode("my:Joints"));
                node.removeChild(node.selectSingleNode("my:Symptoms"));
                node.removeChild(node.selectSingleNode("my:Edemas"));

                node = dom.selectSingleNode("/my:Root");
                node.removeChild(node.selectSingleNode("my:TestAppointments"));
                node.removeChild(node.selectSingleNode("my:AdviceAppointments"));
                node.removeChild(node.selectSingleNode("my:Prescriptions"));
            }
        }

        /// <summary>
        /// Walks same-named siblings from node and returns the first whose matchChildNode text is
        /// empty. It returns null for a null start, or when the sibling after a filled row has
        /// another name, i.e. every row of the run is filled. Example: five DoctorVisits rows with
        /// dates in the first two return the third. Each row must contain matchChildNode, and a
        /// filled row must have a next sibling.
        /// </summary>
        private IXMLDOMNode FindFreeItem(IXMLDOMNode node, string matchChildNode)
        {
            while (node != null && !String.IsNullOrEmpty(node.selectSingleNode(matchChildNode).text))
            {
                if (node.nodeName != node.nextSibling.nodeName)
                    return null;

                node = node.nextSibling;
            }
            return node;
        }

        /// <summary>
        /// Reads one value from either the live form DOM (IXMLDOMDocument, where "my" is known
        /// through the form's namespace) or a saved form loaded as XmlDocument, which needs a
        /// namespace manager for "my". Any other type yields an empty string, and a missing node
        /// throws.
        /// </summary>
        private string SelectSingleNodeText<T>(T form, string node)
        {
            if (form is IXMLDOMDocument)
            {
                return (form as IXMLDOMDocument).selectSingleNode(node).text;
            }
            else if (form is XmlDocument)
            {
                var nmg = new XmlNamespaceManager((form as XmlDocument).NameTable);
                nmg.AddNamespace("my", _my);

                return (form as XmlDocument).SelectSingleNode(node, nmg).InnerText;
            }

            return String.Empty;
        }

        /// <summary>
        /// Same dispatch as SelectSingleNodeText, but a missing node gives null so callers can tell
        /// an absent element from an empty one.
        /// </summary>
        private string TrySelectSingleNodeText<T>(T form, string node)
        {
            if (form is IXMLDOMDocument)
            {
                IXMLDOMNode n = (form as IXMLDOMDocument).selectSingleNode(node);
                if (n == null)
                    return null;
                else
                    return n.text;
            }
            else if (form is XmlDocument)
            {
                var nmg = new XmlNamespaceManager((form as XmlDocument).NameTable);
                nmg.AddNamespace("my", _my);

                XmlNode n = (form as XmlDocument).SelectSingleNode(node, nmg);
                if (n == null)
                    return null;
                else
                    return n.InnerText;
            }

            return String.Empty;
        }

        /// <summary>
        /// Counts XPath matches in either document kind. Any other type counts as 0.
        /// </summary>
        private int CountNodes<T>(T form, string node)
        {
            if (form is IXMLDOMDocument)
            {
                return (form as IXMLDOMDocument).selectNodes(node).length;
            }
            else if (form is XmlDocument)
            {
                var nmg = new XmlNamespaceManager((form as XmlDocument).NameTable);
                nmg.AddNamespace("my", _my);

                return (form as XmlDocument).SelectNodes(node, nmg).Count;
            }
            return 0;
        }

        /// <summary>
        /// Merges one visit form into targetForm's statistical coupon fields.
        /// FormEvents_OnSwitchView calls it once per visit: saved forms oldest first and the
        /// current form last, with opening true only on the first call. Each call fills the next
        /// free doctor-visit row, adds diagnoses not yet listed, and updates the disability sheet.
        /// </summary>
        private void SetStatTalonData<T>(IXMLDOMDocument targetForm, T form, bool opening)
        {
            string type = SelectSingleNodeText<T>(form, "//my:Type");
            string type2 = SelectSingleNodeText<T>(form, "//my:Type2");
            // Only the first visit of the chain sets the opening date and the appeal purpose.
            if (opening)
            {
                SetValue(targetForm.selectSingleNode("//my:OpeningDate"),
                    SelectSingleNodeText<T>(form, "//my:Date"));
                SetValue(targetForm.selectSingleNode("//my:AppealPurpose"),
                    GetAppealPurpose(type, type2).ToString());
            }
            // The appeal type is rewritten while it is empty or "2", so a "1" from any visit
            // sticks. Example: Type values 1, 3, 2 across three visits give 2, then 1, and the 1
            // stays.
            string appealType = targetForm.selectSingleNode("//my:AppealType").text;
            if (String.IsNullOrEmpty(appealType) || (appealType == "2"))
            {
                SetValue(targetForm.selectSingleNode("//my:AppealType"),
                    GetAppealType(type, type2).ToString());
            }

            // When all five visit rows are filled, the method returns here, and this visit's
            // diagnoses and disability data are not merged.
            IXMLDOMNode visits = this.FindFreeItem(targetForm.selectSingleNode("//my:DoctorVisits"), "my:DVDate");
            if (visits == null)
            {
                return;
            }

            SetValue(visits.selectSingleNode("my:DVDate"), SelectSingleNodeText<T>(form, "//my:Date"));
            SetValue(visits.selectSingleNode("my:DVPlace"), GetVisitPlace(type, type2).ToString());
            SetValue(visits.selectSingleNode("my:DVPurpose"), GetVisitPurpose(type, type2).ToString());
            // Doctor and position codes come from settings, so each row written here carries the
            // current doctor's codes.
            SetValue(visits.selectSingleNode("my:DVDoctorCode"), _settingsDOM.selectSingleNode("//@DoctorsCode").text);
            SetValue(visits.selectSingleNode("my:DVPositionCode"), _settingsDOM.selectSingleNode("//@DoctorsPositionCode").text);
            
            HashSet<string> filter = new HashSet<string>();

            // Codes already in the target Diagnoses rows are collected, stopping at the first
            // empty row, so a code seen in an earlier visit is not listed twice.
            for (int i = 1; i <= 4; i++)
            {
                string nextIcd = targetForm.selectSingleNode(String.Format("//my:Diagnoses[position()={0}]/my:DiagnosisICD", i)).text;
                if (String.IsNullOrEmpty(nextIcd))
                    break;

                filter.Add(nextIcd);
            }

            visits = this.FindFreeItem(targetForm.selectSingleNode("//my:Diagnoses"), "my:DiagnosisICD");
            // Up to four source ICD rows are taken in order, and the loop ends early once no free
            // Diagnoses row is left. Example: the target holds A and the source holds A and B; A
            // is skipped and B goes into row 2.
            int length = CountNodes<T>(form, "//my:ICD");
            for(int i = 1; (i <= length) && (i <= 4) && (visits != null); i++)
            {
                // Берем код Icd.
                string icd = SelectSingleNodeText<T>(form, String.Format("//my:ICD[position()={0}]/my:ICDDiagnosis", i));

                // Пустой или уже записанный код не берем.
                if ((String.IsNullOrEmpty(icd)) || (filter.Contains(icd)))
                    continue;

                SetValue(visits.selectSingleNode("my:DiagnosisTitle"),
                    SelectSingleNodeText<T>(form, String.Format("//my:ICD[position()={0}]/my:ICDDiagnosisReadable", i)));
                SetValue(visits.selectSingleNode("my:DiagnosisICD"), icd);

                // The next free row, or null after the last diagnosis row: the plain nextSibling
                // went on to the row after the run (DoctorServices) and the next write threw.
                visits = this.FindFreeItem(visits, "my:DiagnosisICD");
            }

            // Disability data is merged only when the first DisabilityData has type "1" or "2" and
            // an action that parses as an integer. Any other case stops here.
            string type3 = TrySelectSingleNodeText<T>(form, "//my:DDType");
            string action = TrySelectSingleNodeText<T>(form, "//my:DDAction");

            if (type3 == null)
                return;

            if ((type3 != "1") && (type3 != "2"))
                return;

            if (action == null)
                return;

            int intAction;
            if (!int.TryParse(action, out intAction))
                return;


            // If the target has no number yet, this visit's series and number are taken. A filled
            // target is accepted only when both match exactly, with alerts when the sheet was
            // already closed or is being opened again. A different sheet leaves correctNumber
            // false, and nothing is written.
            bool correctNumber = false;

            // надо вводить номер
            if (String.IsNullOrEmpty(targetForm.selectSingleNode("//my:DisabilityFormNumber").text))
            {
                SetValue(targetForm.selectSingleNode("//my:DisabilityFormSeries"),
                    SelectSingleNodeText<T>(form, "//my:DDSeries"));
                SetValue(targetForm.selectSingleNode("//my:DisabilityFormNumber"),
                    SelectSingleNodeText<T>(form, "//my:DDNumber"));
                correctNumber = true;
            }
            else if ((targetForm.selectSingleNode("//my:DisabilityFormSeries").text ==
                    SelectSingleNodeText<T>(form, "//my:DDSeries"))
                && (targetForm.selectSingleNode("//my:DisabilityFormNumber").text ==
                    SelectSingleNodeText<T>(form, "//my:DDNumber")))
            {
                correctNumber = true;
                if (!String.IsNullOrEmpty(targetForm.selectSingleNode("//my:ClosingDate").text))
                {
                    this.thisXDocument.UI.Alert("Обнаружено, что данный лист нетрудоспособности был уже закрыт в одном из предыдущих посещений.");
                }
                if (intAction == 1)
                {
                    this.thisXDocument.UI.Alert("Обнаружено, что данный лист нетрудоспособности был уже открыт в одном из предыдущих посещений.");
                }
            }

            // Action 1 sets the opening date. Action 3 sets both closing dates, and the
            // ClosingDate set here raises the "already closed" alert for a later visit. Other
            // actions write nothing.
            if (correctNumber)
            {
                if (intAction == 1)
                {
                    SetValue(targetForm.selectSingleNode("//my:DisabilityOpeningDate"),
                        SelectSingleNodeText<T>(form, "//my:DDOpeningDate"));
                }
                else if (intAction == 3)
                {
                    SetValue(targetForm.selectSingleNode("//my:DisabilityClosingDate"),
                        SelectSingleNodeText<T>(form, "//my:DDClosingDate"));
                    SetValue(targetForm.selectSingleNode("//my:ClosingDate"),
                        SelectSingleNodeText<T>(form, "//my:DDClosingDate"));
                }
            }
        }

        /// <summary>
        /// Переключение представления. Заполнение стат талона.
        /// </summary>
        [InfoPathEventHandler(EventType = InfoPathEventType.OnSwitchView)]
        public void FormEvents_OnSwitchView(DocEvent e)
        {
            // Only switching to the "Стат талон" view rebuilds the coupon; other views are left
            // alone.
            if (e.XDocument.View.Name == "Стат талон")
            {
                // данные формы
                IXMLDOMDocument dom = thisXDocument.DOM;

                // очистить ненужные поля
                var visits = dom.selectSingleNode("//my:DoctorVisits");
                // Clearing walks five DoctorVisits and four Diagnoses siblings by nextSibling, the
                // counts set by the expansion in FormEvents_OnLoad. Typed fields become nil and
                // code fields empty strings. AppealType is nulled so SetStatTalonData derives it
                // again, while OpeningDate and AppealPurpose are overwritten by the first merge.
                for (int i = 0; i < 5; i++)
                {
                    SetNullValue(visits.selectSingleNode("my:DVDate"));
                    SetNullValue(visits.selectSingleNode("my:DVPlace"));
                    SetNullValue(visits.selectSingleNode("my:DVPurpose"));
                    SetValue(visits.selectSingleNode("my:DVDoctorCode"), String.Empty);
                    SetValue(visits.selectSingleNode("my:DVPositionCode"), String.Empty);

                    visits = visits.nextSibling;
                }
                visits = dom.selectSingleNode("//my:Diagnoses");
                for (int i = 0; i < 4; i++)
                {
                    SetValue(visits.selectSingleNode("my:DiagnosisTitle"), String.Empty);
                    SetValue(visits.selectSingleNode("my:DiagnosisICD"), String.Empty);

                    visits = visits.nextSibling;
                }

                SetValue(dom.selectSingleNode("//my:DisabilityFormSeries"), String.Empty);
                SetValue(dom.selectSingleNode("//my:DisabilityFormNumber"), String.Empty);
                SetNullValue(dom.selectSingleNode("//my:DisabilityOpeningDate"));
                SetNullValue(dom.selectSingleNode("//my:DisabilityClosingDate"));
                SetNullValue(dom.selectSingleNode("//my:ClosingDate"));
                SetNullValue(dom.selectSingleNode("//my:AppealType"));

                // подготовка строк для открытия файлов
                string prevFile = dom.selectSingleNode("//my:PreviousFile").text;
                // The PreviousFile chain is followed backwards from the current form, and AddFirst
                // puts each older file in front, so the list ends oldest first. For current → B →
                // A it holds A, B, and the current form comes last with opening false. With no
                // previous file, the current form itself gets opening true.
                LinkedList<FileStream> prevForms = new LinkedList<FileStream>();
                bool opening = true;
                try
                {
                    while (!String.IsNullOrEmpty(prevFile))
                    {
                        // Each stream stays open until all chained forms have been applied.
                        // FileShare.ReadWrite lets the submit code rewrite these same files
                        // concurrently. If any file in the chain is missing, the constructor throws
                        // and the finally below closes the streams already opened.
                        prevForms.AddFirst(new FileStream(_path + "data\\" + prevFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
                        XmlDocument prevForm = new XmlDocument();
                        prevForm.XmlResolver = null;
                        prevForm.Load(prevForms.First.Value);

                        // namespace manager
                        XmlNamespaceManager nmg = new XmlNamespaceManager(prevForm.NameTable);
                        nmg.AddNamespace("my", _my);

                        // Each saved form must have a PreviousFile element. An empty one ends the
                        // chain.
                        prevFile = prevForm.SelectSingleNode("//my:PreviousFile", nmg).InnerText;

                        // The stream is rewound after this first read so the merge loop below can
                        // load it again from the start.
                        prevForms.First.Value.Seek(0, SeekOrigin.Begin);
                    }

                    // открытие файлов
                    foreach (var stream in prevForms)
                    {
                        XmlDocument prevForm = new XmlDocument();
                        prevForm.XmlResolver = null;
                        prevForm.Load(stream);
                    
                        this.SetStatTalonData<XmlDocument>(dom, prevForm, opening);
                        opening = false;
                    }
                }
                finally
                {
                    // закрытие файлов
                    foreach (var stream in prevForms)
                    {
                        stream.Close();
                    }
                }
                // The current form is merged after the saved ones, so its data fills whatever rows
                // remain free.
                this.SetStatTalonData<IXMLDOMDocument>(dom, dom, opening);

            }
        }
        #endregion

        #region ОКНО МКБ
        /// <summary>
        /// Выбор из списка МКБ.
        /// </summary>
        [InfoPathEventHandler(MatchPath = "/my:Root/my:Examination/my:ICD/my:ICDDiagnosis", EventType = InfoPathEventType.OnAfterChange)]
        public void ICDDiagnosis_OnAfterChange(DataDOMEvent e)
        {
            // Runs on a new non-empty code in an ICD row, whether typed or placed there by
            // ChooseICD_OnClick. The code is looked up exactly in icd.mdb through _icdData, whose
            // rows replace any ICD search list. e.Parent.parentNode is the ICD row that holds the
            // changed field.
            if ((e.Operation == "Insert") && (e.NewValue != DBNull.Value))
            {
                string newValue;
                if (!String.IsNullOrEmpty(newValue = (string)e.NewValue))
                {
                    IXMLDOMDocument dom = thisXDocument.DOM;
                    
                    string query = String.Format("select top 1 * from [icd] where [code]='{0}'", EscapeSql(newValue));

                    (_icdData.QueryAdapter as ADOAdapter).Command = query;
                    _icdData.Query();
                    // For an unknown code, the row is cleared and an alert names the code.
                    // Clearing ICDDiagnosis re-enters this handler with an empty value, which does
                    // nothing.
                    if (_icdData.DOM.selectSingleNode("//@Description") == null)
                    {
                        SetValue(e.Parent.parentNode.selectSingleNode("my:ICDId"), String.Empty);
                        SetValue(e.Parent.parentNode.selectSingleNode("my:ICDDiagnosis"), String.Empty);
                        SetValue(e.Parent.parentNode.selectSingleNode("my:ICDDiagnosisReadable"), String.Empty);

                        thisXDocument.UI.Alert(String.Format("Код {0} не найден", newValue));
                    }
                    else
                    {
                        // The row is written only when its Id or code differs from the found
                        // record. Writing ICDDiagnosis fires this handler again; on that pass the
                        // values match, so the recursion stops.
                        if ((e.Parent.parentNode.selectSingleNode("my:ICDId").text != _icdData.DOM.selectSingleNode("//@Id").text)
                            || (e.Parent.parentNode.selectSingleNode("my:ICDDiagnosis").text != _icdData.DOM.selectSingleNode("//@Code").text))
                        {
                            SetValue(e.Parent.parentNode.selectSingleNode("my:ICDId"), _icdData.DOM.selectSingleNode("//@Id").text);
                            SetValue(e.Parent.parentNode.selectSingleNode("my:ICDDiagnosis"), _icdData.DOM.selectSingleNode("//@Code").text);
                            SetValue(e.Parent.parentNode.selectSingleNode("my:ICDDiagnosisReadable"), _icdData.DOM.selectSingleNode("//@Description").text);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Поиск в списке МКБ.
        /// </summary>
        [InfoPathEventHandler(MatchPath = "FindICDCodes", EventType = InfoPathEventType.OnClick)]
        public void FindICDCodes_OnClick(DocActionEvent e)
        {
            IXMLDOMDocument dom = thisXDocument.DOM;

            string codeQuery = dom.selectSingleNode("//my:ICDCodeQuery").text;
            string phraseQuery = dom.selectSingleNode("//my:ICDPhraseQuery").text;

            // The description must contain the phrase and the code must start with the code query.
            // Empty inputs match everything, so leaving both empty lists the first 30 rows.
            // Example: code query J1 gives [code] like 'J1%'.
            string query = String.Format("select top 30 * from [icd] where [description] like '%{0}%' and [code] like '{1}%'", EscapeSql(phraseQuery), EscapeSql(codeQuery));

            (_icdData.QueryAdapter as ADOAdapter).Command = query;
            _icdData.Query();
        }

        /// <summary>
        /// Создание нового пациента.
        /// </summary>
        [InfoPathEventHandler(MatchPath = "CreatePatient", EventType = InfoPathEventType.OnClick)]
        public void CreatePatient_OnClick(DocActionEvent e)
        {
        }

        /// <summary>
        /// Выбор кода из списка МКБ.
        /// </summary>
        [InfoPathEventHandler(MatchPath = "ChooseICD", EventType = InfoPathEventType.OnClick)]
        public void ChooseICD_OnClick(DocActionEvent e)
        {
            IXMLDOMNode codeNode = e.Source.selectSingleNode("@Code");
            // The chosen code goes into the last ICD row. That change fires
            // ICDDiagnosis_OnAfterChange, which fills the row's Id and description before the view
            // switches back.
            if ((codeNode != null) && (!String.IsNullOrEmpty(codeNode.text)))
            {
                IXMLDOMDocument dom = thisXDocument.DOM;

                // вставить код МКБ в последний диагноз
                SetValue(dom.selectSingleNode("/my:Root/my:Examination/my:ICD[last()]/my:ICDDiagnosis"), codeNode.text);

                // переход в форму приема
                thisXDocument.View.SwitchView("Форма приема");
            }
        }

        /// <summary>
        /// Изменение списка диагнозов.
        /// </summary>
        [InfoPathEventHandler(MatchPath = "/my:Root/my:Examination/my:ICD", EventType = InfoPathEventType.OnAfterChange)]
        public void ICD_OnAfterChange(DataDOMEvent e)
        {
            IXMLDOMDocument dom = thisXDocument.DOM;

            // ICD rows sit in Examination before ClinicalDiagnosis. An insert past four removes
            // the last row, and deleting the only row puts the removed node (e.Site) back before
            // ClinicalDiagnosis.
            if (e.Operation == "Insert")
            {
                // не более 4 диагнозов
                if (dom.selectNodes("//my:ICD").length > 4)
                {
                    dom.selectSingleNode("/my:Root/my:Examination").removeChild(dom.selectSingleNode("//my:ICD[last()]"));
                }
            }
            else if ((e.Operation == "Delete") && (dom.selectNodes("//my:ICD").length == 0))
            {
                // хотя бы один диагноз должен остаться
                dom.selectSingleNode("/my:Root/my:Examination").insertBefore(e.Site, dom.selectSingleNode("//my:ClinicalDiagnosis"));
            }
        }
        #endregion

        #region Подключение к серверу
        /// <summary>
        /// Очистить найденные данные с сервера.
        /// </summary>
        private void ClearServerQuery()
        {
            // данные формы
            IXMLDOMDocument dom = thisXDocument.DOM;
            // Removes the ServerQuery result rows from the root. It is called before each server
            // search and after a patient is chosen, so old results do not stay in the form.
            IXMLDOMNode root = dom.selectSingleNode("/my:Root");
            DOMNodeList nl = root.selectNodes("my:ServerQuery");
            for(int i = 0; i < nl.length; i++)
            {
                root.removeChild(nl[i]);
            }
        }

        /// <summary>
        /// Поиск пациента на сервере.
        /// </summary>
        [InfoPathEventHandler(MatchPath = "QueryServer", EventType = InfoPathEventType.OnClick)]
        public void QueryServer_OnClick(DocActionEvent e)
        {
            // открываем соединение
            if (BAL == null)
            {
                if ((String.IsNullOrEmpty(_login)) || (String.IsNullOrEmpty(_password)) ||
                    (String.IsNullOrEmpty(_serverUri)) ||
                    (!_serverUri.StartsWith("net.tcp://")) || (!_serverUri.EndsWith(":9000/BAL")))
                {
                    this.thisXDocument.UI.Alert("Сервер не настроен.");
                    return;
                }

                // Получаем соеденение.
                BAL = Server.Connection.Obtain(_login, _password, _path, _serverUri);
            }

            IXMLDOMDocument dom = thisXDocument.DOM;

            string policy = dom.selectSingleNode("my:Root/my:Patient/my:Policy").text;
            string surname = dom.selectSingleNode("my:Root/my:Patient/my:Surname").text;
            string name = dom.selectSingleNode("my:Root/my:Patient/my:Name").text;

            IXMLDOMNode root = dom.selectSingleNode("/my:Root");

            // Old results are removed first. New ServerQuery rows go in before my:End, so they
            // appear in response order ahead of it.
            ClearServerQuery();
            IXMLDOMNode endNode = root.selectSingleNode("my:End");

            try
            {
                // As in Query_OnClick, only non-empty search fields go into the filter, and the
                // card number only when it is a positive integer.
                PopulationFilter filter = new PopulationFilter();

                if (!String.IsNullOrEmpty(policy))
                {
                    filter.Policy.Value = policy;
                }
                
                if (!String.IsNullOrEmpty(surname))
                {
                    filter.LastName.Value = surname;
                }

                if (!String.IsNullOrEmpty(name))
                {
                    filter.FirstName.Value = name;
                }

                int patientCard;
                if ((Int32.TryParse(dom.selectSingleNode("//my:Number").text, out patientCard)) && (patientCard > 0))
                {
                    filter.PatientCard.Value = patientCard;
                }

                // The same fixed GUID is passed to GetTalonDefaultData in SaveVisitToServer.
                PopulationObject[] response = BAL.GetPopulationList(new Guid("1E2DD4B6-E516-4514-A998-EF359C546812"),
                    filter, PopulationSorting.Srv_Lpu_LastName, 0, 50);

                for (int i = 0; i < response.Length; i++)
                {
                    // createNode type 1 is an element node. Each child is inserted before
                    // firstChild, so the children end in reverse creation order: PatientGuid,
                    // PatientNumber, PatientPolicy, PatientSurname, PatientName,
                    // PatientFatherName, PatientBirthday, PatientGender, PatientSNILS,
                    // PatientAddress. Gender and address stay empty; ChooseServer_OnClick fetches
                    // those with GetPatientShortInfo.
                    IXMLDOMNode nextServerQuery = dom.createNode(1, "my:ServerQuery", _my);

                    IXMLDOMElement nextDataValue;

                    nextDataValue = (IXMLDOMElement)dom.createNode(1, "my:PatientAddress", _my);
                    nextServerQuery.insertBefore(nextDataValue, nextServerQuery.firstChild);

                    nextDataValue = (IXMLDOMElement)dom.createNode(1, "my:PatientSNILS", _my);
                    nextDataValue.text = response[i].Snils;
                    nextServerQuery.insertBefore(nextDataValue, nextServerQuery.firstChild);

                    nextDataValue = (IXMLDOMElement)dom.createNode(1, "my:PatientGender", _my);
                    nextServerQuery.insertBefore(nextDataValue, nextServerQuery.firstChild);

                    nextDataValue = (IXMLDOMElement)dom.createNode(1, "my:PatientBirthday", _my);
                    // The birthday is written in the XML date form yyyy-MM-dd, which
                    // ChooseServer_OnClick parses back.
                    if (response[i].BirthDate.HasValue)
                        nextDataValue.text = response[i].BirthDate.Value.ToString("yyyy-MM-dd");
                    else
                        SetNullValue(nextDataValue);

                    nextServerQuery.insertBefore(nextDataValue, nextServerQuery.firstChild);

                    nextDataValue = (IXMLDOMElement)dom.createNode(1, "my:PatientFatherName", _my);
                    nextDataValue.text = response[i].MiddleName;
                    nextServerQuery.insertBefore(nextDataValue, nextServerQuery.firstChild);

                    nextDataValue = (IXMLDOMElement)dom.createNode(1, "my:PatientName", _my);
                    nextDataValue.text = response[i].FirstName;
                    nextServerQuery.insertBefore(nextDataValue, nextServerQuery.firstChild);

                    nextDataValue = (IXMLDOMElement)dom.createNode(1, "my:PatientSurname", _my);
                    nextDataValue.text = response[i].LastName;
                    nextServerQuery.insertBefore(nextDataValue, nextServerQuery.firstChild);

                    nextDataValue = (IXMLDOMElement)dom.createNode(1, "my:PatientPolicy", _my);
                    nextDataValue.text = response[i].Policy;
                    nextServerQuery.insertBefore(nextDataValue, nextServerQuery.firstChild);

                    nextDataValue = (IXMLDOMElement)dom.createNode(1, "my:PatientNumber", _my);
                    nextDataValue.text = response[i].PatientCard;
                    nextServerQuery.insertBefore(nextDataValue, nextServerQuery.firstChild);

                    nextDataValue = (IXMLDOMElement)dom.createNode(1, "my:PatientGuid", _my);
                    nextDataValue.text = response[i].Id.ToString();
                    nextServerQuery.insertBefore(nextDataValue, nextServerQuery.firstChild);


                    root.insertBefore(nextServerQuery, endNode);
                }
            }
            catch (Exception ex)
            {
                // Any failure in the search or in building rows ends as an alert. Rows inserted
                // before the failure remain in the form.
                thisXDocument.UI.Alert("Ошибка при попытке связи с сервером " + ex.Message);
            }
        }
        #endregion

        #region Пациент (продолжение)
        /// <summary>
        /// Reloads one visitor by id into _visitorsData and copies it into the Patient group and
        /// the coupon copies (the ST fields). It runs after a local row is clicked and after
        /// ChooseAndCreateUpdatePatient matches or inserts a patient. It ends by clearing server
        /// results and switching to the "Форма приема" view.
        /// </summary>
        private void ChoosePatient(int id)
        {
            // открытие данных о предыдущих посещениях
            string command = String.Format("select * from [Visitors] where VisitorId={0}", id);
            (_visitorsData.QueryAdapter as ADOAdapter).Command = command;
            _visitorsData.Query();

            // The ADO rows live in the ADO dataFields namespace, not in "my", so the first
            // Visitors element is matched by local name and namespace URI. If the id matches no
            // row, record is null and the reads below throw.
            IXMLDOMNode record = _visitorsData.DOM.selectSingleNode("//*[local-name()='Visitors' and namespace-uri()='http://schemas.microsoft.com/office/infopath/2003/ado/dataFields']");

            // формирование информации о посетителе
            IXMLDOMDocument dom = thisXDocument.DOM;
            SetValue(dom.selectSingleNode("my:Root/my:Patient/my:Id"), id.ToString());
            SetValue(dom.selectSingleNode("my:Root/my:Patient/my:Guid"), record.selectSingleNode("@Guid").text);
            string number = record.selectSingleNode("@Number").text;
            // An empty card number is stored as nil rather than as empty text.
            if (String.IsNullOrEmpty(number))
                SetNullValue(dom.selectSingleNode("my:Root/my:Patient/my:Number"));
            else
                SetValue(dom.selectSingleNode("my:Root/my:Patient/my:Number"), number);
            SetValue(dom.selectSingleNode("my:Root/my:Patient/my:Policy"), record.selectSingleNode("@Policy").text);
            SetValue(dom.selectSingleNode("my:Root/my:Patient/my:Surname"), record.selectSingleNode("@Surname").text);
            SetValue(dom.selectSingleNode("my:Root/my:Patient/my:Name"), record.selectSingleNode("@Name").text);
            SetValue(dom.selectSingleNode("my:Root/my:Patient/my:FatherName"), record.selectSingleNode("@FatherName").text);
            // The birthday from the database is parsed and rewritten as yyyy-MM-dd.
            SetValue(dom.selectSingleNode("my:Root/my:Patient/my:Birthday"),
                DateTime.Parse(record.selectSingleNode("@Birthday").text).ToString("yyyy-MM-dd"));
            SetValue(dom.selectSingleNode("my:Root/my:Patient/my:Gender"), record.selectSingleNode("@Gender").text);

            SetValue(dom.selectSingleNode("//my:CardNumber"), dom.selectSingleNode("//my:Number").text);
            SetValue(dom.selectSingleNode("//my:BirthdayST"), DateTime.Parse(dom.selectSingleNode("//my:Birthday").text).ToString("yyyy-MM-dd"));
            SetValue(dom.selectSingleNode("//my:FIO"),
                String.Format("{0} {1} {2}",
                    dom.selectSingleNode("//my:Surname").text,
                    dom.selectSingleNode("//my:Name").text,
                    dom.selectSingleNode("//my:FatherName").text));
            SetValue(dom.selectSingleNode("//my:FIOST"),
                dom.selectSingleNode("//my:FIO").text);
            // Gender "1" shows as "М" and any other value as "Ж". ChooseServer_OnClick stores 1 or
            // 2.
            SetValue(dom.selectSingleNode("//my:GenderST"),
                dom.selectSingleNode("//my:Gender").text == "1" ? "М" : "Ж");
            string policy = dom.selectSingleNode("//my:Policy").text;
            // The policy is split for the coupon: series from the first two characters and number
            // from the fourth on, so "AB 123456" gives series "AB" and number "123456". A policy
            // of three characters or fewer leaves both fields unchanged.
            if (policy.Length > 3)
            {
                SetValue(dom.selectSingleNode("//my:PolicyST"), policy.Substring(3));
                SetValue(dom.selectSingleNode("//my:PolicySeriesST"), policy.Substring(0, 2));
            }
            SetValue(dom.selectSingleNode("//my:SNILS"), record.selectSingleNode("@SNILS").text);
            SetValue(dom.selectSingleNode("//my:SNILSST"), dom.selectSingleNode("//my:SNILS").text);
            SetValue(dom.selectSingleNode("//my:Address"), record.selectSingleNode("@Address").text);
            SetValue(dom.selectSingleNode("//my:Registration"), dom.selectSingleNode("//my:Address").text);

            // очистить результаты поиска на сервере
            ClearServerQuery();

            // переход в форму приема
            thisXDocument.View.SwitchView("Форма приема");
        }

        /// <summary>
        /// Rewrites every column of one Visitors row as SQL text on an already open connection.
        /// Guid is quoted, or NULL when empty, and number is NULL when absent. The birthday becomes
        /// a Jet #MM/dd/yyyy# literal in invariant culture, month first, so day 5 of month 3 starts
        /// #03/05/.
        /// </summary>
        private void UpdatePatient(OleDbConnection connection,
            int id,
            string guid, int? number, string policy,
            string surname, string name, string fatherName,
            DateTime birthday, int gender,
            string snils, string address)
        {
            string sUpdateQuery = "update [Visitors] set [Guid]={0},[Number]={1},[Policy]='{2}',[Surname]='{3}',[Name]='{4}',[FatherName]='{5}'," +
                "[Birthday]=#{6}#,[Gender]={7},[SNILS]='{8}',[Address]='{9}' where VisitorId={10}";

            string updateQuery = String.Format(sUpdateQuery,
                                    String.IsNullOrEmpty(guid) ? "NULL" : String.Format("'{0}'", EscapeSql(guid)),
                                    number == null ? "NULL" : number.Value.ToString(),
                                    EscapeSql(policy),
                                    EscapeSql(surname), EscapeSql(name), EscapeSql(fatherName),
                                    birthday.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture),
                                    gender,
                                    EscapeSql(snils),
                                    EscapeSql(address),
                                    id);

            OleDbCommand updateCommand = new OleDbCommand(updateQuery, connection);
            updateCommand.ExecuteNonQuery();

        }

        /// <summary>
        /// Matches a patient in three steps: by Guid when one is given, then by surname, name and
        /// birthday, and otherwise inserts a new row. ExecuteScalar returns null when nothing
        /// matches, and unboxing that null to int throws NullReferenceException; the empty catch
        /// blocks turn that into "try the next step". A match is first updated with all the given
        /// values and then chosen.
        /// </summary>
        private void ChooseAndCreateUpdatePatient(string guid, int? number, string policy, string surname, string name,
            string fatherName, DateTime birthday, int gender, string snils, string address)
        {
            using (OleDbConnection conn = new OleDbConnection(
                "Provider=Microsoft.Jet.OLEDB.4.0; " +
                "Data Source=\"" + _path + "database.mdb\";" +
                "User Id=admin; Password=;"))
            {

                conn.Open();

                string sql;
                OleDbCommand command;

                if (!String.IsNullOrEmpty(guid))
                {
                    sql = String.Format("select [VisitorId] from [Visitors] where Guid='{0}'", EscapeSql(guid));
                    command = new OleDbCommand(sql, conn);

                    try
                    {
                        int idGuid = (int)command.ExecuteScalar();

                        UpdatePatient(conn, idGuid, guid, number, policy, surname, name, fatherName, birthday, gender, snils, address);
                        // The connection is closed before ChoosePatient, which queries through the
                        // visitors adapter and its own connection string.
                        conn.Close();

                        ChoosePatient(idGuid);

                        return;
                    }
                    catch (NullReferenceException)
                    { }
                }

                sql = String.Format("select [VisitorId] from [Visitors] " +
                    "where Surname='{0}' and Name='{1}' and Birthday=#{2}#",
                    EscapeSql(surname),
                    EscapeSql(name),
                    birthday.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture));
                command = new OleDbCommand(sql, conn);

                try
                {
                    int idPerson = (int)command.ExecuteScalar();

                    UpdatePatient(conn, idPerson, guid, number, policy, surname, name, fatherName, birthday, gender, snils, address);
                    conn.Close();

                    ChoosePatient(idPerson);

                    return;
                }
                catch (NullReferenceException)
                { }

                // The new row uses the same literal formats as UpdatePatient; an empty guid is
                // stored as NULL.
                string sInsertCommand = "insert into [Visitors]([Guid],[Number],[Policy],[Surname],[Name],[FatherName],[Birthday],[Gender],[SNILS],[Address]) " +
                    "values({0},{1},'{2}','{3}','{4}','{5}',#{6}#,{7},'{8}','{9}')";
                string insertCommand = String.Format(sInsertCommand,
                                                    String.IsNullOrEmpty(guid) ? "NULL" : String.Format("'{0}'", EscapeSql(guid)),
                                                    number == null ? "NULL" : number.Value.ToString(),
                                                    EscapeSql(policy),
                                                    EscapeSql(surname), EscapeSql(name), EscapeSql(fatherName), 
                                                    birthday.ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture),
                                                    gender,
                                                    EscapeSql(snils),
                                                    EscapeSql(address));

                command = new OleDbCommand(insertCommand, conn);
                command.ExecuteNonQuery();

                // The new row's id is taken as the largest VisitorId right after the insert.
                sql = String.Format("select max([VisitorId]) from [Visitors]");
                command = new OleDbCommand(sql, conn);

                int id = (int)command.ExecuteScalar();
                ChoosePatient(id);
            }
        }

        /// <summary>
        /// Выбор данных о пациенте из окна с сервера.
        /// </summary>
        [InfoPathEventHandler(MatchPath = "ChooseServer", EventType = InfoPathEventType.OnClick)]
        public void ChooseServer_OnClick(DocActionEvent e)
        {
            // открытие данных о предыдущих посещениях
            IXMLDOMNode guidNode = e.Source.selectSingleNode("my:PatientGuid");
            // Works on one ServerQuery row, and a row without PatientGuid is ignored. Sex and
            // address come from GetPatientShortInfo; the other values come from the row.
            if ((guidNode != null) && (!String.IsNullOrEmpty(guidNode.text)))
            {
                // данные о пациенте
                PatientShortInfo info = BAL.GetPatientShortInfo(new Guid(guidNode.text));

                int? patientNumber = null;
                int iPatientNumber;
                // A card number that does not parse is passed as null. A parsed number below 1
                // stops with an alert.
                if (Int32.TryParse(e.Source.selectSingleNode("my:PatientNumber").text, out iPatientNumber))
                    patientNumber = iPatientNumber;

                if (patientNumber.HasValue && (patientNumber.Value < 1))
                {
                    this.thisXDocument.UI.Alert("Невозможно добавить пациента. Номер амбулаторной карты не может быть меньше 1");
                    return;
                }

                string surname = e.Source.selectSingleNode("my:PatientSurname").text;
                if (String.IsNullOrEmpty(surname))
                {
                    this.thisXDocument.UI.Alert("Невозможно добавить пациента. Фамилия не найдена");
                    return;
                }
                string name = e.Source.selectSingleNode("my:PatientName").text;
                if (String.IsNullOrEmpty(name))
                {
                    this.thisXDocument.UI.Alert("Невозможно добавить пациента. Имя не найдено");
                    return;
                }

                string birthdayText = e.Source.selectSingleNode("my:PatientBirthday").text;
                if (String.IsNullOrEmpty(birthdayText))
                {
                    this.thisXDocument.UI.Alert("Невозможно добавить пациента. Дата рождения не найдена");
                    return;
                }

                if (!info.Sex.HasValue)
                {
                    this.thisXDocument.UI.Alert("Невозможно добавить пациента. Пол не найден");
                    return;
                }

                // PatientBirthday holds the yyyy-MM-dd text written by QueryServer_OnClick.
                DateTime birthday = DateTime.Parse(birthdayText);

                // Sex true maps to gender 1 and false to 2. The server Guid is passed, so the
                // local lookup tries the Guid first.
                ChooseAndCreateUpdatePatient(guidNode.text, patientNumber,
                    e.Source.selectSingleNode("my:PatientPolicy").text,
                    surname, name, e.Source.selectSingleNode("my:PatientFatherName").text,
                    birthday, info.Sex.Value ? 1 : 2,
                    e.Source.selectSingleNode("my:PatientSNILS").text, info.Address);
            }
        }

        /// <summary>
        /// Creates or updates a local patient from the form's own fields. It applies the same
        /// checks as ChooseServer_OnClick and also refuses a birthday in the future. No Guid is
        /// passed, so matching starts from surname, name and birthday.
        /// </summary>
        [InfoPathEventHandler(MatchPath = "CreatePatientNow", EventType = InfoPathEventType.OnClick)]
        public void CreatePatientNow_OnClick(DocActionEvent e)
        {
            // данные формы
            IXMLDOMDocument dom = thisXDocument.DOM;
            
            int? patientNumber = null;
            int iPatientNumber;
            if (Int32.TryParse(dom.selectSingleNode("//my:Number").text, out iPatientNumber))
                patientNumber = iPatientNumber;

            if (patientNumber.HasValue && (patientNumber.Value < 1))
            {
                this.thisXDocument.UI.Alert("Невозможно добавить пациента. Номер амбулаторной карты не может быть меньше 1");
                return;
            }

            string surname = dom.selectSingleNode("//my:Surname").text;
            if (String.IsNullOrEmpty(surname))
            {
                this.thisXDocument.UI.Alert("Невозможно добавить пациента. Фамилия не найдена");
                return;
            }
            string name = dom.selectSingleNode("//my:Name").text;
            if (String.IsNullOrEmpty(name))
            {
                this.thisXDocument.UI.Alert("Невозможно добавить пациента. Имя не найдено");
                return;
            }
            
            DateTime birthday;
            if ( (!DateTime.TryParse(dom.selectSingleNode("//my:Birthday").text, out birthday)) || (birthday > DateTime.Now))
            {
                this.thisXDocument.UI.Alert("Невозможно добавить пациента. Дата рождения не найдена");
                return;
            }

            int gender;
            // Gender must be numeric; it is stored exactly as given.
            if (!Int32.TryParse(dom.selectSingleNode("//my:Gender").text, out gender))
            {
                this.thisXDocument.UI.Alert("Невозможно добавить пациента. Пол не найден");
                return;
            }

            ChooseAndCreateUpdatePatient(string.Empty, patientNumber,
                    dom.selectSingleNode("//my:Policy").text,
                    surname, name, dom.selectSingleNode("//my:FatherName").text,
                    birthday, gender,
                    dom.selectSingleNode("//my:SNILS").text, dom.selectSingleNode("//my:Address").text);
        }
        #endregion

        #region Предыдущие посещения
        /// <summary>
        /// Выбор предыдушего посещения.
        /// </summary>
        [InfoPathEventHandler(MatchPath = "ChoosePreviousVisit", EventType = InfoPathEventType.OnClick)]
        public void ChoosePreviousVisit_OnClick(DocActionEvent e)
        {
            // данные формы
            IXMLDOMDocument dom = thisXDocument.DOM;
            string visitDate = dom.selectSingleNode("//my:Date").text;

            // проверка на правильность даты
            if (String.IsNullOrEmpty(visitDate))
            {
                this.thisXDocument.UI.Alert("Сначала укажите дату приема");
                return;
            }
            
            // формирование запроса
            (_visitsData.QueryAdapter as ADOAdapter).Command =
                String.Format("select * from [Visits] where VisitorId={0} and Date<#{1}# and Form<>'{2}' order by [Date] desc",
                    Int32.Parse(dom.selectSingleNode("//my:Id").text), DateTime.Parse(visitDate).ToString("MM/dd/yyyy", System.Globalization.CultureInfo.InvariantCulture),
                    EscapeSql((dom.selectSingleNode("//my:File")).text));
            // Lists this patient's visits dated strictly before the visit date, excluding the
            // current file, newest first, with the date as a Jet #MM/dd/yyyy# literal. The patient
            // Id must hold an integer, or Int32.Parse throws.
            _visitsData.Query();

            // переключение на выбор предыдущего посещения
            thisXDocument.View.SwitchView("Выбор предыдущего посещения");
        }

        /// <summary>
        /// Выбор предыдушего посещения для интеграции.
        /// </summary>
        [InfoPathEventHandler(MatchPath = "ChoosePreviousVisitNow", EventType = InfoPathEventType.OnClick)]
        public void ChoosePreviousVisitNow_OnClick(DocActionEvent e)
        {
            // данные о предыдущем посещении
            IXMLDOMNode idNode = e.Source.selectSingleNode("@Form");
            // The clicked Visits row gives the earlier form's file name. It becomes PreviousFile
            // before the file is read, and submitting later writes this form's name into that
            // file's NextFile.
            if ((idNode != null) && (!String.IsNullOrEmpty(idNode.text)))
            {
                // данные формы
                IXMLDOMDocument dom = thisXDocument.DOM;

                // данные о предыдущем посещении
                dom.selectSingleNode("//my:PreviousFile").text = idNode.text;
                using (FileStream stream = new FileStream(_path + "data\\" + idNode.text, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    XmlDocument prevForm = new XmlDocument();
                    prevForm.XmlResolver = null;
                    prevForm.Load(stream);

                    // namespace manager
                    XmlNamespaceManager nmg = new XmlNamespaceManager(prevForm.NameTable);
                    nmg.AddNamespace("my", _my);

                    // Инкремент ИБ.
                    IXMLDOMElement newData;
                    IXMLDOMNode root = dom.selectSingleNode("/my:Root");
                    IXMLDOMNode icdQuery = root.selectSingleNode("my:ICDCodeQuery");

                    // Each earlier disability entry whose action is not "3" carries over as a new
                    // DisabilityData with empty action and closing date. Children are read by
                    // position (0 type, 1 series, 2 number, 3 action, 5 closing date), the order
                    // these entries are built in below.
                    foreach (XmlNode branchDisabilityData in prevForm.SelectNodes("//my:DisabilityData", nmg))
                    {
                        if (branchDisabilityData.ChildNodes[3].InnerText == "3")
                            continue;

                        // Each new entry is inserted before ICDCodeQuery, so the entries keep the
                        // earlier form's order.
                        IXMLDOMNode disabilityData = dom.createNode(1, "my:DisabilityData", _my);

                        // Дата закрытия.
                        newData = (IXMLDOMElement)dom.createNode(1, "my:DDClosingDate", _my);
                        disabilityData.insertBefore(newData, disabilityData.firstChild);

                        // Дата открытия.
                        newData = (IXMLDOMElement)dom.createNode(1, "my:DDOpeningDate", _my);
                        // The carried-over sheet opens on the day after the earlier closing date,
                        // which must therefore parse as a date.
                        DateTime tempDt = DateTime.Parse(branchDisabilityData.ChildNodes[5].InnerText).AddDays(1);
                        newData.text = tempDt.ToString("yyyy-MM-dd");
                        disabilityData.insertBefore(newData, disabilityData.firstChild);

                        // Событие.
                        newData = (IXMLDOMElement)dom.createNode(1, "my:DDAction", _my);
                        disabilityData.insertBefore(newData, disabilityData.firstChild);
                        
                        // Номер.
                        newData = (IXMLDOMElement)dom.createNode(1, "my:DDNumber", _my);
                        newData.text = branchDisabilityData.ChildNodes[2].InnerText;
                        disabilityData.insertBefore(newData, disabilityData.firstChild);

                        // Серия.
                        newData = (IXMLDOMElement)dom.createNode(1, "my:DDSeries", _my);
                        newData.text = branchDisabilityData.ChildNodes[1].InnerText;
                        disabilityData.insertBefore(newData, disabilityData.firstChild);

                        // Тип.
                        newData = (IXMLDOMElement)dom.createNode(1, "my:DDType", _my);
                        newData.text = branchDisabilityData.ChildNodes[0].InnerText;
                        disabilityData.insertBefore(newData, disabilityData.firstChild);
                        
                        // Вставка в данные формы.
                        root.insertBefore(disabilityData, icdQuery);
                    }

                    // Инкремент диагнозов.
                    root = dom.selectSingleNode("//my:Examination");
                    // Очищаем диагнозы.
                    {
                        // All ICD rows but the first are removed. The kept first row is
                        // overwritten with the earlier first diagnosis, and the others are
                        // recreated before ClinicalDiagnosis, read by position: 0 code, 1
                        // description, 2 Id.
                        IXMLDOMNodeList nodes = dom.selectNodes("//my:ICD");
                        for (int i = 1; i < nodes.length; i++)
                        {
                            root.removeChild(nodes[i]);
                        }

                        IXMLDOMNode clinicDiag = dom.selectSingleNode("//my:ClinicalDiagnosis");

                        // Вставка диагнозов.
                        foreach (XmlNode clinicalDiagnosis in prevForm.SelectNodes("//my:ICD", nmg))
                        {
                            // Reference equality with the first match picks out the earlier form's
                            // first ICD row.
                            if (clinicalDiagnosis == prevForm.SelectNodes("//my:ICD", nmg)[0])
                            {
                                SetValue(nodes[0].selectSingleNode("my:ICDDiagnosis"), clinicalDiagnosis.ChildNodes[0].InnerText);
                                SetValue(nodes[0].selectSingleNode("my:ICDDiagnosisReadable"), clinicalDiagnosis.ChildNodes[1].InnerText);
                                SetValue(nodes[0].selectSingleNode("my:ICDId"), clinicalDiagnosis.ChildNodes[2].InnerText);
                                continue;
                            }

                            IXMLDOMNode ICDNode = dom.createNode(1, "my:ICD", _my);

                            newData = (IXMLDOMElement)dom.createNode(1, "my:ICDId", _my);
                            newData.text = clinicalDiagnosis.ChildNodes[2].InnerText;
                            ICDNode.insertBefore(newData, ICDNode.firstChild);

                            newData = (IXMLDOMElement)dom.createNode(1, "my:ICDDiagnosisReadable", _my);
                            newData.text = clinicalDiagnosis.ChildNodes[1].InnerText;
                            ICDNode.insertBefore(newData, ICDNode.firstChild);

                            newData = (IXMLDOMElement)dom.createNode(1, "my:ICDDiagnosis", _my);
                            newData.text = clinicalDiagnosis.ChildNodes[0].InnerText;
                            ICDNode.insertBefore(newData, ICDNode.firstChild);

                            root.insertBefore(ICDNode, clinicDiag);
                        }

                        // CaseInfoId is copied so SaveVisitToServer sends this visit under the
                        // same case as the earlier one.
                        SetValue(dom.selectSingleNode("//my:CaseInfoId"), prevForm.SelectSingleNode("//my:CaseInfoId", nmg).InnerText);
                    }
                }

                // переход в форму приема
                thisXDocument.View.SwitchView("Форма приема");
            }
        }
        #endregion

        #region Отправка на сервер
        /// <summary>
        /// Maps type2 to an _appealPurposes key: 1 and 6 give 1, 2 gives 3, and 3 to 5 give 4.
        /// Anything else, including unparsable text, gives 0.
        /// </summary>
        private int GetAppealPurpose(string type, string type2)
        {
            // единственный источник данных о цели обращения - 2ой тип записи в стат талоне (type2)
            int ity;
            if (!Int32.TryParse(type2, out ity))
                return 0;
            switch (ity)
            {
                case 1:
                    return 1;
                case 2:
                    return 3;
                case 3:
                case 4:
                case 5:
                    return 4;
                case 6:
                    return 1;
            }
            return 0;
        }

        /// <summary>
        /// Maps type to an _appealTypes key: 1, 2 and 5 give 2, and 3 and 4 give 1. Anything else
        /// gives 0.
        /// </summary>
        private int GetAppealType(string type, string type2)
        {
            // единственный источник данных об обрашении - первый тип записи в стат талоне (type)
            int ity;
            if (!Int32.TryParse(type, out ity))
                return 0;
            switch (ity)
            {
                case 1:
                case 2:
                case 5:
                    return 2;
                case 3:
                case 4:
                    return 1;
            }
            return 0;
        }

        /// <summary>
        /// Maps type to a _visitPlaces key: 1 and 3 give 1, 2 and 4 give 2, 5 gives 3, and anything
        /// else gives 0. Example: type "4" gives key 2.
        /// </summary>
        private int GetVisitPlace(string type, string type2)
        {
            int ity;
            if (!Int32.TryParse(type, out ity))
                return 0;
            switch (ity)
            {
                case 1:
                case 3:
                    return 1;
                case 2:
                case 4:
                    return 2;
                case 5:
                    return 3;
            }
            return 0;
        }

        /// <summary>
        /// Maps type2 to a _visitPurposes key: 1 to 5 map to themselves, 6 gives 5, and anything
        /// else gives 0, so key 6 of that table is not produced here.
        /// </summary>
        private int GetVisitPurpose(string type, string type2)
        {
            int ity;
            if (!Int32.TryParse(type2, out ity))
                return 0;

            switch (ity)
            {
                case 1:
                case 2:
                case 3:
                case 4:
                case 5:
                    return ity;
                case 6:
                    return 5;
            }
            return 0;
        }

        /// <summary>
        /// Сохранить посещение на сервере.
        /// </summary>
        private void SaveVisitToServer()
        {
            // открываем соединение
            if (BAL == null)
            {
                // Without complete settings and a matching URI, the visit stays local and nothing
                // is reported. The test is the same as in QueryServer_OnClick.
                if ((String.IsNullOrEmpty(_login)) || (String.IsNullOrEmpty(_password)) ||
                    (String.IsNullOrEmpty(_serverUri)) ||
                    (!_serverUri.StartsWith("net.tcp://")) || (!_serverUri.EndsWith(":9000/BAL")))
                {
                    return;
                }

                // Получаем соеденение.
                BAL = Server.Connection.Obtain(_login, _password, _path, _serverUri);
            }

            // Получаем форму посещения.
            IXMLDOMDocument dom = thisXDocument.DOM;

            // Берем id пациента с сервера.
            string sId = dom.selectSingleNode("//my:Guid").text;
            // A patient with no server Guid, such as one created through CreatePatientNow_OnClick,
            // is not sent.
            if (String.IsNullOrEmpty(sId)) // Пациент отсутствует на сервере.
            {
                return;
            }
            Guid id = new Guid(sId);
            
            // Создаем информацию о посещении.
            VisitInfo visit = new VisitInfo();
            
            IXMLDOMNode visitInfoNode = dom.selectSingleNode("//my:VisitInfoId");
            string sVisitId = visitInfoNode.text;
            // Visit, case and diagnosis ids are generated once and kept in the form, so later
            // saves of the same form reuse them.
            if (String.IsNullOrEmpty(sVisitId))
            {
                // Генерим guid и сохраняем в узел формы.
                Guid visitInfoId = System.Guid.NewGuid();
                sVisitId = visitInfoId.ToString();
                dom.selectSingleNode("//my:VisitInfoId").text = sVisitId;
            }
            visit.Id = new Guid(sVisitId);

            visit.PatientInfo.PatientId = id;

            // Заполняем информацию о состоянии пациента.
            visit.State = new StateInfo();

            IXMLDOMNode node = dom.selectSingleNode("//my:Anamnesis");
            if (node != null)
                visit.State.Anamnesis = node.text;
            visit.State.Appeal = dom.selectSingleNode("//my:Complaints").text;
            // The whole Examination subtree is sent as raw XML text.
            visit.State.Parameters = dom.selectSingleNode("//my:Examination").xml;
            
            // Получаем талон с сервера.
            visit.Talon = BAL.GetTalonDefaultData(new Guid("1E2DD4B6-E516-4514-A998-EF359C546812"), id);

            // Заполняем информацию о талоне.
            string type = dom.selectSingleNode("//my:Type").text;
            // The talon above starts from server defaults for this patient; the fields below
            // override them using the form's Type and Type2.
            string type2 = dom.selectSingleNode("//my:Type2").text;

            // Поподала ли цель обращения в интервал 1-6 (Идентификатор цели обращения).
            visit.Talon.AppealPurpose = new DictionaryValue();
            Int32 AppealPurposeType = 0;
            Int32.TryParse(dom.selectSingleNode("//my:AppealPurpose").text, out AppealPurposeType);
            // A stored non-zero AppealPurpose, set by the coupon, takes precedence; otherwise the
            // value is derived from Type2. Example: an empty field with Type2 "2" gives key 3.
            // Unparsable text counts as 0.
            visit.Talon.AppealPurpose.Id = _appealPurposes[(AppealPurposeType == 0) ? GetAppealPurpose(type, type2) : AppealPurposeType];

            visit.Talon.AppealType = new DictionaryValue();
            Int32 AppealType = 0;
            Int32.TryParse(dom.selectSingleNode("//my:AppealType").text, out AppealType);
            visit.Talon.AppealType.Id = _appealTypes[(AppealType == 0) ? GetAppealType(type, type2) : AppealType];
            
            visit.Talon.VisitDate = DateTime.Parse(dom.selectSingleNode("//my:Date").text);

            visit.Talon.VisitPlace = new DictionaryValue();
            // Place and purpose are always derived from Type and Type2.
            visit.Talon.VisitPlace.Id = _visitPlaces[GetVisitPlace(type, type2)];

            visit.Talon.VisitPurpose = new DictionaryValue();
            visit.Talon.VisitPurpose.Id = _visitPurposes[GetVisitPurpose(type, type2)];
            
            IXMLDOMNode stCaseInfoId = dom.selectSingleNode("//my:CaseInfoId");
            string sCaseId = stCaseInfoId.text;
            if (String.IsNullOrEmpty(sCaseId))
            {
                // Генерим guid и сохраняем в узел формы.
                Guid caseInfoId = System.Guid.NewGuid();
                sCaseId = caseInfoId.ToString();
                dom.selectSingleNode("//my:CaseInfoId").text = sCaseId;
            }
            // Using CaseInfoId for Case.Id links visits copied through
            // ChoosePreviousVisitNow_OnClick into one case.
            visit.Talon.Case.Id = new Guid(sCaseId);

            // Code - может указывать на предыдущее посещение, поэтому ищу первое значение выше формы приема.
            // With all rows filled, the last row is the one above the free place.
            IXMLDOMNode temp = FindFreeItem(dom.selectSingleNode("//my:DoctorVisits"), "my:DVDate");
            // Example: rows 1 and 2 carry dates, so FindFreeItem returns row 3, and its previous
            // sibling, row 2, supplies the code. If row 1 is free, its previous sibling is another
            // element or null, and the name check skips it.
            temp = (temp == null) ? dom.selectSingleNode("//my:DoctorVisits[last()]") : temp.previousSibling;
            if (temp != null && temp.nodeName == "my:DoctorVisits")
            {
                temp = temp.selectSingleNode("my:DVVisitCode");
                if (!String.IsNullOrEmpty(temp.text))
                {
                    visit.Talon.Code = temp.text;
                }
            }

            visit.Talon.Services = new List<ServiceShortInfo>();

            // Заполняем информацию о диагнозе.
            visit.Diagnosis = new DiagnosisInfo();

            IXMLDOMNode diagnosisInfo = dom.selectSingleNode("//my:DiagnosisInfoId");
            string sDiagnosisInfoId = diagnosisInfo.text;
            if (String.IsNullOrEmpty(sDiagnosisInfoId))
            {
                // Генерим guid и сохраняем в узел формы.
                sDiagnosisInfoId = System.Guid.NewGuid().ToString();
                dom.selectSingleNode("//my:DiagnosisInfoId").text = sDiagnosisInfoId;
            }
            visit.Diagnosis.Id = new Guid(sDiagnosisInfoId);
            // The diagnosis first date is this visit's date.
            visit.Diagnosis.FirstDate = visit.Talon.VisitDate;
            
            // texts
            visit.Diagnosis.ClinicalDiagnosis = dom.selectSingleNode("//my:ClinicalDiagnosis").text;

            // Uses the first ICD row's id. When no code was chosen there, the visit goes up with
            // no ICD diagnosis.
            string icdId = dom.selectSingleNode("//my:ICDId").text;
            if (!String.IsNullOrEmpty(icdId))
            {
                visit.Diagnosis.MkbDiagnosis = new DictionaryValue();
                visit.Diagnosis.MkbDiagnosis.Id = new Guid(icdId);
            }

            // Dispensary data is sent empty.
            visit.Diagnosis.Dispensary = new DiagnosisInfo.DispensaryData();

            // сохранение на сервер
            SaveVisitStatus result = BAL.SaveVisit(visit);

            // A refusal shows the server's Fault text. The local file and database row already
            // saved remain.
            if (!result.IsSuccess)
            {
                this.thisXDocument.UI.Alert("Ошибка при попытке сохранить форму приема на сервер.\n" + result.Fault);
            }
        }
        #endregion

        #region Работа с препаратами
        /// <summary>
        /// Перейти в окно поиска препаратов.
        /// </summary>
        [InfoPathEventHandler(MatchPath = "FindPreparation", EventType = InfoPathEventType.OnClick)]
        public void FindPreparation_OnClick(DocActionEvent e)
        {
            IXMLDOMDocument dom = thisXDocument.DOM;

            string codeQuery = dom.selectSingleNode("//my:PreparationQuery").text;

            // Matches preparations whose description contains the text, at most 30 rows.
            string query = String.Format("select top 30 * from [Preparation] where [description] like '%{0}%'", EscapeSql(codeQuery));

            (_preparationsData.QueryAdapter as ADOAdapter).Command = query;
            _preparationsData.Query();
        }
        
        /// <summary>
        /// Выбрать препарат.
        /// </summary>
        [InfoPathEventHandler(MatchPath = "ChoosePreparation", EventType = InfoPathEventType.OnClick)]
        public void ChoosePreparation_OnClick(DocActionEvent e)
        {
            IXMLDOMNode descriptionNode = e.Source.selectSingleNode("@Description");
            if ((descriptionNode != null) && (!String.IsNullOrEmpty(descriptionNode.text)))
            {
                IXMLDOMDocument dom = thisXDocument.DOM;
                IXMLDOMElement newData;

                // вставить препарат
                IXMLDOMNode root = dom.selectSingleNode("/my:Root");
                // The new row goes before the first DisabilityData, or before ICDCodeQuery when
                // there is none, which keeps prescriptions ahead of both in Root.
                IXMLDOMNode disabilityData = root.selectSingleNode("my:DisabilityData");
                if (disabilityData == null)
                    disabilityData = root.selectSingleNode("my:ICDCodeQuery");


                // Children inserted before firstChild end in reverse order: PrescriptionTitle,
                // PrescriptionIntroductionRoute, PrescriptionQuantity, PrescriptionQuantityPeriod,
                // PrescriptionCondition, PrescriptionPeriod, PrescriptionId. Both quantities start
                // at "1".
                IXMLDOMNode prescription = dom.createNode(1, "my:Prescriptions", _my);

                newData = (IXMLDOMElement)dom.createNode(1, "my:PrescriptionId", _my);
                prescription.insertBefore(newData, prescription.firstChild);

                newData = (IXMLDOMElement)dom.createNode(1, "my:PrescriptionPeriod", _my);
                prescription.insertBefore(newData, prescription.firstChild);

                newData = (IXMLDOMElement)dom.createNode(1, "my:PrescriptionCondition", _my);
                prescription.insertBefore(newData, prescription.firstChild);

                newData = (IXMLDOMElement)dom.createNode(1, "my:PrescriptionQuantityPeriod", _my);
                newData.text = "1";
                prescription.insertBefore(newData, prescription.firstChild);

                newData = (IXMLDOMElement)dom.createNode(1, "my:PrescriptionQuantity", _my);
                newData.text = "1";
                prescription.insertBefore(newData, prescription.firstChild);

                newData = (IXMLDOMElement)dom.createNode(1, "my:PrescriptionIntroductionRoute", _my);
                prescription.insertBefore(newData, prescription.firstChild);

                newData = (IXMLDOMElement)dom.createNode(1, "my:PrescriptionTitle", _my);
                newData.text = descriptionNode.text;
                prescription.insertBefore(newData, prescription.firstChild);

                root.insertBefore(prescription, disabilityData);

                thisXDocument.View.SwitchView("Форма приема");
            }
        }

        [InfoPathEventHandler(MatchPath = "/my:Root/my:Prescriptions/my:PrescriptionTitle", EventType = InfoPathEventType.OnAfterChange)]
        public void PrescriptionTitle_OnAfterChange(DataDOMEvent e)
        {
            // Resolves a typed title to the first preparation whose description contains it and
            // writes that row's Id and full Description. An unknown title clears the row and
            // raises an alert.
            if ((e.Operation == "Insert") && (e.NewValue != DBNull.Value))
            {
                string newValue;
                if (!String.IsNullOrEmpty(newValue = (string)e.NewValue))
                {
                    IXMLDOMDocument dom = thisXDocument.DOM;
                    newValue = newValue.Replace("'", "''");

                    string query = String.Format("select top 1 * from [Preparation] where [description] like '%{0}%'", newValue);

                    (_preparationsData.QueryAdapter as ADOAdapter).Command = query;
                    _preparationsData.Query();
                    if (_preparationsData.DOM.selectSingleNode("//@Description") == null)
                    {
                        SetValue(e.Parent.parentNode.selectSingleNode("my:PrescriptionId"), String.Empty);
                        SetValue(e.Parent.parentNode.selectSingleNode("my:PrescriptionTitle"), String.Empty);

                        thisXDocument.UI.Alert(String.Format("Препарат {0} не найден", newValue));
                    }
                    else
                    {
                        // Writes happen only when Id or Title differs, so the re-entry caused by
                        // writing the title stops once both equal the row found.
                        if ((e.Parent.parentNode.selectSingleNode("my:PrescriptionId").text != _preparationsData.DOM.selectSingleNode("//@Id").text)
                            || (e.Parent.parentNode.selectSingleNode("my:PrescriptionTitle").text != _preparationsData.DOM.selectSingleNode("//@Description").text))
                        {
                            SetValue(e.Parent.parentNode.selectSingleNode("my:PrescriptionId"), _preparationsData.DOM.selectSingleNode("//@Id").text);
                            SetValue(e.Parent.parentNode.selectSingleNode("my:PrescriptionTitle"), _preparationsData.DOM.selectSingleNode("//@Description").text);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
