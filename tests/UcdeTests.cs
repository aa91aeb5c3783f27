/*
 * Guards two shared definitions: every command key string must equal its property name, and a
 * combined job status value must split into exactly the expected flags.
 */
using IXVEVO.UCDE.Shared;
using IXVEVO.UCDE.StatusMonitor;
using System;
using System.Linq;
using System.Reflection;
using Xunit;

namespace Tests
{
    public class UcdeTests
    {
        [Fact]
        public void EveryCommandKeyEqualsItsPropertyName()
        {
            var properties = typeof(AppServiceCommandKey).GetNestedTypes()
                .SelectMany(t => t.GetProperties(BindingFlags.Public | BindingFlags.Static)).ToList();
            // Only public static properties of nested types are collected; NotEmpty keeps the loop
            // from passing with nothing checked.
            Assert.NotEmpty(properties);
            foreach (PropertyInfo p in properties)
                Assert.Equal(p.Name, p.GetValue(null));
            Assert.Equal("InPT", AppServiceCommandKey.Discovery.InPT);
        }

        [Fact]
        public void StatusCodeSplitsIntoItsFlags()
        {
            var code = (JobStatusConstants.IppStatusCodeFlagBit)3072;
            // none is excluded so it never counts as one of the split flags, and the expected
            // order follows Enum.GetValues.
            var flags = Enum.GetValues<JobStatusConstants.IppStatusCodeFlagBit>()
                .Where(f => f != JobStatusConstants.IppStatusCodeFlagBit.none && code.HasFlag(f)).ToArray();
            Assert.Equal(new[] { JobStatusConstants.IppStatusCodeFlagBit.jammed, JobStatusConstants.IppStatusCodeFlagBit.doorOpen }, flags);
        }
    }
}
