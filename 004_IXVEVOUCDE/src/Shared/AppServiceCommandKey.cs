/*
 * Groups the string keys for app-service commands into nested static classes by area: Discovery,
 * Delivery, DeviceInfo, PrivatePickup and SupportedCommand. None of the classes holds state or
 * caches a value, so each property getter produces its string anew on every read. Delivery's
 * getters return fixed literals that spell out each property's own name. The getters in every
 * other nested class instead return whatever CallerNameGetter.GetName yields, so those keys depend
 * on that helper and not on text written in this file.
 */
using System.Runtime.CompilerServices;

namespace IXVEVO.UCDE.Shared
{
    public static class AppServiceCommandKey
    {
        /// <summary>
        /// No Discovery key is written as a literal; each getter hands back the result of a fresh
        /// CallerNameGetter.GetName call.
        /// </summary>
        public static class Discovery
        {
            public static string InPT
            {
                get
                {
                    // GetName runs again on every read of InPT, so two reads each make their own
                    // call rather than sharing a stored string.
                    return CallerNameGetter.GetName();
                }
            }

            public static string OutPT
            {
                get
                {
                    return CallerNameGetter.GetName();
                }
            }

            /// <summary>
            /// Has the same property name as Delivery.EnvironmentInfo, but the two keys come from
            /// different places: this one through CallerNameGetter, that one as the literal
            /// "EnvironmentInfo".
            /// </summary>
            public static string EnvironmentInfo
            {
                get
                {
                    return CallerNameGetter.GetName();
                }
            }

            public static string IsSaveCurrentValue
            {
                get
                {
                    return CallerNameGetter.GetName();
                }
            }

            public static string DialogResult
            {
                get
                {
                    return CallerNameGetter.GetName();
                }
            }

            public static string Token
            {
                get
                {
                    return CallerNameGetter.GetName();
                }
            }

            public static string LocalFolderPath
            {
                get
                {
                    return CallerNameGetter.GetName();
                }
            }
        }

        /// <summary>
        /// Every Delivery key is a hard-coded literal identical to its property name. Renaming a
        /// property here therefore leaves its key text unchanged; the literal has to be edited as
        /// well to change the key.
        /// </summary>
        public static class Delivery
        {
            public static string PORT
            {
                get
                {
                    // The key is spelled in capitals exactly as the property name PORT, unlike the
                    // mixed-case literals that follow.
                    return "PORT";
                }
            }

            public static string EnvironmentInfo
            {
                get
                {
                    return "EnvironmentInfo";
                }
            }

            public static string TimeStamp
            {
                get
                {
                    return "TimeStamp";
                }
            }
            public static string JobID
            {
                get
                {
                    return "JobID";
                }
            }
            public static string JobName
            {
                get
                {
                    return "JobName";
                }
            }
            public static string JobUniqueID
            {
                get
                {
                    return "JobUniqueID";
                }
            }
            public static string Location
            {
                get
                {
                    return "Location";
                }
            }
            public static string SaveCloudJob
            {
                get
                {
                    return "SaveCloudJob";
                }
            }
            public static string SourceFile
            {
                get
                {
                    return "SourceFile";
                }
            }
            public static string PackageComplete
            {
                get
                {
                    return "PackageComplete";
                }
            }
            public static string PackageFilePath
            {
                get
                {
                    return "PackageFilePath";
                }
            }
            public static string JobStatusMonitor
            {
                get
                {
                    return "JobStatusMonitor";
                }
            }
            public static string JobTelemetry
            {
                get
                {
                    return "JobTelemetry";
                }
            }
            /// <summary>
            /// Last Delivery key; like the others, it returns its own property name as a constant
            /// string.
            /// </summary>
            public static string DeliveryResult
            {
                get
                {
                    return "DeliveryResult";
                }
            }
        }

        /// <summary>
        /// Holds a single key, obtained through CallerNameGetter like the Discovery keys.
        /// </summary>
        public static class DeviceInfo
        {
            public static string PT
            {
                get
                {
                    return CallerNameGetter.GetName();
                }
            }
        }

        /// <summary>
        /// All nine PrivatePickup keys are obtained through CallerNameGetter; none is a literal.
        /// </summary>
        public static class PrivatePickup
        {
            /// <summary>
            /// Shares the name PT with DeviceInfo.PT, and both getters make the same GetName call.
            /// </summary>
            public static string PT
            {
                get
                {
                    return CallerNameGetter.GetName();
                }
            }
            public static string PrinterUuid
            {
                get
                {
                    return CallerNameGetter.GetName();
                }
            }
            public static string IsTargetChanged
            {
                get
                {
                    return CallerNameGetter.GetName();
                }
            }
            public static string Mode
            {
                get
                {
                    return CallerNameGetter.GetName();
                }
            }
            public static string PrivateOptionVisible
            {
                get
                {
                    return CallerNameGetter.GetName();
                }
            }
            public static string PrivateOptionEnable
            {
                get
                {
                    return CallerNameGetter.GetName();
                }
            }
            public static string PrivateOptionInitialValue
            {
                get
                {
                    return CallerNameGetter.GetName();
                }
            }
            public static string IsOptimizeRequired
            {
                get
                {
                    return CallerNameGetter.GetName();
                }
            }
            public static string Role
            {
                get
                {
                    return CallerNameGetter.GetName();
                }
            }
        }

        /// <summary>
        /// Holds one key, CommandName, fetched through CallerNameGetter on every read like the keys
        /// above.
        /// </summary>
        public static class SupportedCommand
        {
            public static string CommandName
            {
                get
                {
                    return CallerNameGetter.GetName();
                }
            }
        }
    }
}
