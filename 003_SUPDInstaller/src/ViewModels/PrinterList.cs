/*
 * Holds one row of the discovery list: the image, model, IP address, host name and visibility of
 * that row.
 */
using System.Windows;

namespace SUPDInstaller.ViewModels
{
    public class PrinterList
    {
        public string ImagePath { get; set; }
        public string DeviceModelName { get; set; }
        public string IpAddress { get; set; }
        public string HostName { get; set; }
        public Visibility IsVisible { get; set; }
    }
}
