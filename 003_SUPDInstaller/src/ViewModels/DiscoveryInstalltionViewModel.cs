/*
 * Searches the network for printers over Bonjour (mDNS) and drives the discovery screen's state
 * from the search's events. The constructor builds the screen's commands and starts the search at
 * once. Each found device is added to a bound list on the UI dispatcher. When the search
 * completes, the manager is stopped and disposed, the screen switches from its searching state to
 * its finished state, and a centered not-found dialog opens if no printer was found and none of
 * the three flags is set. Choosing a row copies its address, host name and model into the shared
 * InstallationOptions for later steps.
 */
using PrinterDiscovery.Models;
using PrinterDiscovery.Mdns;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Windows.Input;
using PrinterDiscovery.Sockets;
using SUPDInstaller.Resources;
using System.Resources;
using SUPDInstaller.Models;
using System.Windows.Controls;
 using System.Net.NetworkInformation;
using SUPDInstaller.Stores;
using SUPDInstaller.Commands;
using System.Windows;
using System.Windows.Threading;
using System.Security.Policy;
using IXVEVO.Driver.Tools.Logger;
using System.Reflection;
using System.Security.Cryptography;
using SUPDInstaller.Views;
namespace SUPDInstaller.ViewModels
{
    public class DiscoveryInstalltionViewModel : ViewModelBase
    {
        private readonly NavigationStore _navigationStore;

        /// <summary>
        /// Public and replaced by a new instance on every StartDiscovery call, so code holding an
        /// older reference keeps a disposed manager.
        /// </summary>
        public BonjourPrintersManager BonjourManager;
        /// <summary>
        /// The service types passed to StartSearch; only devices advertising this service are
        /// reported.
        /// </summary>
        public string[] PrintServiceTypes = new string[] { "_pdl-datastream._tcp.local." };
        private ResourceManager resourceManager = new ResourceManager("SUPDInstaller.Resources", typeof(DiscoveryInstalltionViewModel).Assembly);
       


        #region Property 

        public ICommand isStopButtonClicked { get; }
        public ICommand BackCommand { get; }
        public ICommand CancelCommand { get; }
        public ICommand ManualSearchingButton { get; }
        public ICommand NextButton { get; }
        public ICommand SearchAgainCommand { get; }


