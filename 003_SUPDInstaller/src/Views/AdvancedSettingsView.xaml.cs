/*
 * Advanced settings panel. It mirrors its layout for right-to-left cultures, lets the user pick a
 * configuration file whose path is shown in FolderPathTextBlock and logged, and lets clicks on two
 * labels toggle their matching checkboxes.
 */
using SUPDInstaller.Models;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Globalization;
using Microsoft.Win32;
namespace SUPDInstaller.Views
{
    /// <summary>
    /// Interaction logic for AdvancedSettingsView.xaml
    /// </summary>
    public partial class AdvancedSettingsView : UserControl
    {
        public AdvancedSettingsView()
        {
            if (CultureInfo.CurrentCulture.TextInfo.IsRightToLeft)
            { this.FlowDirection = FlowDirection.RightToLeft; }
            InitializeComponent();
        }
      

        private void BrowseButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog openFileDialog = new OpenFileDialog();
                // The first filter entry lists .cfg files by default, and "All Files" gives access
                // to any other file type.
                openFileDialog.Filter = "Configuration Files (*.cfg)|*.cfg|All Files (*.*)|*.*";
                openFileDialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);


                bool? result = openFileDialog.ShowDialog();

                // Cancelling the dialog leaves the displayed path as it was.
                if (result == true)
                {
                    string CFGFilePath = openFileDialog.FileName;
                    FolderPathTextBlock.Text = CFGFilePath;
                    logger.Info("Selected cfg file path: " + CFGFilePath);
                }          

            }
            catch (Exception)
            {
               
            }
        }

        private void TextBlockCheck(object sender, MouseButtonEventArgs e)
        {
            // The sender is matched by reference against each label, so a click toggles only the
            // checkbox that belongs to that label.
            if(sender == ChkBxCfg)
            {
                // A null (indeterminate) state counts as unchecked, so the click sets it to true.
                if (cfgCheckBox.IsChecked != true)
                    cfgCheckBox.IsChecked = true;
                else
                    cfgCheckBox.IsChecked = false;
            }
            if (sender == ChkBxShr)
            {
                if (sharenameChckbox.IsChecked != true)
                    sharenameChckbox.IsChecked = true;
                else
                    sharenameChckbox.IsChecked = false;
            }

        }
    }
}
