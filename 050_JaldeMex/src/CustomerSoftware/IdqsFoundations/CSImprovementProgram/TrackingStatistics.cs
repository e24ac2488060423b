/*
 * Gathers a snapshot of the local machine for the improvement program: hardware details through
 * WMI queries, the operating system and default web browser through WMI and the registry, and the
 * installed application names from the registry. Each public method builds its record type
 * independently, so callers may use them in any order. Every WMI query runs in its own guarded
 * block, so one failing query leaves the values gathered by the others in place. Each public
 * method returns null only when something outside those inner guards throws.
 */
namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSImprovementProgram
{
    using Microsoft.Win32;
    using JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Records;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Management;
    using System.Security;

    public static class TrackingStatistics
    {
        /// <summary>
        /// Retrieves the server hardware configuration.
        /// </summary>
        /// <returns>
        /// Returns a wrapped up HardwareConfiguration object, or null on failure.
        /// </returns>
        public static HardwareConfiguration RetrieveHardwareConfiguration()
        {
            long hardDriveTotalSpace = 0;
            long ramQuantity = 0;
            int processorCountLogical = 0;
            int processorCountPhysical = 0;
            int screenCount = 0;
            // Min starts at int.MaxValue and max at int.MinValue so the first parsed speed
            // replaces both; with speeds 2400 and 3000 the result is min 2400, max 3000. If no
            // speed parses, both keep these extreme starting values.
            int processorsFrequencyMin = int.MaxValue;
            int processorsFrequencyMax = int.MinValue;
            string computerBrand = String.Empty;
            List<string> processorsTypes = new List<string>();
            List<string> screenColorDepths = new List<string>();
            List<string> screenResolutions = new List<string>();

            try
            {
                try
                {
                    // A missing Manufacturer throws NullReferenceException, which is swallowed
                    // here; with several boards, the last one read wins.
                    using (ManagementObjectSearcher mosBaseboard = new ManagementObjectSearcher("Select * from Win32_BaseBoard"))
                    using (ManagementObjectCollection baseboardResults = mosBaseboard.Get())
                    foreach (ManagementObject queryObj in baseboardResults)
                    {
                        computerBrand = queryObj["Manufacturer"].ToString();
                    }
                }
                catch (ManagementException)
                {
                }
                catch (NullReferenceException)
                {
                }

                // A NullReferenceException from a missing property ends this loop early, but
                // counts and sums from processors already read are kept.
                try
                {
                    int intTemp;
                    using (ManagementObjectSearcher mosProcessor = new ManagementObjectSearcher("Select * from Win32_Processor"))
                    using (ManagementObjectCollection processorResults = mosProcessor.Get())
                    foreach (ManagementObject queryObj in processorResults)
                    {
                        // Concatenating a null property gives an empty string rather than
                        // throwing, so a missing Version still adds an entry.
                        processorsTypes.Add(queryObj["Name"] + " " + queryObj["Version"]);
                        if (Int32.TryParse(queryObj["MaxClockSpeed"].ToString(), out intTemp))
                        {
                            processorsFrequencyMin = Math.Min(intTemp, processorsFrequencyMin);
                        }
                        if (Int32.TryParse(queryObj["MaxClockSpeed"].ToString(), out intTemp))
                        {
                            processorsFrequencyMax = Math.Max(intTemp, processorsFrequencyMax);
                        }
                        // Only NumberOfCores is summed into the logical count, while the physical
                        // count adds one per Win32_Processor instance whether or not any property
                        // parsed.
                        if (Int32.TryParse(queryObj["NumberOfCores"].ToString(), out intTemp))
                        {
                            processorCountLogical += intTemp;
                        }
                        processorCountPhysical++;
                    }
                }
                catch (ManagementException)
                {
                }
                catch (NullReferenceException)
                {
                }

                try
                {
                    long drives;
                    using (ManagementObjectSearcher mosDrives = new ManagementObjectSearcher("SELECT * FROM Win32_DiskDrive"))
                    using (ManagementObjectCollection driveResults = mosDrives.Get())
                    foreach (ManagementObject queryObj in driveResults)
                    {
                        // Sizes of all disks are summed as reported; a disk whose Size does not
                        // parse adds nothing.
                        if (Int64.TryParse(queryObj["Size"].ToString(), out drives))
                        {
                            hardDriveTotalSpace += drives;
                        }
                    }
                }
                catch (ManagementException)
                {
                }
                catch (NullReferenceException)
                {
                }

                try
                {
                    long ram;
                    using (ManagementObjectSearcher mosRam = new ManagementObjectSearcher("Select * from CIM_PhysicalMemory"))
                    using (ManagementObjectCollection ramResults = mosRam.Get())
                    foreach (ManagementObject queryObj in ramResults)
                    {
                        // Capacities of all memory modules are summed; two modules reporting
                        // 4294967296 each give 8589934592.
                        if (Int64.TryParse(queryObj["Capacity"].ToString(), out ram))
                        {
                            ramQuantity += ram;
                        }
                    }
                }
                catch (ManagementException)
                {
                }
                catch (NullReferenceException)
                {
                }

                try
                {
                    using (ManagementObjectSearcher mosScreen = new ManagementObjectSearcher("Select * from CIM_PCVideoController"))
                    using (ManagementObjectCollection screenResults = mosScreen.Get())
                    foreach (ManagementObject queryObj in screenResults)
                    {
                        // Only controllers reporting both resolutions count as screens; horizontal
                        // 1920 and vertical 1080 become "1920x1080".
                        if (queryObj["CurrentHorizontalResolution"] != null
                            && queryObj["CurrentVerticalResolution"] != null)
                        {
                            screenCount++;
                            screenResolutions.Add(queryObj["CurrentHorizontalResolution"] + "x" + queryObj["CurrentVerticalResolution"]);
                            // The count and resolution are recorded before the depth is read, so a
                            // missing CurrentBitsPerPixel ends the loop with this controller
                            // already counted.
                            screenColorDepths.Add(queryObj["CurrentBitsPerPixel"].ToString());
                        }
                    }
                }
                catch (ManagementException)
                {
                }
                catch (NullReferenceException)
                {
                }

                HardwareConfiguration retval = new HardwareConfiguration
                {
                    ComputerBrand = computerBrand,
                    HardDriveTotalSpace = hardDriveTotalSpace,
                    ProcessorsFrequencyMax = processorsFrequencyMax,
                    ProcessorsFrequencyMin = processorsFrequencyMin,
                    ProcessorCountLogical = processorCountLogical,
                    ProcessorCountPhysical = processorCountPhysical,
                    RamQuantity = ramQuantity,
                    ScreenCount = screenCount,
                };

                // Collected lists are copied item by item into the record's collections after the
                // object initializer has run.
                foreach (string temp in processorsTypes)
                {
                    retval.ProcessorsType.Add(temp);
                }

                foreach (string temp in screenResolutions)
                {
                    retval.ScreenResolutions.Add(temp);
                }

                return retval;
            }
            catch (Exception)
            {
                // Any exception not caught by the per-query guards makes the whole result null
                // instead of a partial record.
                return null;
            }
        }
        
        /// <summary>
        /// Retrieves the server software configuration: operating system,
        /// service pack and default web browser.
        /// </summary>
        /// <returns>
        /// Returns a wrapped up SoftwareConfiguration object, or null on failure.
        /// </returns>
        public static SoftwareConfiguration RetrieveSoftwareConfiguration()
        {
            string OperatingSystem = string.Empty;
            string OperatingSystemSP = string.Empty;

            try
            {
                try
                {
                    using (ManagementObjectSearcher searcher =
                           new ManagementObjectSearcher("Select * from  CIM_OperatingSystem"))
                    using (ManagementObjectCollection osResults = searcher.Get())
                    foreach (ManagementObject os in osResults)
                    {
                        // The WMI Name is cut at the first '|'; if the name has no '|', IndexOf
                        // returns -1, Substring throws ArgumentOutOfRangeException, and the outer
                        // catch returns null.
                        OperatingSystem = os["Name"].ToString();
                        OperatingSystem = OperatingSystem.Substring(0, OperatingSystem.IndexOf('|'));

                        // Major 1 and minor 0 give "1.0"; null parts concatenate as empty, giving
                        // ".".
                        OperatingSystemSP = os["ServicePackMajorVersion"] + "." + os["ServicePackMinorVersion"];
                    }
                }
                catch (ManagementException)
                {
                }
                catch (NullReferenceException)
                {
                }

                SoftwareConfiguration retval = new SoftwareConfiguration
                {
                    OperatingSystem = OperatingSystem,
                    OperatingSystemSP = OperatingSystemSP,
                    WebBrowser = GetDefaultBrowser()
                };

                return retval;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Retrieves the list of installed applications. Application versions are not retrieved.
        /// </summary>
        /// <returns>
        /// Returns a wrapped up SoftwareList object, or null on failure.
        /// </returns>
        public static SoftwareList RetrieveSoftwareList()
        {
            try
            {
                SoftwareList result = new SoftwareList();

                // GetInstalledApplications swallows its own registry errors, so a failed read
                // yields an empty list here rather than null.
                IList<string> apps = GetInstalledApplications();
                foreach (string temp in apps)
                {
                    // Only names are stored; duplicate display names are kept as separate entries.
                    result.Applications.Add(new ApplicationDescription { Name = temp });
                }

                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the default browser from the registry.
        /// </summary>
        /// <returns>Returns browser name.</returns>
        private static string GetDefaultBrowser()
        {
            string name = string.Empty;
            RegistryKey regKey = null;

            try
            {
                //set the registry key we want to open
                regKey = Registry.ClassesRoot.OpenSubKey(@"HTTP\shell\open\command", false);

                if (regKey != null)
                {
                    // The key's default value is read and lowercased; a missing default value
                    // makes ToString throw NullReferenceException, leaving name empty.
                    name = regKey.GetValue(null).ToString().ToLower(CultureInfo.CurrentCulture);
                }

                // For a command such as "c:\apps\browser.exe" -- "%1", the text is cut before the
                // last ".exe", giving "c:\apps\browser, and the path step then leaves browser. If
                // ".exe" is absent, LastIndexOf gives -1 and Substring throws
                // ArgumentOutOfRangeException, caught as ArgumentException.
                if (!name.EndsWith("exe", StringComparison.CurrentCulture))
                {
                    // When the key is missing, name is empty, so this Substring throws and the
                    // method returns an empty string.
                    name = name.Substring(0, name.LastIndexOf(".exe", StringComparison.CurrentCulture));
                }

                //cut  off the path.
                if (name.Contains(@"\"))
                {
                    // Everything after the last backslash is kept, dropping the directory part of
                    // the path.
                    name = name.Substring(name.LastIndexOf(@"\") + 1);
                }

                //in case it has path seperated by a /
                if (name.Contains("/"))
                {
                    // Paths using forward slashes are trimmed the same way.
                    name = name.Substring(name.LastIndexOf("/") + 1);
                }
            }
            catch (ArgumentException)
            {
                //Guid handler not found
            }
            catch (NullReferenceException)
            {
                //Guid handler was found but was not an executable
            }
            catch (SecurityException)
            {
                //the current windows user does not have permission to access the folders
                name = "unavailable";
            }
            finally
            { //close the registry key.
                // The key is closed on every path, including after a caught exception.
                if (regKey != null)
                {
                    regKey.Close();
                }
            }

            return name;
        }

        private static IList<string> GetInstalledApplications()
        {
            IList<string> result = new List<string>();
            // Starts at the LocalMachine root so the finally block can tell whether a subkey was
            // actually opened.
            RegistryKey regKey = Registry.LocalMachine;

            try
            {
                // The key is opened read-only; if this throws SecurityException, regKey is still
                // the root and is not closed.
                regKey = regKey.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall", false);
                if (regKey != null)
                {
                    string[] subKeyNames = regKey.GetSubKeyNames();

                    for (int i = 0; i < subKeyNames.Length; ++i)
                    {
                        // OpenSubKey can return null for a subkey that cannot be opened; such
                        // entries are skipped, and using tolerates the null.
                        using (RegistryKey subKey = regKey.OpenSubKey(subKeyNames[i]))
                        if (subKey != null)
                        {
                            // The empty default means entries without a DisplayName yield "" and
                            // are filtered out.
                            string displayName = subKey.GetValue("DisplayName", "")
                                                       .ToString();
                            if (!String.IsNullOrEmpty(displayName))
                            {
                                result.Add(displayName);
                            }
                        }
                    }
                }
            }
            catch (SecurityException)
            {
            }
            catch (NullReferenceException)
            {
            }
            finally
            {
                // Only the opened Uninstall key is closed; the shared LocalMachine root is left
                // open.
                if (regKey != null && regKey != Registry.LocalMachine)
                {
                    regKey.Close();
                }
            }

            // On a caught exception, names gathered before it are still returned.
            return result;
        }
    }
}
