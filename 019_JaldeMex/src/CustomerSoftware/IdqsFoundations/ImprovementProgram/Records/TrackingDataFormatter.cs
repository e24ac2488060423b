using System;
using System.Collections.Generic;
using System.Text;
using System.Globalization;
using System.IO;


namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Records
{
    /// <summary>
    /// Format
    /// </summary>
    public static class TrackingDataFormatter
    {
        #region Attributes

        /// <summary>
        /// Records are split on the current machine's newline, so text written on a platform with a
        /// different newline does not split back into fields.
        /// </summary>
        private static readonly string LineSeparator = System.Environment.NewLine;

        /// <summary>
        /// Format version barrel.
        /// </summary>
        public const string Version = "1.0";

        /// <summary>
        /// Resolutions and processor types are joined with this character, and the readers split on
        /// a literal ';', so the two must stay equal.
        /// </summary>
        private const char ValueSeparator = ';';

        #endregion


        #region Methods

        #region Activation Formatter

        /// <summary>
        /// Format activation.
        /// </summary>
        /// <param name="activation">Activation.</param>
        /// <returns>Activation data.</returns>
        public static string FormatApplicationActivation(ApplicationActivation activation)
        {
            if (activation == null) 
            {
                return string.Empty;
            }

            // A null key is written as an empty string so the record still carries its prefix.
            return string.Format(CultureInfo.CurrentCulture, "ApplicationActivation: {0}", activation.ActivationKey == null ? string.Empty : activation.ActivationKey);
        }


        /// <summary>
        /// Retrieves application activation
        /// </summary>
        /// <param name="value">value to retrieve the activation.</param>
        /// <param name="formatVersion">format version</param>
        /// <returns>Application activation</returns>
        public static ApplicationActivation RetrieveApplicationActivation(string value, string formatVersion)
        {
            // A fresh activation is returned on null input or a different format version, never
            // null.
            ApplicationActivation activation = new ApplicationActivation();
            // Check parameter
            if ((value != null) && (formatVersion == Version)) 
            {
                // Retrieve data
                string activationKey = value.Replace("ApplicationActivation: ", string.Empty).Trim();
                // Save data
                if (string.IsNullOrEmpty(activationKey) == false)
                {
                    // An empty key leaves ActivationKey unset rather than storing an empty string.
                    activation.ActivationKey = activationKey;
                }
            }

            return activation;
        }

        #endregion


        #region Application Error Formatter

        /// <summary>
        /// Format application error.
        /// </summary>
        /// <param name="errorMessage">Error message.</param>
        /// <param name="stackTrace">Stack trace.</param>
        /// <param name="additionInformation">Additional informations.</param>
        /// <returns>Formatted data.</returns>
        public static string FormatApplicationError(string errorMessage, string stackTrace, string additionInformation)
        {
            StringBuilder errorData = new StringBuilder();
            // Each of the three parts ends with a newline; a stack trace may hold newlines of its
            // own, so the reader takes the first line as the message and the last as the
            // information.
            errorData.AppendLine(errorMessage);
            errorData.AppendLine(stackTrace);
            errorData.AppendLine(additionInformation);

            return errorData.ToString();
        }
        
        /// <summary>
        /// Retrieves application error.
        /// </summary>
        /// <param name="value">Error value.</param>
        /// <param name="formatVersion">Format version.</param>
        /// <returns>Application error.</returns>
        public static ErrorDescription RetrieveApplicationError(string value, string formatVersion)
        {
            ErrorDescription errorDescription = new ErrorDescription();
            // Check parameter.
            if (formatVersion == Version)
            {
                // Retrieve data.
                // The trailing newline is dropped, so the lines between the first and the last
                // are the stack trace, however many there are.
                string[] values = (value.EndsWith(LineSeparator, StringComparison.Ordinal) ? value.Substring(0, value.Length - LineSeparator.Length) : value).Split(new string[] { LineSeparator }, StringSplitOptions.None);
                if (values.Length >= 3)
                {
                    errorDescription.Message = values[0];
                    errorDescription.StackTrace = string.Join(LineSeparator, values, 1, values.Length - 2);
                    errorDescription.Information = values[values.Length - 1];
                }
            }

            return errorDescription;
        }

        #endregion


        #region Application Session Formatter

        /// <summary>
        /// Format application session.
        /// </summary>
        /// <param name="applicationSession">Application session.</param>
        /// <returns>Session data.</returns>
        public static string FormatApplicationSession(ApplicationSession applicationSession)
        {
            if (applicationSession == null)
            {
                return string.Empty;
            }

            StringBuilder sessionData = new StringBuilder();
            // Layout is "ApplicationSession: Event ; Id !!" followed by the parameters; the reader
            // splits on ';' and "!!", so the event name and id must not hold those.
            sessionData.Append(string.Format(CultureInfo.CurrentCulture, "ApplicationSession: {0} ; {1} !!", applicationSession.SessionEvent.ToString(), applicationSession.SessionId));

            sessionData.Append(applicationSession.EventParameters == null ? string.Empty : applicationSession.EventParameters);
            return sessionData.ToString();
        }

        /// <summary>
        /// Retrieves application session.
        /// </summary>
        /// <param name="value">Session value.</param>
        /// <param name="formatVersion">Format version.</param>
        /// <returns></returns>
        public static ApplicationSession RetrieveApplicationSession(string value, string formatVersion)
        {
            ApplicationSession session = new ApplicationSession();
            // Unknown is the result whenever the input cannot be read.
            session.SessionEvent = ApplicationSessionEventKind.Unknown;

            // Check parameter.
            if ((value != null) && (formatVersion == Version))
            {
                // Retrieve data.
                string[] separator = new string[] { ";", "!!" };
                string[] sessionIdentification = value.Replace("ApplicationSession: ", string.Empty).Split(separator, StringSplitOptions.None);
                if (sessionIdentification.Length >= 2) 
                {
                    // A bad event name or id is ignored, so the event may already be set while the
                    // id keeps its default.
                    try
                    {
                        session.SessionEvent = (ApplicationSessionEventKind)Enum.Parse(typeof(ApplicationSessionEventKind), sessionIdentification[0].Trim());
                        session.SessionId = new Guid(sessionIdentification[1].Trim());
                    }
                    catch (Exception)
                    {
                        //catch exception but do nothing. 
                    }
                }

                // Save data.
                string parameters = value.IndexOf("!!") >= 0 ? value.Substring(value.IndexOf("!!")) : string.Empty;
                // All "!!" markers are removed, so parameters that contain "!!" lose them when
                // read back.
                session.EventParameters = parameters.Replace("!!", string.Empty);
            }

            return session;
        }

        #endregion


        #region File

        /// <summary>
        /// Format file.
        /// </summary>
        /// <param name="identifier">Identifier.</param>
        /// <param name="fileInfo">File to format</param>
        /// <returns>File formatted.</returns>
        public static string FormatFile(string identifier, FileSystemInfo fileInfo)
        {
            StringBuilder fileData = new StringBuilder();
            // The identifier line is always written; content and name follow only when the file
            // can be read.
            fileData.AppendLine(identifier);

            if (File.Exists(fileInfo.FullName))
            {
                try
                {
                    // Content is written before the name because the reader expects content on the
                    // second line and name on the third.
                    fileData.AppendLine(TrackingDataFormatter.EncodeFileToBase64(fileInfo.FullName));
                    fileData.AppendLine(fileInfo.Name);
                }
                catch (IOException)
                {
                }
                catch (ArgumentException)
                {
                }
                catch (System.Security.SecurityException)
                {
                }           
            }

            return fileData.ToString();
        }


        /// <summary>
        /// Encode File to Base64.
        /// </summary>
        /// <param name="fileName">File name.</param>
        /// <returns></returns>
        public static string EncodeFileToBase64(string fileName)
        {
            FileStream fstream = null;
            // Open the file in a stream
            try
            {
                // The file is opened with the default share mode, so a file held open for writing
                // by another process fails here and yields an empty string.
                fstream = File.Open(fileName, FileMode.Open, FileAccess.Read);

                // Create the byte array for the encoding
                byte[] filebytes = new byte[fstream.Length];

                // Read the file into the byte array
                int bytesRead = fstream.Read(filebytes, 0, (int)(fstream.Length));
                fstream.Close();
                // Encode it!
                return System.Convert.ToBase64String(filebytes, 0, bytesRead);
            }
            catch (Exception)
            {
            }
            if (fstream != null)
            {
                fstream.Close();
            }

            return string.Empty;
        }


        /// <summary>
        /// Retrieve file
        /// </summary>
        /// <param name="value">Value to retrieve the file.</param>
        /// <param name="formatVersion">Format version to use.</param>
        /// <returns>File</returns>
        public static FileDescription RetrieveFile(string value, string formatVersion)
        {
            FileDescription fileDescription = new FileDescription();
            // Check parameter
            if (formatVersion == Version)
            {
                // Retrieve data
                string[] valuesWithoutName = value.Split(new string[] { LineSeparator }, 4, StringSplitOptions.None);
                // An identifier and content with no name give two pieces; a later three-piece
                // match overwrites these values.
                if (valuesWithoutName.Length == 2)
                {
                    fileDescription.Identifier = valuesWithoutName[0];
                    fileDescription.Content = valuesWithoutName[1];
                }

                string[] valuesWithName = value.Split(new string[] { LineSeparator }, 4, StringSplitOptions.None);
                if (valuesWithName.Length >= 3)
                {
                    fileDescription.Identifier = valuesWithName[0];
                    fileDescription.Content = valuesWithName[1];
                    fileDescription.Name = valuesWithName[2];
                }
            }

            return fileDescription;
        }
        #endregion


        #region Function Call

        /// <summary>
        /// Format function call start.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="parameters">Parameters.</param>
        /// <returns>Function data.</returns>
        public static string FormatFunctionCall(string name, string parameters)
        {
            string functionData = string.Empty;
            if (name != null)
            {
                functionData += name;
                if (parameters != null) 
                {
                    functionData += string.Format(CultureInfo.CurrentCulture, "({0})", parameters);
                }
            }
            return functionData;
        }


        /// <summary>
        /// Retrieves function call starts.
        /// </summary>
        /// <param name="value">Start value.</param>
        /// <param name="formatVersion">Format version.</param>
        /// <returns>Function start.</returns>
        public static FunctionDescription RetrieveFunctionCall(string value, string formatVersion)
        {
            FunctionDescription functionDescription = new FunctionDescription();
            // Check parameter.
            if (formatVersion == Version)
            {
                // Every ')' is removed and the text is split on '(', so parameters that hold
                // parentheses are cut at the first nested '('.
                string[] valueData = value.Replace(")", string.Empty).Split('(');
                if (valueData.Length >= 2)
                {
                    functionDescription.Name = valueData[0];
                    functionDescription.Parameters = valueData[1];
                }
            }

            return functionDescription;
        }


        /// <summary>
        /// Format function call ends.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="result">Result.</param>
        /// <returns>Function data.</returns>
        public static string FormatFunctionCallEnd(string name, string result)
        {
            string functionData = string.Empty;
            if (name != null)
            {
                functionData += name;
                if (result != null)
                {
                    functionData += string.Format(CultureInfo.CurrentCulture, " -> {0}", result);
                }
            }
            return functionData;
        }


        /// <summary>
        /// Retrieves function call ends.
        /// </summary>
        /// <param name="value">End value.</param>
        /// <param name="formatVersion">Format version.</param>
        /// <returns>Function end.</returns>
        public static FunctionDescription RetrieveFunctionCallEnd(string value, string formatVersion)
        {
            FunctionDescription functionDescription = new FunctionDescription();
            // Check parameter.
            if (formatVersion == Version)
            {
                try
                {
                    // Only the first " -> " separates the name; later arrows stay in the result.
                    string[] valueData = value.Split(new string[] { " -> " }, 2, StringSplitOptions.None);
                    if (valueData.Length >= 2)
                    {
                        functionDescription.Name = valueData[0];
                        functionDescription.Result = valueData[1];
                    }
                }
                catch (ArgumentException)
                {
                }
            }

            return functionDescription;
        }


        /// <summary>
        /// Format function duration.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <param name="duration">Duration.</param>
        /// <returns>Function data.</returns>
        public static string FormatFunctionDuration(string name, int duration)
        {
            try
            {
                if (name != null)
                {
                    // For example, "Load" with 120 is written as "Load:120 ms"; the reader removes
                    // " ms" and splits on ':', so a name containing ':' breaks the duration.
                    return string.Format(CultureInfo.CurrentCulture, "{0}:{1} ms", name, duration);
                }
            }
            catch (ArgumentException)
            {
            }
            catch (FormatException)
            {
            }

            return string.Empty;
        }


        /// <summary>
        /// Retrieves function duration.
        /// </summary>
        /// <param name="value">Duration value.</param>
        /// <param name="formatVersion">Format version.</param>
        /// <returns>Function duration.</returns>
        public static FunctionDescription RetrieveFunctionDuration(string value, string formatVersion)
        {
            FunctionDescription functionDescription = new FunctionDescription();
            // Check parameter.
            if (formatVersion == Version)
            {
                try
                {
                    string[] valueData = value.Replace(" ms", string.Empty).Split(':');
                    if (valueData.Length >= 2)
                    {
                        functionDescription.Name = valueData[0];

                        // Read duration.
                        int duration;
                        // A duration that cannot be parsed leaves Duration at zero.
                        if (int.TryParse(valueData[1], out duration))
                        {
                            functionDescription.Duration = duration;
                        }
                    }
                }
                catch (ArgumentException)
                {
                }
            }

            return functionDescription;
        }
        #endregion

        
        #region Hardware

        /// <summary>
        /// Format configuration hardware.
        /// </summary>
        /// <param name="hardwareConfiguration">Hardware configuration.</param>
        /// <returns>Hardware configuration formatted.</returns>
        public static string FormatHardwareConfiguration(HardwareConfiguration hardwareConfiguration)
        {
            string hardwareConfigurationContent;
            try
            {
                StringBuilder content = new StringBuilder();
                // The field order must match the indexes in RetrieveHardwareConfiguration, which
                // reads the drive space first, the brand second and so on up to the processor
                // types.
                content.AppendLine(hardwareConfiguration.HardDriveTotalSpace.ToString(CultureInfo.CurrentCulture));
                content.AppendLine(hardwareConfiguration.ComputerBrand);
                content.AppendLine(hardwareConfiguration.ProcessorCountLogical.ToString(CultureInfo.CurrentCulture));
                content.AppendLine(hardwareConfiguration.ProcessorCountPhysical.ToString(CultureInfo.CurrentCulture));
                content.AppendLine(hardwareConfiguration.ProcessorsFrequencyMax.ToString(CultureInfo.CurrentCulture));
                content.AppendLine(hardwareConfiguration.ProcessorsFrequencyMin.ToString(CultureInfo.CurrentCulture));
                content.AppendLine(hardwareConfiguration.RamQuantity.ToString(CultureInfo.CurrentCulture));
                // ScreenSizes are not written, so they never survive a round trip.
                content.AppendLine(hardwareConfiguration.ScreenCount.ToString(CultureInfo.CurrentCulture));
                for (int i = 0; i < hardwareConfiguration.ScreenResolutions.Count; i++)
                {
                    if (i == 0)
                    {
                        // For example, two resolutions are written as one line such as
                        // "1920x1080;1280x1024".
                        content.Append(hardwareConfiguration.ScreenResolutions[0]);
                    }
                    else
                    {
                        content.Append(ValueSeparator + hardwareConfiguration.ScreenResolutions[i]);
                    }
                }
                // With no resolutions no line is written, so the processor-type line moves up into
                // the resolutions slot when read back.
                if (hardwareConfiguration.ScreenResolutions.Count > 0)
                {
                    content.AppendLine();
                }
                for (int i = 0; i < hardwareConfiguration.ProcessorsType.Count; i++)
                {
                    if (i == 0)
                    {
                        content.Append(hardwareConfiguration.ProcessorsType[0]);
                    }
                    else
                    {
                        content.Append(ValueSeparator + hardwareConfiguration.ProcessorsType[i]);
                    }
                }
                if (hardwareConfiguration.ProcessorsType.Count > 0)
                {
                    content.AppendLine();
                }
                hardwareConfigurationContent = content.ToString();
            }
            catch (NullReferenceException)
            {
                hardwareConfigurationContent = string.Empty;
            }
            catch (ArgumentNullException)
            {
                hardwareConfigurationContent = string.Empty;
            }

            return hardwareConfigurationContent;
        }


        /// <summary>
        /// Retrieves hardware configuration.
        /// </summary>
        /// <param name="value">Value to retrieve.</param>
        /// <param name="formatVersion">Format version to use.</param>
        /// <returns>Hardware configuration</returns>
        public static HardwareConfiguration RetrieveHardwareConfiguration(string value, string formatVersion)
        {
            HardwareConfiguration hardwareConfiguration = new HardwareConfiguration();
            // Check parameter.
            if (formatVersion == Version)
            {
                try
                {
                    // Retrieve data.
                    string[] values = value.Split(new string[] { LineSeparator }, 11, StringSplitOptions.None);
                    // Ten fields are required, so a record with an empty resolution or type list
                    // is not read at all.
                    if (values.Length >= 10)
                    {
                        long hardDriveTotalSpace;
                        int count;
                        if (long.TryParse(values[0], out hardDriveTotalSpace))
                        {
                            hardwareConfiguration.HardDriveTotalSpace = hardDriveTotalSpace;
                        }
                        hardwareConfiguration.ComputerBrand = values[1];
                        if (int.TryParse(values[2], out count))
                        {
                            hardwareConfiguration.ProcessorCountLogical = count;
                        }
                        if (int.TryParse(values[3], out count))
                        {
                            hardwareConfiguration.ProcessorCountPhysical = count;
                        }
                        int frequeny;
                        if (int.TryParse(values[4], out frequeny))
                        {
                            hardwareConfiguration.ProcessorsFrequencyMax = frequeny;
                        }
                        if (int.TryParse(values[5], out frequeny))
                        {
                            hardwareConfiguration.ProcessorsFrequencyMin = frequeny;
                        }
                        long ram;
                        if (long.TryParse(values[6], out ram))
                        {
                            hardwareConfiguration.RamQuantity = ram;
                        }
                        if (int.TryParse(values[7], out count))
                        {
                            hardwareConfiguration.ScreenCount = count;
                        }
                        // Empty entries are kept here, unlike the processor types, so an empty
                        // resolution line adds one empty string.
                        string[] screenResolutions = values[8].Split(';');
                        foreach (string screenResolution in screenResolutions)
                        {
                            hardwareConfiguration.ScreenResolutions.Add(screenResolution);
                        }

                        string[] types = values[9].Split(';');
                        foreach (string type in types)
                        {
                            if (type.Length > 0)
                            {
                                hardwareConfiguration.ProcessorsType.Add(type);
                            }
                        }
                    }
                }
                catch (ArgumentException)
                {
                }
            }

            return hardwareConfiguration;
        }

        #endregion


        #region Software Configuration

        /// <summary>
        /// Format software configuration.
        /// </summary>
        /// <param name="softwareConfiguration">Software configuration.</param>
        /// <returns>Software configuration formatted.</returns>
        public static string FormatSoftwareConfiguration(SoftwareConfiguration softwareConfiguration)
        {
            string softwareConfigurationContent;
            try
            {
                StringBuilder content = new StringBuilder();
                // Written as "OS name : sp" and "Browser name"; the reader strips the leading "OS"
                // and "Browser" tags.
                content.AppendLine(string.Format(CultureInfo.CurrentCulture, "OS {0} : {1}", softwareConfiguration.OperatingSystem, softwareConfiguration.OperatingSystemSP));
                content.AppendLine(string.Format(CultureInfo.CurrentCulture, "Browser {0}", softwareConfiguration.WebBrowser));

                softwareConfigurationContent = content.ToString();
            }
            catch (NullReferenceException)
            {
                softwareConfigurationContent = string.Empty;
            }
            catch (ArgumentNullException)
            {
                softwareConfigurationContent = string.Empty;
            }

            return softwareConfigurationContent;
        }

        /// <summary>
        /// Retrieves software configuration.
        /// </summary>
        /// <param name="value">Value to retrieve.</param>
        /// <param name="formatVersion">Format version to use.</param>
        /// <returns>Software configuration</returns>
        public static SoftwareConfiguration RetrieveSoftwareConfiguration(string value, string formatVersion)
        {
            SoftwareConfiguration softwareConfiguration = new SoftwareConfiguration();
            // Check parameter.
            if (formatVersion == Version)
            {
                try
                {
                    // Retrieve data.
                    string[] operatingSystemValues = (value.StartsWith("OS", StringComparison.Ordinal) ? value.Substring(2) : value).Split(new string[] { LineSeparator }, 2, StringSplitOptions.None);
                    if (operatingSystemValues.Length >= 2)
                    {
                        // An operating system name that contains ':' splits in the wrong place.
                        string[] operatingSystems = operatingSystemValues[0].Split(':');
                        if (operatingSystems.Length >= 2)
                        {
                            softwareConfiguration.OperatingSystem = operatingSystems[0].Trim();
                            softwareConfiguration.OperatingSystemSP = operatingSystems[1].Trim();
                        }

                        softwareConfiguration.WebBrowser = (operatingSystemValues[1].StartsWith("Browser", StringComparison.Ordinal) ? operatingSystemValues[1].Substring(7) : operatingSystemValues[1]).Trim();
                    }
                }
                catch (ArgumentException)
                {
                }
            }

            return softwareConfiguration;
        }
        #endregion


        #region Software List

        /// <summary>
        /// Format software list.
        /// </summary>
        /// <param name="softwareList">Software list.</param>
        /// <returns>Software list formatted.</returns>
        public static string FormatSoftwareList(SoftwareList softwareList)
        {
            StringBuilder content = new StringBuilder();
            // A null softwareList throws here; this method has no catch.
            foreach (ApplicationDescription application in softwareList.Applications) 
            {
                if (application != null)
                {
                    content.AppendLine(application.ToString());
                }
            }
            return content.ToString();
        }

        /// <summary>
        /// Retrieves software list.
        /// </summary>
        /// <param name="value">Value to retrieve.</param>
        /// <param name="formatVersion">Format version to use.</param>
        /// <returns>Software list</returns>
        public static SoftwareList RetrieveSoftwareList(string value, string formatVersion)
        {
            SoftwareList softwareList = new SoftwareList();
            // Check parameter.
            if (formatVersion == Version)
            {
                // Retrieve data.
                string[] values = value.Split(new string[] { LineSeparator }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string application in values) 
                {
                    // Each line is read as "name : version", so entries are only restored when
                    // ApplicationDescription.ToString writes that shape.
                    string[] applicationValues = application.Split(':');
                    if (applicationValues.Length >= 2)
                    {
                        ApplicationDescription applicationDescription = new ApplicationDescription { Name = applicationValues[0].Trim(), Version = applicationValues[1].Trim() };
                        softwareList.Applications.Add(applicationDescription);
                    }
                }
            }

            return softwareList;
        }
        #endregion


        #region Offer identifier

        /// <summary>
        /// Format offer identifier.
        /// </summary>
        /// <param name="offerIdentifier">Offer identifier.</param>
        /// <returns>Offer identifier formatted.</returns>
        public static string FormatOfferIdentifier(OfferIdentifier offerIdentifier)
        {
            StringBuilder content = new StringBuilder();
            // Written as "Offer: id: name - version", so an id containing ':' or a name containing
            // '-' splits into the wrong fields on reading.
            content.AppendLine(string.Format(CultureInfo.CurrentCulture, "Offer: {0}: {1} - {2}", offerIdentifier.OfferId, offerIdentifier.Name, offerIdentifier.Version));

            return content.ToString();
        }

        /// <summary>
        /// Retrieves offer identifier
        /// </summary>
        /// <param name="value">Value to retrieve.</param>
        /// <param name="formatVersion">Format version to use.</param>
        /// <returns>Offer identifier</returns>
        public static OfferIdentifier RetrieveOfferIdentifier(string value, string formatVersion)
        {
            OfferIdentifier offerIdentifier = new OfferIdentifier();
            // Check parameter.
            if (formatVersion == Version)
            {
                // Retrieve data.
                char[] separator = new char[] { ':', '-' };
                string[] values = value.Replace("Offer: ", string.Empty).Split(separator, 4, StringSplitOptions.None);

                if (values.Length >= 3)
                {
                    offerIdentifier.OfferId = values[0].Trim();
                    offerIdentifier.Name = values[1].Trim();
                    offerIdentifier.Version = values[2].Trim();
                }
            }

            return offerIdentifier;
        }

        #endregion


        #region Top product

        /// <summary>
        /// Format top product.
        /// </summary>
        /// <param name="topProduct">Top product.</param>
        /// <returns>Top product formatted</returns>
        public static string FormatTopProduct(TopProduct topProduct)
        {
            string topProductContent;
            try
            {
                // A null topProduct throws a NullReferenceException, which is not caught here.
                topProductContent = string.Format(CultureInfo.CurrentCulture, "{0} : {1} - {2} - {3}", topProduct.Reference, topProduct.Brand, topProduct.Revision, topProduct.Kind);
            }
            catch (ArgumentNullException)
            {
                topProductContent = string.Empty;
            }

            return topProductContent;
        }

        /// <summary>
        /// Retrieves top product.
        /// </summary>
        /// <param name="value">Value to retrieve.</param>
        /// <param name="formatVersion">Format version to use.</param>
        /// <returns>Top product</returns>
        public static TopProduct RetrieveTopProduct(string value, string formatVersion)
        {
            TopProduct topProduct = new TopProduct();
            // Check parameter.
            if (formatVersion == Version)
            {
                // Retrieve data.
                char[] separator = new char[] { ':', '-' };
                // For example, "R12 : Acme - 3 - Other" gives the four fields in order; a
                // reference or brand containing ':' or '-' breaks it.
                string[] values = value.Split(separator, 4, StringSplitOptions.None);
                if (values.Length >= 4)
                {
                    topProduct.Reference = values[0].Trim();
                    topProduct.Brand = values[1].Trim();
                    int revision;
                    if (int.TryParse(values[2].Trim(), out revision))
                    {
                        topProduct.Revision = revision;
                    }
                    if (values[3].Trim() == "AddedToBom")
                    {
                        topProduct.Kind = TopProductKind.AddedToBom;
                    }
                    else if (values[3].Trim() == "DetailsViewed")
                    {
                        topProduct.Kind = TopProductKind.DetailsViewed;
                    }
                    else if (values[3].Trim() == "Other")
                    {
                        topProduct.Kind = TopProductKind.Other;
                    }

                }
            }

            return topProduct;
        }
        #endregion
        #endregion
    }
}
