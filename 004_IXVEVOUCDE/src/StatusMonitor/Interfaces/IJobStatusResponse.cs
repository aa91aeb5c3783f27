using System.Linq;

namespace IXVEVO.UCDE.StatusMonitor.Interfaces
{
    /// <summary>
    /// Defines the structure of the JSON that returns back from Delivery.
    /// </summary>
    public interface IJobStatusResponse
    {
        string jobId { get; }
        string jobName { get; }
        string printQueueName { get; }
        string userName { get; }
        string jobStatus { get; }
        string PrintTicket { get; }
        string printerUuid { get; }
        /// <summary>
        /// Cast to JobStatusPrinterState; only 3, 4 and 5 have names.
        /// </summary>
        int printerState { get; }  // int: see JobStatusConstants.JobStatusPrinterState
        string printerStateReason { get; }
        string printerIP { get; }
        string protocolUsed { get; }
        string hostName { get; }
        int responseCode { get; } // int: see JobStatusConstants.JobStatusResponse
        /// <summary>
        /// This is a bit mask, so more than one problem can be set at the same time; test each bit
        /// instead of comparing for equality.
        /// </summary>
        int statusCode { get; }  // int: see JobStatusConstants.IppStatusCodeFlagBit
    }
}
