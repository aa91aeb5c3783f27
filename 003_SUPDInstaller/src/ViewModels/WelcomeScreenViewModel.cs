/*
 * Opens the installer. The constructor points the logger at an "installer" file under the current
 * directory, then parses the driver INF file and copies its fields into InstallationOptions for
 * the later pages. The agreement checkbox changes the enabled state of two other controls, and
 * NextCommand receives this instance so it can navigate onward.
 */
using System.Windows.Input;
using SUPDInstaller.Models;
using SUPDInstaller.Stores;
using SUPDInstaller.Commands;
using System.Collections.Generic;
using System.Linq;
using System;

namespace SUPDInstaller.ViewModels
{
    public class WelcomeScreenViewModel : ViewModelBase // VM to GUI Communication
    {
        #region PROPERTIES
        public ICommand NextCommand { get; } // VM to GUI command binding
        public ICommand CancelCommand { get; } // VM to GUI command binding

        private bool _AgreeCheck = false;
        public bool AgreeCheck
        {
            get => _AgreeCheck;                
            set
            {
                _AgreeCheck = value;
                // Checking the box enables both dependent controls, but clearing it leaves them
                // enabled.
                if (_AgreeCheck)
                {
                    AgreeCheckEnabled = true;
                    TextEnabled = true;
                }
                OnPropertyChanged(nameof(AgreeCheck));
            }
        }
        private bool _AgreeCheckEnabled = false;
        public bool AgreeCheckEnabled
        {
            get => _AgreeCheckEnabled;
            set
            {
                _AgreeCheckEnabled = value;
                OnPropertyChanged(nameof(AgreeCheckEnabled));
            }
        }
       
        private bool _TextEnabled = false;
        public bool TextEnabled
        {
            get => _TextEnabled;
            set
            {
                _TextEnabled = value;
                OnPropertyChanged(nameof(TextEnabled));
            }
        }
        #endregion
        public WelcomeScreenViewModel(NavigationStore _navigationStore)
        {
            logger.configureLogFileName(System.IO.Directory.GetCurrentDirectory() + @"\installer");
            logger.Info("WelcomeScreenViewModel entered.");
            NextCommand = new NavigateCommand(this, _navigationStore);
            CancelCommand = new CancelCommand();
            InfparserModel infParse= new InfparserModel();
            string infPath = infParse.GetInfPath();
            List<string> infdata = InfparserModel.ParseInfFile(infPath);
            if (infdata.Count > 0)
            {
                // Parsed entries 2 and 3 are the driver names; entry 0 is the driver type, entry 1
                // the architecture and entry 4 the version. Trim removes double-quote characters
                // only at the two ends, so a quoted name is stored bare while any inner quotes
                // stay.
                List<string> uniqueinfdata = new List<string> { infdata[2], infdata[3] };
                List<string> cleanedData = uniqueinfdata.Select(str => str.Trim('"')).ToList();
                InstallationOptions.InfPath = infPath;
                InstallationOptions.DriverType = infdata[0];
                InstallationOptions.DriverArchitecture = infdata[1];
                if (infdata.Count>= 3)
                {
                    // The list is cleared first, so building this page again does not add the same
                    // names twice.
                    InstallationOptions.DriverNames.Clear();
                    InstallationOptions.DriverNames.AddRange(cleanedData);
                }
                InstallationOptions.DriverVersion = infdata[4];
            }
        }
    }
}
