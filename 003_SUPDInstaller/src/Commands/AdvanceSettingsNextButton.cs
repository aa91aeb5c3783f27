/*
 * Drives the Next button of the advanced settings page. The button stays disabled until at least
 * one advanced field holds a value. When run, it publishes the view model as VMInstances.ADVM and
 * moves to the printer preferences page, reusing the stored one when possible. The view model's
 * property change notices raise CanExecuteChanged, so bound buttons query the command again.
 */
using IXVEVO.Driver.Tools.Logger;
using SUPDInstaller.Stores;
using SUPDInstaller.ViewModels;
using System.ComponentModel;

namespace SUPDInstaller.Commands
{
    public class AdvanceSettingsNextbutton : CommandBase
    {
        private readonly NavigationStore _navigationStore;
        private readonly AdvanceSettingsViewModel _AdvanceSettingVM;
        public AdvanceSettingsNextbutton(AdvanceSettingsViewModel AdvanceSettingVM,NavigationStore navigationStore)
        {
            logger.Info("AdvanceSettingsNextbutton entered.");
            _navigationStore = navigationStore;
            _AdvanceSettingVM = AdvanceSettingVM;
            // Subscribing here ties the command's enabled state to edits in this view model for as
            // long as both exist.
            _AdvanceSettingVM.PropertyChanged += OnViewModelPropertyChanged;
        }
        public override void Execute(object parameter)
        {
            // Stored before navigating, so the later pages can read the settings from the shared
            // slot.
            VMInstances.ADVM = _AdvanceSettingVM;
            // Next View of Advance Settings
            _navigationStore.CurrentViewModel = VMInstances.PPVM
                        ?? new PrinterPreferencesViewModel(_navigationStore);
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the five fields that CanExecute reads trigger a new query. Other property
            // changes are ignored.
            if (e.PropertyName == nameof(_AdvanceSettingVM.PdltypeSelectedIndex) ||
                e.PropertyName == nameof(_AdvanceSettingVM.Comments) ||
                e.PropertyName == nameof(_AdvanceSettingVM.Location) ||
                e.PropertyName == nameof(_AdvanceSettingVM.Sharename ) ||
                e.PropertyName == nameof(_AdvanceSettingVM.CfgFilePath))
            {
                OnCanExecuteChanged();
            }
        }
        public override bool CanExecute(object parameter)
        {
            // The command is disabled only when every field is unset. For example, an index of 0
            // or -1 with four empty strings gives false. An index of 1, or any non-empty string,
            // falls through to the base, which returns true.
            if (_AdvanceSettingVM.PdltypeSelectedIndex <= 0 &&
                string.IsNullOrEmpty(_AdvanceSettingVM.Comments)&&
                string.IsNullOrEmpty(_AdvanceSettingVM.Location)&&
                string.IsNullOrEmpty(_AdvanceSettingVM.Sharename) &&
                string.IsNullOrEmpty(_AdvanceSettingVM.CfgFilePath))
                return false;
            return base.CanExecute(parameter);
        }


    }
}
