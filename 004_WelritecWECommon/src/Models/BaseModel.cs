using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Welritec.WE.Common.Models
{
    /// <summary>
    /// Bindable model. GetValidationErrors returns null or an empty string when the model is
    /// valid, otherwise the error text.
    /// </summary>
    public class BaseModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void SetProperty<T>(ref T backingStore, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
            {
                return;
            }

            backingStore = value;
            OnPropertyChanged(propertyName);
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public virtual string GetValidationErrors()
        {
            return null;
        }
    }
}
