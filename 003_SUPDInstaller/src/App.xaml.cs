/*
 * Creates one shared NavigationStore, sets the startup thread's UI culture from the current
 * culture, and on startup shows the main window with the welcome screen as the store's current
 * view model.
 */
using System.Windows;
using SUPDInstaller.Stores;
using SUPDInstaller.ViewModels;
using System.Threading;
using System.Globalization;


namespace SUPDInstaller
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        private readonly NavigationStore _navigationStore;

        public App()
        {
            _navigationStore = new NavigationStore();
            // UI culture follows the formatting culture, so localized resources and number or date
            // formats agree on this thread.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.CurrentCulture;
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            _navigationStore.CurrentViewModel = new WelcomeScreenViewModel(_navigationStore);
            MainWindow = new MainWindow()
            {
                DataContext = new MainViewModel(_navigationStore)
            };
            MainWindow.Show();

            base.OnStartup(e);

        }

      
    }
}
