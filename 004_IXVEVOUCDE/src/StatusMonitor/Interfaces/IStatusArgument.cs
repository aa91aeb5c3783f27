namespace IXVEVO.UCDE.StatusMonitor.Interfaces
{
    /// <summary>
    /// The argument that IJobStatusHandler.SetStatusSession takes for one printer.
    /// </summary>
    public interface IStatusArgument
    {
    }
}
