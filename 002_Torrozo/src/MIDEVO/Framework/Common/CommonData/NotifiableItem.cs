using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace MIDEVO.Framework.Common.CommonData
{
    /// <summary>
    /// Base of the data contracts that the UI binds: raises PropertyChanged.
    /// </summary>
    [Serializable]
    [DataContract]
    public class NotifiableItem : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public void NotifyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Tells that every property may have changed.
        /// </summary>
        public void InvokePropertyChanged()
        {
            NotifyChanged(string.Empty);
        }

        protected bool Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value))
                return false;
            field = value;
            NotifyChanged(propertyName);
            return true;
        }
    }
}
