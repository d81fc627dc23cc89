/*
 * Describes one named, typed query parameter that serializes with both the binary serializer and
 * the data-contract serializer. It keeps a list of values, a database type and a parameter
 * direction. Value is a view over the first slot of Values, so a single value and a value list
 * share one array.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace SharedEntities.DataPager
{
    [Serializable]
    [DataContract]
    public class NameValue
    {
        [DataMember]
        private string table;

        [DataMember]
        private string name;

        [DataMember]
        private string description;

        [DataMember]
        private object[] values;

        [DataMember]
        private int useInQuickSearch;

        [DataMember]
        private bool isUsing;

        [DataMember]
        [EnumMember]
        private ParameterDirection direction;

        [DataMember]
        private DbType dbType;

        [DataMember]
        private object sqlValue;

        public string Table
        {
            get { return table; }
            set { table = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public string Description
        {
            get { return description; }
            set { description = value; }
        }

        public object Value
        {
            // Returns null when the array is null or empty, so an unset parameter and an empty
            // list read the same way.
            get { return values != null && values.Length > 0 ? values[0] : null; }
            set
            {
                // A one-slot array is allocated only when none exists; a longer array keeps its
                // other elements and only slot 0 changes, e.g. Values {1,2,3} followed by Value =
                // 9 gives {9,2,3}.
                if (values == null || values.Length == 0) values = new object[1];
                values[0] = value;
            }
        }

        public object[] Values
        {
            get { return values; }
            set { values = value; }
        }

        public int UseInQuickSearch
        {
            get { return useInQuickSearch; }
            set { useInQuickSearch = value; }
        }

        public bool IsUsing
        {
            get { return isUsing; }
            set { isUsing = value; }
        }

        [System.ComponentModel.DefaultValue(ParameterDirection.Input)]
        public ParameterDirection Direction
        {
            get { return direction; }
            // Zero is not a defined ParameterDirection member, so a zero direction is turned into
            // Input and an unset enum never gets stored here.
            set { direction = (value == 0 ? ParameterDirection.Input : value); }
        }

        public DbType DbType
        {
            get { return dbType; }
            set { dbType = value; }
        }

        public object SqlValue
        {
            get { return sqlValue; }
            set { sqlValue = value; }
        }

        public NameValue()
        {
            // The direction is set through the property, so a new parameter starts as Input rather
            // than zero.
            Direction = ParameterDirection.Input;
        }

        public NameValue(string name, object value)
        {
            Direction = ParameterDirection.Input;
            Name = name;
            Value = value;
        }
    }
}
