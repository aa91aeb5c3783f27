/*
 * View model for the connect-to-printer screen, which logs its entry and exposes only a finish
 * command that is built without any navigation store.
 */
using SUPDInstaller.Commands;
using System.Windows.Input;
using SUPDInstaller.Models;
using SUPDInstaller.Views;
using SUPDInstaller.Stores;
using System.Windows;
namespace SUPDInstaller.ViewModels
{
   public class ConnectToPrinterViewModel :ViewModelBase
    {
        private readonly NavigationStore _navigationStore;
        public ICommand FinishCommand { get; }
      
        public ConnectToPrinterViewModel(NavigationStore _navigationStore)
        {
            logger.Info("ConnectToPrinterViewModel entered.");
            FinishCommand = new FinishCommand();
            
        }
        

    }
}
