using System.Collections.Generic;

namespace IXVEVO.Driver.Tools.PowershellCmdProcessor
{
    public interface IPTHelper
    {
        /// <summary>
        /// Clean the PT folder
        /// </summary>
        bool CleanupPTFolder();

        /// <summary>
        /// Create the PT folder to cache
        /// </summary>
        /// <param name="CachePTFolderName"></param>
        string CreatePTFolder(string CachePTFolderName);

        /// <summary>
        /// Using the returned PT
        /// based on current json definition
        /// </summary>
        bool CachePrintCapability(string QueueName);

        /// <summary>
        /// Using the returned PT
        /// based on current json definition
        /// </summary>
        bool CachePTForQueue(string QueueName);

        /// <summary>
        /// Cache the returned PT
        /// Support antomation
        /// </summary>
        bool CachePTForQueue(Dictionary<string, Dictionary<string, string>> PrinterDict);

        /// <summary>
        /// Apply the returned PT
        /// based on current json definition
        /// </summary>
        bool ApplyPTOnQueue(string QueueName);

        /// <summary>
        /// Apoply the PT
        /// support automation
        /// </summary>
        bool ApplyPTOnQueue(Dictionary<string, Dictionary<string, string>> PrinterDict);

        /// <summary>
        /// Decides whether the PT cache folder is resolved against the current directory.
        /// </summary>
        bool InCurrentDirectory { get; set; }
    }
}
