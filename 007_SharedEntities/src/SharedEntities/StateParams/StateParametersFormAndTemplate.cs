using System;
using System.Runtime.Serialization;

namespace SharedEntities.StateParams {
    /// <summary>
    /// A form with its template, as UpdateStateParametersFormAndTemplate takes them: the form
    /// (id, version, name, data) and the template (id, xml).
    /// </summary>
    [DataContract]
    public class StateParametersFormAndTemplate {
        [DataMember]
        public StateParametersForm Form { get; set; }
        [DataMember]
        public Guid TemplateID { get; set; }
        [DataMember]
        public string TemplateXml { get; set; }
    }
}
