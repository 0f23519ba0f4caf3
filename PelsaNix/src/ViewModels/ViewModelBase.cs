/*
 * Base of every view model here: it implements property change notification and adds Title,
 * Subtitle, Icon and busy flags. Each setter goes through SetProperty, which stores the value and
 * raises PropertyChanged with the caller's property name only when the value differs. IsBusy and
 * IsNotBusy have separate fields, so setting one leaves the other unchanged.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Android.Runtime;
using Xamarin.Essentials;

using Xamarin.Forms;

namespace PelsaNix.ViewModels
{
    [Preserve]
    public class ViewModelBase:INotifyPropertyChanged
    {
        string title = string.Empty;
        public string Title {
            get { return title; }
            set { SetProperty(ref title , value); }
        }

        string subtitle = string.Empty;
        public string Subtitle
        {
            get { return subtitle; }
            set { SetProperty(ref subtitle , value); }
        }
        
        string icon = string.Empty;
        public string Icon
        {
            get { return icon; }
            set { SetProperty(ref icon, value); }
        }

        bool isBusy = false;
        public bool IsBusy
        {
            get { return isBusy; }
            set { SetProperty(ref isBusy, value); }
        }

        bool isNotBusy = true;
        public bool IsNotBusy 
        {
            get { return isNotBusy; }
            set { SetProperty(ref isNotBusy, value); }
        }

        protected bool SetProperty<T>(ref T backingStore, T value,
           [CallerMemberName]string propertyName = "", System.Action onChanged = null)
        {
            // Lists compare by reference, so assigning a new list always notifies, while changing
            // the items of the same list does not.
            if (EqualityComparer<T>.Default.Equals(backingStore, value))
                return false;

            backingStore = value;
            onChanged?.Invoke();
            OnPropertyChanged(propertyName);
            return true;
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            // Copying the delegate first keeps a handler removed after the null check from causing
            // a null call.
            var changed = PropertyChanged;
            if (changed == null)
                return;

            changed.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
