// Stand-in: the state folder of the fake Windows print host (see shared HOST.md layout).
using System;
using System.IO;

namespace System.Printing
{
    /// <summary>The folder that holds the fake host's whole state: $PRINTHOST_ROOT, else &lt;temp&gt;/printhost.</summary>
    public static class HostState
    {
        public static string Root
        {
            get
            {
                string root = Environment.GetEnvironmentVariable("PRINTHOST_ROOT");
                return string.IsNullOrEmpty(root) ? Path.Combine(Path.GetTempPath(), "printhost") : root;
            }
        }

        public static string PrinterFolder(string queue) => Path.Combine(Root, "printers", queue);
    }
}
