/*
 * Event data that pairs a job status response with a job-control callback.
 */
namespace IXVEVO.UCDE.StatusMonitor.Interfaces
{
    public interface IJobStatusEventArgs
    {
        IJobStatusResponse jobStatusResponsetData { get; }
        IJobControl jobControlCallback { get; }
    }
}
