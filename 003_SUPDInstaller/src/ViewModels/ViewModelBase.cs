using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace SUPDInstaller.ViewModels
{
    /// <summary>
    /// Every ViewModel needs to inherit from this viewmodelbase
    /// This will allow any viewmodel to have access to InotifyPropertyChanged
    /// this is an interface provided by WPF for communication b/w VM and GUI about what changed in VM 
    /// GUI will subscibe the PropertyChanged below and VM invokes it 
    /// </summary>
    public class ViewModelBase: INotifyPropertyChanged
    {
        //Purpose: VM to GUI communication 
        public event PropertyChangedEventHandler PropertyChanged;
        //to whoever subscirbes the event, invoke the propertychanged.
        //This took the changed property name as an argument and pass it to whoever is subscribe the propertychanged.
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // With no subscribers this does nothing. The property name defaults to the calling
            // member through CallerMemberName, though the view models here pass nameof explicitly.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        //Purpose: whenever we switch viewmodels, dispose the particular VM.
        protected virtual void Dispose()
        { 
        }
    }
}
