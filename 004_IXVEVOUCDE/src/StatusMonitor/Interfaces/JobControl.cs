using System.Linq;
using System.Xml.Linq;

namespace IXVEVO.UCDE.StatusMonitor.Interfaces
{
    /// <summary>
    /// The argument carries the job fields; cancelReturn holds the result of a cancel.
    /// </summary>
    public delegate void JobControlEventHandler(IJobCotrolArgs controlArgs);

    //the monitor send this event when user cancel a job from the control panel
    public interface IJobControl
    {
        event JobControlEventHandler JobControlEvent;
        /// <summary>
        /// Sets cancelReturn on args to report whether the cancel succeeded.
        /// </summary>
        void DoCancel(IJobCotrolArgs args);
    }

    /// <summary>
    /// The interface cotrol job from Printer
    /// </summary>
    public interface IJobControlModel: IJobCotrolArgs
    {
        /// <summary>
        /// The IJobControl to report back to once the user has answered.
        /// </summary>
        IJobControl jobControlCallback { get; }
        void sendUserResponse();
    }

    public interface IJobCotrolArgs 
    {
        //delivery will need the cloudjob service to cancel the job
       
        string jobId { get; set; }
        string jobName { get; set; }
        string printQueueName { get; set; }
        string userName { get; set; }
        string jobStatus { get; set; }
        /// <summary>
        /// The print ticket is read through ptNamespaceMgr, so set both of them together.
        /// </summary>
        XElement PrintTicket { get; set; }

        //XmlNamespaceManager used to parse print ticket specifically by IXVEVO PrintTicket engine
        System.Xml.XmlNamespaceManager ptNamespaceMgr { get; set; }

        /// <summary>
        /// Written back after a cancel attempt; false until it is set.
        /// </summary>
        bool cancelReturn { get; set; }

        string printerIp { get; set; }


    }
}
