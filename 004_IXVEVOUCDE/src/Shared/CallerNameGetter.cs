using System.Runtime.CompilerServices;

namespace IXVEVO.UCDE.Shared
{
    /// <summary>
    /// Gives the name of the member that calls it: inside a property getter, the property's name.
    /// </summary>
    public static class CallerNameGetter
    {
        public static string GetName([CallerMemberName] string callerName = "")
        {
            return callerName;
        }
    }
}
