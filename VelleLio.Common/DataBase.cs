using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;

namespace VelleLio.Common
{
    /// <summary>
    /// Base of the records that track their own changes. Serializing a record leaves out the
    /// handlers of PropertyChanged.
    /// </summary>
    [Serializable]
    public class DataBase : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// True once a property has been given a new value, until it is cleared.
        /// </summary>
        public bool IsChanged { get; set; }

        /// <summary>
        /// Stores a value that differs from the field's, marks the record changed and raises
        /// PropertyChanged with the name of the property the selector names. An equal value
        /// changes nothing.
        /// </summary>
        protected void SetField<T>(ref T field, T value, Expression<Func<T>> selector)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return;
            field = value;
            IsChanged = true;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(((MemberExpression)selector.Body).Member.Name));
        }
    }
}
