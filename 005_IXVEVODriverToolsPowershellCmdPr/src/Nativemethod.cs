/*
 * Wraps three Win32 calls as instance methods of INativemethod: setting the default printer
 * (winspool.drv), copying an INF into the driver store (setupapi.dll) and reading INF values
 * (kernel32). The copy and default-printer wrappers pass arguments straight through, while the INF
 * reader only reads the Manufacturer, MANUFACTURER and Strings sections.
 */
using IXVEVO.Driver.Tools.Logger;
using System;
using System.Runtime.InteropServices;
using System.Text;



namespace IXVEVO.Driver.Tools.PowershellCmdProcessor
{
    public class Nativemethod : INativemethod
    {

        //WIN API library to set a printer as default if needed as a part of the installation
        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool SetDefaultPrinter(string Name);

        /// <summary>
        /// With SetLastError set, Marshal.GetLastWin32Error gives the failure cause after a false
        /// return.
        /// </summary>
        [DllImport("setupapi.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        static extern bool SetupCopyOEMInf(string SourceInfFileName, string OEMSourceMediaLocation, OemSourceMediaType OEMSourceMediaType, OemCopyStyle CopyStyle, string DestinationInfFileName, int DestinationInfFileNameSize, ref int RequiredSize, string DestinationInfFileNameComponent);
        /// <summary>
        /// Passes arguments through unchanged and returns true on success; RequiredSize is written
        /// back by the native call.
        /// </summary>
        public bool CopyToDriverStore(string SourceInfFileName, string OEMSourceMediaLocation, OemSourceMediaType OEMSourceMediaType, OemCopyStyle CopyStyle, string DestinationInfFileName, int DestinationInfFileNameSize, ref int RequiredSize, string DestinationInfFileNameComponent)
        {
           return SetupCopyOEMInf(SourceInfFileName, OEMSourceMediaLocation, OEMSourceMediaType, CopyStyle, DestinationInfFileName, DestinationInfFileNameSize, ref RequiredSize, DestinationInfFileNameComponent);
        }

        [DllImport("kernel32", CharSet = CharSet.Unicode)]
        static extern int GetPrivateProfileString(string section,
        string key, string defaultValue, StringBuilder value,
        int size, string filePath);

        /// <summary>
        /// Returns the native count of characters copied, or -1 when the section is not one of the
        /// three allowed (case-sensitive) names, in which case InfOutput is an empty buffer. On an
        /// exception it returns -1 with InfOutput null. A negative size throws from the
        /// StringBuilder constructor, outside the try.
        /// </summary>
        public int GetPrivateProfileString(string InfSection, string identifier, string defaultValue, out StringBuilder InfOutput, int size, string filename)
        {
            // An out parameter must be assigned before the catch path returns.
            InfOutput = null;
            StringBuilder buffer = new StringBuilder(size);
            int val = -1;
            try
            {
                if (InfSection == InstallerConstants.CHALLIS_MANUFACTURER_SECTION ||
                    InfSection == InstallerConstants.UPD_MANUFACTURER_SECTION ||
                    InfSection == InstallerConstants.STRINGS_SECTION)
                {
                    // Passes the buffer capacity as the size; a value longer than the buffer is
                    // cut short.
                    val = GetPrivateProfileString(InfSection, identifier, defaultValue, buffer, buffer.Capacity, filename);
                }
            }
            catch (Exception e)
            {
                logger.Fatal("Error in getting private values from INF package :" + e.Message
                   , methodName: nameof(GetPrivateProfileString));
                return -1;
            }

            InfOutput = buffer;
            return val;
        }
        /// <summary>
        /// Values are passed unchanged as the CopyStyle flags and can be combined with |.
        /// </summary>
        public enum OemCopyStyle
        {
            SP_COPY_NEWER = 0x04,
            SP_COPY_NEWER_ONLY = 0x00010000,
            SP_COPY_OEMINF_CATALOG_ONLY = 0x00040000
        }

        public enum OemSourceMediaType
        {
            SPOST_NONE = 0,
            SPOST_PATH = 1,
            SPOST_URL = 2,
            SPOST_MAX = 3
        }

        /// <summary>
        /// Returns the winspool result, false on failure.
        /// </summary>
        public bool SetPrinterAsDefault(string QueueName)
        {
            return SetDefaultPrinter(QueueName);
        }



    }
}
