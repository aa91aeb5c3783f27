using IXVEVO.UCDE.Shared;
using System;
using System.Threading.Tasks;

namespace IXVEVO.UCDE.StatusMonitor.Interfaces
{
    /// <summary>
    /// JobStatusHandler.cs is to handle the respond of SetStatusSession (UCDE API) for each printer.
    /// Ask status monitor in the discovery stage.
    /// </summary>
    
    // EventHandler that handles the result when status monitor result returns for each printer.
    public delegate void JobStatusDeliveryEventHandler(IJobStatusEventArgs e);

    /// <summary>
    /// Raises JobStatusDeliveryEvent once for each printer whose status result comes back.
    /// </summary>
    public interface IJobStatusHandler
    {
        event JobStatusDeliveryEventHandler JobStatusDeliveryEvent;
        
        /// <summary>
        /// Main GMF DA needs to call the SetStatusSession before print it out and it will return a string to indicate the result
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        Task<string> SetStatusSession(IStatusArgument args);
    }
}
