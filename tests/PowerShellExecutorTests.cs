/*
 * Checks that the executor runs several commands in one session and returns one output collection
 * per command. It also checks that a failing command is run again in a second process, reported as
 * false and logged.
 */
using IXVEVO.Driver.Tools.Logger;
using IXVEVO.Driver.Tools.PowershellCmdProcessor;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Management.Automation;
using Xunit;

namespace Tests
{
    public class PowerShellExecutorTests
    {
        [Fact]
        public void RunsCommandsInProcessAndReturnsTheirOutput()
        {
            Host.Reset();
            // "$x = 20" gives an empty collection, yet the next command still sees $x, so index 1
            // holds 21 and the two-string array gives two objects at index 2.
            bool ok = new PowerShellExecutor().VExecute(new List<string> { "$x = 20", "$x + 1", "'a','b'" }, false, out List<Collection<PSObject>> result);
            Assert.True(ok);
            Assert.Equal(3, result.Count);
            Assert.Equal(21, (int)result[1][0].BaseObject);
            Assert.Equal(2, result[2].Count);
        }

        [Fact]
        public void FailingCommandRetriesOutOfProcessAndReportsFalse()
        {
            Host.Reset();
            string marker = Path.Combine(Host.Root, "runs.txt");
            // Each run appends its process ID to the marker file, so two different IDs show the
            // command ran twice in separate processes.
            string command = "Add-Content -Path '" + marker + "' -Value $PID; Write-Error 'boom-" + System.Guid.NewGuid() + "'";
            bool ok = new PowerShellExecutor().VExecute(command, false, out Collection<PSObject> result);
            Assert.False(ok);
            string[] pids = File.ReadAllLines(marker);
            Assert.Equal(2, pids.Length);
            Assert.NotEqual(pids[0], pids[1]);
            // "boom-" plus a 36-character GUID is 41 characters, so this finds this run's unique
            // error text in the log.
            Assert.Contains(command.Substring(command.IndexOf("boom-"), 41), File.ReadAllText(logger.LogFile));
        }
    }
}
