/*
 * Holds a serializable form with raw Excel bytes, a name, and an identity of ID plus version, and
 * orders forms by ID, then version. Serialization reads the private fields, not the properties.
 */
using System;
using System.Runtime.Serialization;

namespace SharedEntities.StateParams {
    [DataContract]
    public class StateParametersForm : IComparable<StateParametersForm>, IComparable {
        [DataMember]
        private byte[] _excelForm;
        [DataMember]
        private Guid _id;
        [DataMember]
        private string _name;
        [DataMember]
        private int _version;

        /// <summary>
        /// ID and version can be set only here because their setters are private; name and Excel
        /// bytes stay null until assigned.
        /// </summary>
        public StateParametersForm(Guid id, int version) {
            Version = version;
            ID = id;
        }

        public byte[] ExcelForm {
            get {
                return _excelForm;
            }
            set {
                _excelForm = value;
            }
        }

        public string Name {
            get {
                return _name;
            }
            set {
                _name = value;
            }
        }

        public int Version {
            get {
                return _version;
            }
            private set {
                _version = value;
            }
        }

        public Guid ID {
            get {
                return _id;
            }
            private set {
                _id = value;
            }
        }
        /// <summary>
        /// Any argument that is not a form, including null, gets -1.
        /// </summary>
        public int CompareTo(object obj) {
            if (obj is StateParametersForm) {
                return CompareTo(obj as StateParametersForm);
            }
            return -1;
        }

        /// <summary>
        /// Forms with equal IDs fall back to ascending version order; other must not be null.
        /// </summary>
        public int CompareTo(StateParametersForm other) {
            var c = ID.CompareTo(other.ID);
            if (c == 0) {
                c = Version.CompareTo(other.Version);
            }
            return c;
        }

        public override string ToString() {
            // Name comes first despite the argument order: Name "Tax", Version 3 gives "Tax,
            // Версия 3".
            return string.Format("{1}, Версия {0}", Version, Name);
        }
    }
}
