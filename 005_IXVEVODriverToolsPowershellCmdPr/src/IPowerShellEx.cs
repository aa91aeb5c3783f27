/*
 * Declares how PowerShell commands are run, singly or as a list, returning success as a bool and
 * output objects through out parameters.
 */
using System.Collections.ObjectModel;
using System.Management.Automation;
using System.Collections.Generic;

namespace IXVEVO.Driver.Tools.PowershellCmdProcessor
{
    public interface IPowerShellEx
    {
        bool VExecute(string command, bool continueOnError, out Collection<PSObject> result);

        bool VExecute(List<string> commands, bool continueOnError, out List<Collection<PSObject>> result);


    }

}