        /// <summary>
        /// Public flags read by DiscoveryCompletedHandler; if any is true, the not-found dialog is
        /// not shown.
        /// </summary>
        public bool StopButtonClicked { get; set; } = false;
        public bool ManualSearchButtonClicked { get; set; } = false;
        public bool DiscoveryBackButtonClicked { get; set; } = false;
        /// <summary>
        /// Starts visible because the search begins inside the constructor. Each setter below
        /// raises a change only when the value really differs.
        /// </summary>
        private Visibility _progressBarVisibility = Visibility.Visible;
        public Visibility ProgressBarVisibility { 
            get { return _progressBarVisibility; } 
            set
            {
                if (_progressBarVisibility != value)
                {
                    _progressBarVisibility = value;
                    OnPropertyChanged("ProgressBarVisibility");
                }
            } 
        }

        
        /// <summary>
        /// Hidden until discovery completes, when it and SearchEnabled are turned on together.
        /// </summary>
        private Visibility _searchButtonVisibility = Visibility.Hidden;
        public Visibility SearchButtonVisibility
        {
            get { return _searchButtonVisibility; }
            set
            {
                if (_searchButtonVisibility != value)
                {
                    _searchButtonVisibility = value;
                    OnPropertyChanged("SearchButtonVisibility");
                }
            }
        }
        private Visibility _stopButtonVisibility = Visibility.Visible;
        public Visibility stopButtonVisibility
        {
            get { return _stopButtonVisibility; }
            set
            {
                if( _stopButtonVisibility != value)
                {
                    _stopButtonVisibility = value;
                    OnPropertyChanged("stopButtonVisibility");
                }
            }
        }
        private bool _SearchEnabled = false;
        public bool SearchEnabled
        {
            get 
            { 
                return _SearchEnabled; 
            }
            set 
            { 
                if( _SearchEnabled !=  value)
                {
                    _SearchEnabled = value;
                    OnPropertyChanged("SearchEnabled");
                }
            }
        }
        /// <summary>
        /// Static strings are read from resources once per type and swapped into the bound texts
        /// when the search completes.
        /// </summary>
        private static string search_for_pri = Resources.Resources.ResourceManager.GetString("IDS_SEARCH_FOR_PRINTER");
        private string _SearchText = search_for_pri;
        public string SearchText
        {
            get { return _SearchText; }
            set
            {
                if (_SearchText != value)
                {
                    _SearchText = value;
                    OnPropertyChanged("SearchText");
                }
            }
        }
        private static string search_for_pri_man = Resources.Resources.ResourceManager.GetString("IDS_SEARCH_PRINTER_MANUAL");
        private static string search_complete = Resources.Resources.ResourceManager.GetString("IDS_SEARCH_COMPLETE");
        private static string pri_not_listed = Resources.Resources.ResourceManager.GetString("IDS_PRINTER_NOT_LIST");
        /// <summary>
        /// Starts as the manual-search prompt and becomes the "printer not listed" text if at least
        /// one printer was found.
        /// </summary>
        private string _ManualSearchButtonText = search_for_pri_man;
        public string ManualSearchButtonText
        {
            get { return _ManualSearchButtonText; }
            set
            {
                if (_ManualSearchButtonText != value)
                {
                    _ManualSearchButtonText = value;
                    OnPropertyChanged("ManualSearchButtonText");
                }
            }
        }
        private Visibility _printerImgVisibilty = Visibility.Visible;
        public Visibility printerImgVisibilty
        {
            get { return _printerImgVisibilty; }
            set
            {
                if( _printerImgVisibilty != value)
                {
                    _printerImgVisibilty = value;
                    OnPropertyChanged("printerImgVisibilty");
                }
            }
        }
        /// <summary>
        /// Hidden until the first device arrives, when the printer image is collapsed and the list
        /// is shown in its place.
        /// </summary>
        private Visibility _ListViewVisibilty= Visibility.Hidden;
        public Visibility ListViewVisibilty
        {
            get { return _ListViewVisibilty; }
            set
            {
                if ( _ListViewVisibilty != value)
                {
                    _ListViewVisibilty = value;
                    OnPropertyChanged("ListViewVisibilty");
                }
            }
        }

        /// <summary>
        /// Starts collapsed and is not changed anywhere in this class.
        /// </summary>
        private Visibility _printerNotFound = Visibility.Collapsed;
        public Visibility printerNotFound
        {
            get { return _printerNotFound; }
            set
            {
                if (_printerNotFound != value)
                {
                    _printerNotFound = value;
                    OnPropertyChanged("printerNotFound");
                }
            }
        }
        
        /// <summary>
        /// Bound to the UI list, so it is changed only inside a dispatcher call.
        /// </summary>
        public ObservableCollection<PrinterList> items { get; } = new ObservableCollection<PrinterList>();
        private PrinterList _selectedItem;
        public PrinterList SelectedItem
        {
            get
            {
                return _selectedItem;
            }

            set
            {
                if ( _selectedItem != value)
                {
                    _selectedItem = value;
                    // Clearing the selection writes null into all three values through ?., so a
                    // later step sees no chosen printer rather than a stale one.
                    InstallationOptions.DiscoverySelectedPrinter = _selectedItem?.IpAddress;
                    InstallationOptions.DiscoveryHostName = _selectedItem?.HostName;
                    InstallationOptions.DiscoveryModelName = _selectedItem?.DeviceModelName;
                    OnPropertyChanged("SelectedItem");
                }
            }
        }

        

        #endregion
        #region constructor
        /// <summary>
        /// The commands are built before StartDiscovery, so they already exist when the search
        /// events start to arrive.
        /// </summary>
        public DiscoveryInstalltionViewModel(NavigationStore navigationstore)
        {
            _navigationStore = navigationstore;
            isStopButtonClicked = new StopButtonCommand(this, _navigationStore);
            BackCommand = new DiscoveryBackCommand(this,_navigationStore);
            CancelCommand = new CancelCommand();
            NextButton = new DiscoveryNextCommand(_navigationStore);
            ManualSearchingButton = new ManualSearchingButton(this, _navigationStore);
            SearchAgainCommand=new SearchAgainCommand(this);
            StartDiscovery();
        }
        #endregion
        #region Statndard function

