/*
 * Provides a string-keyed value dictionary and a typed entity list that passes change notices up
 * to an owning entity. TypedList subscribes to an item's PropertyChanged when the item is added
 * through its own Add, and unsubscribes in Remove. An item change, an add or a remove then raises
 * an empty-name PropertyChanged on ParentObject, if one is set.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace BusinessObjects
{
    [CollectionDataContractAttribute]
    public class ValueCollection : Dictionary<string, object>
    {
    }


    [CollectionDataContractAttribute]
    public class TypedList<T> : List<T>, ITypedList
        where T : BaseEntity, new()
    {
        [DataMember]
        private BaseEntity _ParentObject;
 
        
        public BaseEntity ParentObject
        {
            get { return this._ParentObject; }
            set { this._ParentObject = value; }
        }

        /// <summary>
        /// Goes through the hiding Add below, so the new item is subscribed and the parent is
        /// notified before the item is returned.
        /// </summary>
        public BaseEntity AddNewInstance()
        {
            T obj = new T();
            this.Add(obj);
            return obj;
        }

        /// <summary>
        /// The sender and the original arguments are dropped; the parent always gets an empty
        /// property name, which by INotifyPropertyChanged convention means all properties changed.
        /// </summary>
        void RaisePropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            if (ParentObject!=null)
                ParentObject.RaisePropertyChanged(new PropertyChangedEventArgs(String.Empty));
        }

        #region ITypedList Members


        public Type GetInstanceType()
        {
            return typeof(T);
        }

        #endregion

        /// <summary>
        /// This hides List&lt;T&gt;.Add rather than overriding it, so items added through a
        /// List&lt;T&gt; or IList reference, AddRange or Insert are neither subscribed nor
        /// reported. The cast requires each T to be an EditableObject; if it fails, the item is
        /// already stored.
        /// </summary>
        public new void Add(T obj)
        {         
            base.Add(obj);
             ((BLToolkit.EditableObjects.EditableObject)obj).PropertyChanged += 
                new PropertyChangedEventHandler(RaisePropertyChanged);
            RaisePropertyChanged(this, new PropertyChangedEventArgs(String.Empty));
                         
        }

        public new bool Remove(T obj)
        {
            // The parent is notified before removal and even when the item is not in the list; the
            // item's handler is unsubscribed.
            ((BLToolkit.EditableObjects.EditableObject)obj).PropertyChanged -=
                new PropertyChangedEventHandler(RaisePropertyChanged);
            RaisePropertyChanged(this, new PropertyChangedEventArgs(String.Empty));
            return base.Remove(obj);
        }


    }
}
