using System;
using Microsoft.Win32;

namespace IXVEVO.Driver.Tools.PowershellCmdProcessor
{
    /// <summary>
    /// The Interface IRegistryWrapper
    /// declare Registry member functions
    /// </summary>
    public interface IRegistryWrapper
    {
        /// <summary>
        /// GetValueNames
        /// </summary>
        /// <param name="hiveKey">
        /// Registry root key
        /// </param>
        /// <param name="strSubKey">
        /// Registry subkey
        /// </param>
        /// <returns>
        /// return value names
        /// </returns>
        string[] GetValueNames(RegistryKey hiveKey, string strSubKey);

        /// <summary>
        /// GetStringValue 
        /// </summary>
        /// <param name="hiveKey">
        /// Registry root key
        /// </param>
        /// <param name="strSubKey">
        /// Registry subkey
        /// </param>
        /// <param name="strValue">
        /// value names
        /// </param>
        /// <returns>
        /// return value data
        /// </returns>
        string GetStringValue(RegistryKey hiveKey, string strSubKey, string strValue);

    }

    /// <summary>
    /// One wrapper layer for REGLoader
    /// This class provides the interface to call the Registry functions
    /// </summary>
    public class RegistryWrapper : IRegistryWrapper
    {

        /// <summary>
        /// Constructor
        /// </summary>
        public RegistryWrapper()
        {

        }

        #region  IRegistryWrapper Member functions

        /// <summary>
        /// Function to Get all Value Names from subkey of Registry branches
        /// </summary>
        public string[] GetValueNames(RegistryKey hiveKey, string strSubKey)
        {
            // Every failure path below returns null instead of throwing, so callers must treat
            // null as "key missing, unreadable or failed" without a way to tell these apart.
            logger.Info("Get String value names from Registry");
            // Stays null until the key opens; a key with no values yields an empty array rather
            // than null.
            string[] strkeyValue = null;
            RegistryKey openReskey = null;

            // Exceptions such as a denied key or a disposed hive are caught and turned into a null
            // return.
            try
            {
                //Open the specified subkey, to enumerate the value name
                openReskey = hiveKey.OpenSubKey(strSubKey);

                // OpenSubKey returns null when the subkey does not exist, which is an expected
                // case here, not an exception.
                if (openReskey == null)
                {
                    logger.Error("Cannot open the specified sub-key");
                    return null;

                }
                else
                {
                    //Get the all value-name
                    strkeyValue = openReskey.GetValueNames();

                    if (strkeyValue == null)
                    {
                        logger.Error("Cannot Get the value names");
                        return null;

                    }
                }
            }
            catch (Exception e)
            {
                // Only the exception message is logged, so the stack trace is lost.
                logger.Error("",e.Message);
                return null;
            }
            finally
            {
                openReskey?.Close();
            }

            return strkeyValue;

        }//GetValueNames


        /// <summary>
        /// Function to Get String data of Registry branches
        /// </summary>
        public string GetStringValue(RegistryKey hiveKey, string strSubKey, string strValue)
        {
            logger.Info("Get String value data from Registry");
            // Held as object because GetValue can return a string, an int, a byte array or a
            // string array, depending on the value kind.
            Object resKeyValue = null;

            RegistryKey openReskey = null;

            try
            {
                //Open the specified subkey
                openReskey = hiveKey.OpenSubKey(strSubKey);

                if (openReskey == null)
                {
                    logger.Error("Cannot open the specified sub-key");
                    return null;

                }
                else
                {
                    //Get the value data under the specified subkey based on the value name
                    resKeyValue = openReskey.GetValue(strValue);

                    // GetValue returns null for a missing value name, so a missing value and an
                    // unopenable key both end as null.
                    if (resKeyValue == null)
                    {
                        logger.Error("Cannot Get the value data");
                        return null;

                    }
                }
            }
            catch (Exception e)
            {
                logger.Error("",e.Message);
                return null;
            }
            finally
            {
                openReskey?.Close();
            }

            // ToString keeps strings unchanged, but a DWORD gives its decimal text and a binary or
            // multi-string value gives only its type name, not its data.
            return resKeyValue.ToString();

        }//GetStringValue
        #endregion
    }
}
