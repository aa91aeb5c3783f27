/*
 * Builds the read-only summary rows shown before installation, reading every value from the static
 * InstallationOptions when the view model is constructed. The constructor fills an ItemHandler
 * with label and value Items in a fixed order: port, driver and printer name first, then non-empty
 * advanced settings, then the PDL and sharing rows. Items exposes that handler's list for binding.
 * Later changes to InstallationOptions do not refresh the rows, so a new instance is needed to see
 * them.
 */
using SUPDInstaller.Models;
using System.Collections.Generic;
using System.Windows.Input;
using SUPDInstaller.Commands;
using SUPDInstaller.Stores;
using System.Resources;

namespace SUPDInstaller.ViewModels
{
    public class SummaryViewModel:ViewModelBase
    {
        private readonly ItemHandler _itemHandler;
        private readonly NavigationStore _navigationStore;
        public ICommand cancel { get; }
        public ICommand backcommand { get;  }
        public ICommand InstallCommand { get; }
        /// <summary>
        /// These static labels are read once, when the type is first used, and become the keys of
        /// advanceSettings below; a null or repeated label would make the dictionary initializer
        /// throw.
        /// </summary>
        private static string loc= Resources.Resources.ResourceManager.GetString("IDS_LOCATION");
        private static string comment = Resources.Resources.ResourceManager.GetString("IDS_COMMENT");
        private static string config_file = Resources.Resources.ResourceManager.GetString("IDS_CONFIG_FILE");
        private  ResourceManager resourceManager = new ResourceManager("SUPDInstaller.Resources", typeof(SummaryViewModel).Assembly);
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the option values
        /// that are current when the view model is created.
        /// </summary>
        private Dictionary<string, string> advanceSettings = new Dictionary<string, string>
        {
            { loc,InstallationOptions.Location},
            { comment,InstallationOptions.Comment},
            { config_file,InstallationOptions.cfgpath},
        };

        public SummaryViewModel(NavigationStore navigationStore)
        {
            logger.Info("SummaryViewModel entered.");
            ResourceManager resourceManager = new ResourceManager("SUPDInstaller.Resources", typeof(SummaryViewModel).Assembly);
            string port = Resources.Resources.ResourceManager.GetString("IDS_PORT");
            string driver = Resources.Resources.ResourceManager.GetString("IDS_SELECT_DRIVER");
            string printer = Resources.Resources.ResourceManager.GetString("IDS_PRINTER_NAME");
            string auto = Resources.Resources.ResourceManager.GetString("IDS_AUTO_PRINTER_NAME");
            string share = Resources.Resources.ResourceManager.GetString("IDS_SHARED_PRINTER");
            string share_name= Resources.Resources.ResourceManager.GetString("IDS_SHARED_NAME");
            _navigationStore = navigationStore;
            _itemHandler = new ItemHandler();
            // For a WSD port, the port row shows the device address, and the printer row shows the
            // automatic-name label instead of a chosen name.
            if (InstallationOptions.SelectedPortType != InstallationOptions.PortTypes.WSD)
            {
                _itemHandler.Add(new Item(port, InstallationOptions.PortName));
                _itemHandler.Add(new Item(driver, InstallationOptions.SelectedDriverName));
                _itemHandler.Add(new Item(printer, InstallationOptions.SelectedPrinterName));
            }
            else if (InstallationOptions.SelectedPortType == InstallationOptions.PortTypes.WSD)
            {
                _itemHandler.Add(new Item(port, InstallationOptions.Address));
                _itemHandler.Add(new Item(driver, InstallationOptions.SelectedDriverName));
                _itemHandler.Add(new Item(printer, auto));
            }
            foreach (var entry in advanceSettings)
            {
                string itemName = entry.Key;
                string itemValue = entry.Value;

                // Advanced settings that are null or empty are left out rather than shown as blank
                // rows.
                if (!string.IsNullOrEmpty(itemValue))
                {
                    _itemHandler.Add(new Item(itemName, itemValue));
                }
            }
            if (!string.IsNullOrEmpty(InstallationOptions.PDLType))
            {
                // Only the exact value "PS" is reworded; any other PDL string is shown as stored.
                string dispvalue = InstallationOptions.PDLType == "PS" ? "Post Script" : InstallationOptions.PDLType;
                _itemHandler.Add(new Item("PDL:", dispvalue));
            }
            // An empty but non-null share name still adds both sharing rows, showing the switch as
            // "On" and the name as blank.
            if (InstallationOptions.Sharename !=null ) 
            {
                _itemHandler.Add(new Item(share, "On"));
                _itemHandler.Add(new Item(share_name, InstallationOptions.Sharename));
            }
            cancel = new CancelCommand();
            backcommand = new InstallPtrbackCommand(_navigationStore);
            InstallCommand = new InstallCommand(navigationStore); 

        }

        public List<Item> Items => _itemHandler.Items;
    }
}
