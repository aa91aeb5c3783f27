/*
 * Mirrors the advanced page's fields into the shared static InstallationOptions, where the install
 * page's command builder later reads them. Each setter first keeps its own backing field for the
 * binding, then writes the option and raises the change notification. Values the builder finds
 * empty are left off the install command line. The Next and Back commands get the navigation
 * store, and Next also gets this instance.
 */
using SUPDInstaller.Commands;
using SUPDInstaller.Models;
using SUPDInstaller.Stores;
using System;
using System.Windows.Input;

namespace SUPDInstaller.ViewModels
{
    /// <summary>
    /// Advanced settings: printer language, comment, location, share name and cfg file.
    /// </summary>
    public class AdvanceSettingsViewModel : ViewModelBase
    {
        public ICommand NextCommand { get; }
        public ICommand BackCommand { get; }
        public ICommand CancelCommand { get; }

        /// <summary>
        /// The names come in enum declaration order, and the setter below casts the selected index
        /// straight to the enum, so list position and enum value must agree.
        /// </summary>
        public string[] PdlTypes { get; } = Enum.GetNames(typeof(InstallationOptions.PdlTypes));

        private int _PdltypeSelectedIndex;
        public int PdltypeSelectedIndex
        {
            get => _PdltypeSelectedIndex;
            set
            {
                _PdltypeSelectedIndex = value;
                // Math.Max turns the combo's "no selection" index of -1 into 0, so SelectedPdlType
                // always holds a defined member.
                InstallationOptions.SelectedPdlType = (InstallationOptions.PdlTypes)Math.Max(value, 0);
                // Index 0 leaves PDLType null, so no --pdl pair is sent; index 2 would send the
                // third enum name.
                InstallationOptions.PDLType = value > 0 ? InstallationOptions.SelectedPdlType.ToString() : null;
                OnPropertyChanged(nameof(PdltypeSelectedIndex));
            }
        }

        private string _Comments;
        public string Comments
        {
            get => _Comments;
            set { _Comments = value; InstallationOptions.Comment = value; OnPropertyChanged(nameof(Comments)); }
        }

        private string _Location;
        public string Location
        {
            get => _Location;
            set { _Location = value; InstallationOptions.Location = value; OnPropertyChanged(nameof(Location)); }
        }

        private string _Sharename;
        public string Sharename
        {
            get => _Sharename;
            set
            {
                _Sharename = value;
                // An empty box is stored as null, so no --share pair reaches the command line.
                InstallationOptions.Sharename = string.IsNullOrEmpty(value) ? null : value;
                OnPropertyChanged(nameof(Sharename));
            }
        }

        private string _CfgFilePath;
        public string CfgFilePath
        {
            get => _CfgFilePath;
            // The path is passed on unchanged as the --cfg value.
            set { _CfgFilePath = value; InstallationOptions.cfgpath = value; OnPropertyChanged(nameof(CfgFilePath)); }
        }

        public AdvanceSettingsViewModel(NavigationStore navigationStore)
        {
            logger.Info("AdvanceSettingsViewModel entered.");
            NextCommand = new AdvanceSettingsNextbutton(this, navigationStore);
            BackCommand = new AdvanceSettingBackCommand(navigationStore);
            CancelCommand = new CancelCommand();
        }
    }
}
