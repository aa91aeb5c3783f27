using System;

namespace IXVEVO.UCDE.Shared
{
    /// <summary>
    /// INVALID is 0, so a default or uninitialised value reads as INVALID rather than as a real
    /// calling type.
    /// </summary>
    public enum CallingTypeEnum
    {
        INVALID = 0,    //for invalid
        DESTINATION = 1,    //for destination
        DELIVERY = 2,       //for delivery
        DATACOLLECTION = 3  //for data collection
    }

    /// <summary>
    /// T is the type the command produces when Func is invoked; CommandKey pairs the command with
    /// one of the AppServiceCommandKey values.
    /// </summary>
    public interface IAppServiceCommand<T>
    {
        /// <summary>
        /// Identifier of the command
        /// </summary>
        string CommandKey { get; }

        /// <summary>
        /// This is under the assumption we must wait and fetch the result immediately.
        /// </summary>
        Func<T> Func { get; }
    }
}
