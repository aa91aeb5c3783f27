// Stand-in for the installer's printer discovery library: the device a search found.
using System;

namespace PrinterDiscovery.Models
{
    public class BonjourDevice
    {
        public string ModelName { get; set; }
        public string IpAddress { get; set; }
        public string Hostname { get; set; }
    }

    public class DeviceFoundEventArgs : EventArgs
    {
        public DeviceFoundEventArgs(BonjourDevice device)
        {
            BonjourDevice = device;
        }

        public BonjourDevice BonjourDevice { get; }
    }

    public delegate void DeviceFoundEventHandler(object sender, DeviceFoundEventArgs e);
}
