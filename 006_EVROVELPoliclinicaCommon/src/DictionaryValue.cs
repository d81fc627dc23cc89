/*
 * XML-serializable dictionary entry whose four properties are written as attributes. Equality and
 * hash code depend only on Id, so two entries with the same Id but different Value or Code count
 * as equal and land in the same hash bucket. ToString returns Value, so a null Value prints as
 * null.
 */
using System;
using System.Xml.Serialization;

namespace EVROVEL.Policlinica.Common
{
    [XmlType]
    public class DictionaryValue
    {
        [XmlAttribute]
        public Guid Id { get; set; }

        [XmlAttribute]
        public Guid ParentId { get; set; }

        [XmlAttribute]
        public String Value { get; set; }

        [XmlAttribute]
        public String Code { get; set; }

        public override String ToString()
        {
            return Value;
        }

        public bool Equals(DictionaryValue obj)
        {
            if(ReferenceEquals(null,obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            return obj.Id.Equals(Id);
        }

        public override bool Equals(Object obj)
        {
            if(ReferenceEquals(null,obj))
                return false;

            if (ReferenceEquals(this, obj))
                return true;

            // An exact type check, so an instance of a derived type never equals a plain
            // DictionaryValue through this overload.
            if (obj.GetType() != typeof(DictionaryValue))
                return false;

            return Equals((DictionaryValue)obj);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }
    }
}
