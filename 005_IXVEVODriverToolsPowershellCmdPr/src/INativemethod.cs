/*
 * Declares the native Windows calls the processor relies on: making a queue the default printer,
 * reading profile values from a section, and copying an INF into the driver store.
 */
using System.Text;

namespace IXVEVO.Driver.Tools.PowershellCmdProcessor
{
    public interface INativemethod
    {
        /// <summary>
        /// restore the default printer
        /// </summary>
        /// <param name="QueueName">queue name</param>
        /// <returns>true if success else false</returns>
        bool SetPrinterAsDefault(string QueueName);

        int GetPrivateProfileString(string InfSection,
            string identifier, string defaultValue,
            out StringBuilder InfOutput,
            int size,
            string filename);

        /// <summary>
        /// RequiredSize is passed by ref, so an implementation can report back the buffer length
        /// the destination INF name needs.
        /// </summary>
        bool CopyToDriverStore(string SourceInfFileName, string OEMSourceMediaLocation, Nativemethod.OemSourceMediaType OEMSourceMediaType, Nativemethod.OemCopyStyle CopyStyle, string DestinationInfFileName, int DestinationInfFileNameSize, ref int RequiredSize, string DestinationInfFileNameComponent);

    }
}
