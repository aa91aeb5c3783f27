using System;
using IXVEVO.UCDE.Shared;

namespace IXVEVO.UCDE.StatusMonitor
{
    /// <summary>
    /// 3 enums:
    ///             JobStatusResponse - enum. Use to indicate the response of each call to QuerySupportedCommand.
    ///             IppStatusCodeFlagBit - enum with [Flags]. 
    ///                                     bitwise flags for indicating printer's printerStateReason string 
    ///             JobStatusPrinterState - enum. The state of the printer.
    /// </summary>
    public static class JobStatusConstants
    {

        ///
        ///  Flags indicating printerStateReason string.
        ///  These bitwise flags can be used together.  e.g., serviceRequested | jammed
        ///
        [Flags]
        public enum IppStatusCodeFlagBit
        {
            /// <summary>
            /// none is 0, so testing HasFlag(none) is always true; check for it with == none.
            /// </summary>
            none = 0,
            /// <summary>
            /// Bit 0 (value 1) is never assigned; the flags start at 1 &lt;&lt; 1. For example,
            /// jammed | doorOpen = 1024 + 2048 = 3072.
            /// </summary>
            overduePreventMaint = (1 << 1),
            inputTrayEmpty = (1 << 2),
            outputFull = (1 << 3),
            outputNearFull = (1 << 4),
            markerSupplyMissing = (1 << 5),
            outputTrayMissing = (1 << 6),
            inputTrayMissing = (1 << 7),
            serviceRequested = (1 << 8),
            offline = (1 << 9),
            jammed = (1 << 10),
            doorOpen = (1 << 11),
            noToner = (1 << 12),
            lowToner = (1 << 13),
            noPaper = (1 << 14),
            /// <summary>
            /// The highest flag is 1 &lt;&lt; 15 = 32768, so every combination fits in the int
            /// statusCode.
            /// </summary>
            lowPaper = (1 << 15),
        };

        // Indicates different types of response.
        public enum JobStatusResponse
        {
            /// <summary>
            /// The numbers are fixed because responseCode carries them as a plain int.
            /// </summary>
            DeviceOK = 0,
            DeviceUnreachable = 1,
            DeviceError = 2,
            DriverError = 3,
            IppClientError = 4,
            CertWarning = 5
        }

        public enum JobStatusPrinterState
        {
            /// <summary>
            /// The states start at 3, so casting 0, 1 or 2 from printerState gives a value that
            /// matches none of the named members.
            /// </summary>
            Idle = 3,
            Processing = 4,
            Stopped = 5
        }
    }
}
