/*
 * Wraps one bool so that listeners get PropertyChanging before and PropertyChanged after each real
 * change of Value, both naming the property Value; assigning the value it already holds raises
 * neither event.
 */
using System.ComponentModel;

namespace Telmetec.Notify
{
    public class cls_Notify_Bool : INotifyPropertyChanging, INotifyPropertyChanged
    {
        private bool _Value;

        public cls_Notify_Bool(bool this_Value = false)
        {
            _Value = this_Value;
        }

        #region INotifyPropertyChanging
        public event PropertyChangingEventHandler PropertyChanging;

        private void SendPropertyChanging(string this_Property)
        {
            if ((PropertyChanging != null))
            {
                PropertyChanging(this, new PropertyChangingEventArgs(this_Property));
            }
        }
        #endregion

        #region INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        private void SendPropertyChanged(string this_Property)
        {
            if ((PropertyChanged != null))
            {
                PropertyChanged(this, new PropertyChangedEventArgs(this_Property));
            }
        }
        #endregion

        public bool Value
        {
            get
            {
                return _Value;
            }
            set
            {
                if (_Value != value)
                {
                    // Changing is raised while _Value still holds the old value, so handlers can
                    // read it; Changed comes after the store and sees the new value.
                    this.SendPropertyChanging("Value");
                    _Value = value;

                    this.SendPropertyChanged("Value");
                }
            }
        }
    }
}
