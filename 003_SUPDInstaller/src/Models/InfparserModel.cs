using IXVEVO.Driver.Tools.Logger;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace SUPDInstaller.Models
{
    /// <summary>
    /// Reads the driver details from the driver's INF file, which is found next to the program.
    /// </summary>
    public class InfparserModel
    {
        /// <summary>
        /// Searches the parent of the working directory first, and the working directory only when
        /// the parent has no INF. It keeps names containing "hponedriver" but not "spd", compared
        /// in lower case. Several matches are joined with spaces, and no match gives an empty
        /// string. Any exception is logged and also gives an empty string.
        /// </summary>
        public string GetInfPath()
        {
            try
            {
                string[] colFiles;
                // Get the directory of the INF file
                colFiles = Directory.GetFiles(Path.Combine(currentDirectory, ".."), "*.inf");
                //Checking for the 'iShell'scenario,where the file is within the same directory as the executable
                if (colFiles.Length == 0)
                {
                    colFiles = Directory.GetFiles(currentDirectory, "*.inf");
                }
                // Exclude INF files containing "SPD"
                var filteredFiles = colFiles.Where(fileName => Path.GetFileName(fileName).ToLower().Contains("hponedriver") &&  !Path.GetFileName(fileName).ToLower().Contains("spd")).ToArray();

                // Join the file paths into a single string
                string fileNameStr = string.Join(" ", filteredFiles);
                logger.Info("Inf file path: " + fileNameStr, nameof(GetInfPath));
                return fileNameStr;
            }
            catch (Exception err)
            {
                logger.Error("Error in getting the Inf Path. " + err, nameof(GetInfPath));
                return string.Empty;
            }
        }

        /// <summary>
        /// For each keyword, in order, takes the first line that starts with it (ignoring case) and
        /// keeps the text between the first and second '='. A null or empty path returns an empty
        /// list. The fixed indexes 0, 1 and 4 used below rely on every earlier keyword having
        /// produced a value.
        /// </summary>
        public static List<string> ParseInfFile(string filePath)
        {
            logger.Info("Parsing INF: ");
            string[] keywordsToFind = new string[] {"CatalogFile", "%OEM%", "HPODPRINTERS", "HPODCOMPATIBLERINTERS", "DriverVer"};
            List<string> foundValues = new List<string>();
            if (!string.IsNullOrEmpty(filePath))
            {
                string[] lines = File.ReadAllLines(filePath);
                foreach (string keyword in keywordsToFind)
                {
                    string foundLine = lines.FirstOrDefault(l => l.StartsWith(keyword, StringComparison.OrdinalIgnoreCase));
                    if (foundLine != null)
                    {
                        string[] parts = foundLine.Split('=');
                        if (parts.Length >= 2)
                        {
                            string valueStr = parts[1].Trim();
                            foundValues.Add(valueStr);
                            // Extracting the Catlog file name
                            if (keyword.Equals("CatalogFile"))
                            {
                                // Extract and store digits after "V" in the value using regex
                                Match match = Regex.Match(foundValues[0], @"V\d+");
                                string digits = match.Value;
                                int index = foundValues.IndexOf(valueStr);
                                foundValues[index] = digits;
                            }
                            if (keyword.Equals("%OEM%"))
                            {
                                // Keeps the letters and digits right after "NT", e.g. "x.NTabc"
                                // gives "abc".
                                Match match = Regex.Match(foundValues[1], @"NT([a-zA-Z0-9]+)");
                                string PDLType = match.Groups[1].Value;
                                int index = foundValues.IndexOf(valueStr);
                                foundValues[index] = PDLType;
                            }
                            if (keyword.Equals("DriverVer"))
                            {
                                string inputString = valueStr;
                                // Find the index of the first comma
                                int commaIndex = inputString.IndexOf(',');

                                // Check if the comma was found and the input string contains data following the comma
                                if (commaIndex >= 0 && commaIndex < inputString.Length - 1)
                                {
                                    // Extract the substring containing the version number and date
                                    string versionAndDate = inputString.Substring(commaIndex + 1);
                                    // Store the version number in the foundValues List
                                    foundValues[4] = versionAndDate;
                                }
                            }
                        }
                    }
                }
                logger.Info("Data captured from the INF file: " + string.Join(", ", foundValues));
                return foundValues;
            }
            else
            {
                logger.Error("Unable to parse the Inf file");
                return foundValues;
            }
        }
        /// <summary>
        /// Captured when the instance is created. This is the process working directory, which need
        /// not be the executable's folder.
        /// </summary>
        string currentDirectory = Directory.GetCurrentDirectory();
    }
}
