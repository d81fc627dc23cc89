/*
 * Marks a property or field with a Type held in ForeignField; the constructor sets it, and callers
 * can later read or replace it.
 */
using System;
 
namespace BusinessObjects
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class LinePartAttribute : Attribute
    {
        Type _foreignField;

        public LinePartAttribute(Type foreignField)
        {
            _foreignField = foreignField;
        }
 
        public Type ForeignField
        {
            get { return _foreignField; }
            set { _foreignField = value; }
        }
    }
}
