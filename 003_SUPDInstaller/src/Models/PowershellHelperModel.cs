/*
 * Wraps a print-management command generator to list printer ports, build queue names, create
 * Local or TCP ports, ping a port address and print a test page. Each action builds its own
 * Options and a new PowerShellCommandGenerator, so powershellHelper holds only the generator from
 * the latest call. Address, port name and printer name come from static InstallationOptions
 * values, which must be set before the methods that read them run.
 */
using IXVEVO.Driver.Tools.PrintManagementLib;
using log4net;
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;

namespace SUPDInstaller.Models
{
    public class PowershellHelperModel
    {
        public PowerShellCommandGenerator powershellHelper;

        public ObservableCollection<string> PortNames = new ObservableCollection<string>();
        public void GetPortNamesFromHelper()
        {
            powershellHelper = new PowerShellCommandGenerator();
            // This replaces the collection object instead of refilling it, so code bound to the
            // earlier instance will not see the new names.
            PortNames = powershellHelper.GetPrinterPortNames();
            logger.Info("Existing Port info: " + String.Join("\n ", PortNames));
        }

        public string GetQueueName(string DriverName, bool DuplicateQname = false)
        {
            Options objOptions = new Options();
            objOptions.Install = new IXVEVO.Driver.Tools.PrintManagementLib.InstallationOptions();
            if (!DuplicateQname)
                objOptions.Install.StrictQSwitch = false;
            else
                objOptions.Install.StrictQSwitch = true;
            powershellHelper = new PowerShellCommandGenerator(objOptions);
            return powershellHelper.QueueNameGenerator(DriverName);
        }

        public bool CreatePortHelper(InstallationOptions.PortTypes PortTypes, bool Offline = false)
        {
            Options objOptions = new Options();
            objOptions.Install = new IXVEVO.Driver.Tools.PrintManagementLib.InstallationOptions();
            if (PortTypes == InstallationOptions.PortTypes.Local)
                objOptions.Install.PortType = "Local";
            else if (PortTypes == InstallationOptions.PortTypes.TCP)
            {
                // TCP ports always set OfflineSwitch, and Offline only adds DisableSNMPEnable.
                // Local ports get neither flag and no address.
                objOptions.Install.OfflineSwitch = true;
                if (Offline)
                {
                    objOptions.DisableSNMPEnable = true;
                }
                objOptions.Install.PortType = "TCP";
                objOptions.Install.PortAddress = InstallationOptions.Address;
            }
            // The port name is set for every port type. For an enum value other than Local or TCP,
            // PortType is left unset.
            objOptions.Install.PortName = InstallationOptions.PortName;

            powershellHelper = new PowerShellCommandGenerator(objOptions);
            return powershellHelper.CreateNewPort();
        }

        public bool CheckValidAddress()
        {
            try
            {
                IPAddress[] iPAddresses = Dns.GetHostAddresses(InstallationOptions.Address);
                Ping PingSender = new Ping();
                // Only the first resolved address is pinged. An empty result makes ElementAt
                // throw, and the catch turns that into false, as it does for DNS errors.
                PingReply Reply = PingSender.Send(iPAddresses.ElementAt(0));

                if (Reply != null && Reply.Status == IPStatus.Success)
                {
                    logger.Info("Port Address entered: " + InstallationOptions.Address + " Ping status: Success");
                    return true;
                }
                else
                {
                    logger.Info("Port Address entered: " + InstallationOptions.Address + " Ping status: fail");
                    return false;
                }
            }
            catch (Exception ex)
            {
                logger.Error("Address validation failed." + ex);
                return false;
            }
        }

        public void SendTestPage()
        {
            Process objProcess = new Process();

            ProcessStartInfo objStartInfo = new ProcessStartInfo
            {
                WindowStyle = ProcessWindowStyle.Hidden,
                FileName = "rundll32.exe",
                Arguments = @"printui.dll PrintUIEntry /k /n""" + (InstallationOptions.SelectedPrinterName ?? string.Empty).Replace("\"", string.Empty) + @""""
            };
            objProcess.StartInfo = objStartInfo;
            // The process is not awaited, so a printui failure is not reported back.
            objProcess.Start();

        }
    }
}