        public void StartDiscovery()
        {
            #region Initialize the Bonjour
            // The factories let the manager create its multicast and unicast UDP clients when it
            // needs them, and all of them share one logger.
            BonjourManager = new BonjourPrintersManager(() => new UdpMulticastClient(Logging.LogHelperSingleton), () => new UdpUnicastClient(Logging.LogHelperSingleton), Logging.LogHelperSingleton);
            BonjourManager.DeviceFound += new DeviceFoundEventHandler(DeviceFoundHandler);
            BonjourManager.DiscoveryCompleted += DiscoveryCompletedHandler;
            // Searches for four seconds across every listed service type.
            BonjourManager.StartSearch(TimeSpan.FromSeconds(4), PrintServiceTypes.ToList());
            #endregion
        }
        public void DiscoveryCompletedHandler(object sender, EventArgs e)
        {
            // Stops the search and then disposes the manager, so a new search needs another
            // StartDiscovery call, which creates a fresh manager.
            BonjourManager.StopSearch();
            BonjourManager.Dispose();
            //to stop search
            printerImgVisibilty = Visibility.Collapsed;
            ProgressBarVisibility = Visibility.Collapsed;
            SearchButtonVisibility= Visibility.Visible;
            SearchEnabled = true;
            stopButtonVisibility = Visibility.Collapsed;
            SearchText = search_complete;
            // Example: if three printers were found, count is 3, so the button text changes to
            // "not listed" and no dialog is shown. If none were found and no flag is set, both of
            // the checks below lead to the dialog.
            int count = items.Count;
          
            if (count != 0)
            {
                 ManualSearchButtonText = pri_not_listed;
            }
          
            if ((StopButtonClicked==false) && (count == 0)&&(ManualSearchButtonClicked==false) &&(DiscoveryBackButtonClicked==false))
            {
                // The dialog is queued at Background priority, so pending UI work runs first and
                // this handler returns without waiting for the dialog.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    PrintersNotFoundView window = new PrintersNotFoundView(this);
                    var main_windows = System.Windows.Application.Current.MainWindow;

                    var width = window.Width;
                    var height = window.Height;

                    // Centers the dialog on the main window. Example: main window 800 wide at left
                    // 100 and dialog 400 wide gives (800 - 400) / 2 + 100 = 300.
                    var left = ((main_windows.Width - width) / 2) + main_windows.Left;
                    var top = ((main_windows.Height - height) / 2) + main_windows.Top;

                    window.Left = left;
                    window.Top = top;
                    // ShowDialog is modal, so the main window is blocked until the dialog closes.
                    var result = window.ShowDialog();
                }), DispatcherPriority.Background);    
            }

        }
        /// <summary>
        /// Runs once for each device that is reported, switching the screen from the printer image
        /// to the list and adding one row for the device.
        /// </summary>
        public void DeviceFoundHandler(object sender, DeviceFoundEventArgs e)
        {
            printerImgVisibilty = Visibility.Collapsed;
            ListViewVisibilty = Visibility.Visible;
            PrinterList printer = new PrinterList();
            // The shared DiscoveryCheckSwitch decides whether each new row is shown or hidden. The
            // local PrinterList only carries that value into the row that is added.
            if (InstallationOptions.DiscoveryCheckSwitch==false)
            {
                printer.IsVisible = Visibility.Hidden;
            }
            else
            {
                printer.IsVisible = Visibility.Visible;
            }
            // Invoke is synchronous and runs on the UI thread, because a WPF-bound
            // ObservableCollection has to be changed on its dispatcher thread.
            Application.Current.Dispatcher.Invoke(() =>
            {
                items.Add(new PrinterList()
                {
                    ImagePath = "../Components/Image/printerlogo.png",
                    DeviceModelName = e.BonjourDevice.ModelName,
                    IpAddress = e.BonjourDevice.IpAddress,
                    HostName = e.BonjourDevice.Hostname,
                    IsVisible = printer.IsVisible
                });
            });




        }
        #endregion

     

    }
}
