using System;

namespace EVROVEL.Policlinica.Common
{
    /// <summary>
    /// Фильтр по полю, который используется в шаблонах отчетов
    /// </summary>
    [Serializable]
    public class FieldFilter
    {
        /// <summary>
        /// Handler takes no arguments, so subscribers must read Value and IsUsing from the filter
        /// itself.
        /// </summary>
        public delegate void FilterChangedDelegate();

        public FieldFilter() {
        }

        /// <summary>
        /// Goes through the Value setter, so a filter built with a value starts as used.
        /// </summary>
        public FieldFilter(object value) {
            Value = value;
        }

        public FieldFilter(object value, bool isUsing)
        {
            // Fields are set directly, so IsUsing here wins over the Value setter rule and
            // FilterChanged is not raised.
            _value = value;
            _isUsing = isUsing;
        }

        /// <summary>
        /// Значение фильтра
        /// </summary>
        private object _value;
        public object Value
        {
            get { return _value; }
            set
            {
                _value = value;
                // Assigning any value, null included, turns the filter on and raises
                // FilterChanged.
                IsUsing = true;
            }
        }

        /// <summary>
        /// Фильтр используется, если true
        /// </summary>
        private bool _isUsing;
        public bool IsUsing
        {
            get { return _isUsing; }
            set
            {
                _isUsing = value;

                // Raised on every assignment, even when the flag keeps its old value.
                if(FilterChanged != null) {
                    FilterChanged();
                }
            }
        }

        /// <summary>
        /// Событие излучается при каждой установке признака использования фильтра
        /// </summary>
        [field: NonSerialized]
        public event FilterChangedDelegate FilterChanged;
    }
}
