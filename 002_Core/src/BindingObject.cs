/*
 * Base for bindable objects. SetProperty stores the new value and then raises PropertyChanged with
 * the caller's property name every time, even when the value is unchanged. RaisePropertyChanged is
 * public, so outside code can signal a property too.
 */
using System.Runtime.CompilerServices;
using System.ComponentModel;

namespace Core
{
    public class BindingObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected BindingObject()
        {
        }

        protected void SetProperty<TValue>(ref TValue prop, TValue value, [CallerMemberName] string propertyName = "")
        {
            prop = value;
            RaisePropertyChanged(propertyName);
        }

        public void RaisePropertyChanged([CallerMemberName] string propertyName = "")
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
