using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.TrackingTools
{
    /// <summary>
    /// XML-serialised tracking settings kept under the tracking folder; only the XmlElement
    /// properties are stored, not FileName or FunctionCalls.
    /// </summary>
    public class PSTrackingParametersFile
    {
        private readonly List<FunctionCall> functionCalls = new List<FunctionCall>();
        /// <summary>
        /// Default bandwidth 1048576; it sets the stored-data limit in the controller.
        /// </summary>
        private int maxMeasuredBandwidth = 1048576;
        private string fileName;
        /// <summary>
        /// Default is the creation time, so a newly created file allows a send on the first call.
        /// </summary>
        private DateTime nextDataSendingDate = DateTime.Now;

        [XmlElement]
        public int MaxMeasuredBandwidth
        {
            get
            {
                return maxMeasuredBandwidth;
            }
            set
            {
                maxMeasuredBandwidth = value;
            }
        }

        [XmlIgnore]
        public string FileName
        {
            get
            {
                return fileName;
            }
            set
            {
                fileName = value;
            }
        }

        

        [XmlElement]
        public DateTime NextDataSendingDate
        {
            get
            {
                return nextDataSendingDate;
            }
            set
            {
                nextDataSendingDate = value;
            }
        }

        [XmlElement]
        public bool StatisticsLogged
        {
            get;
            set;
        }

        [XmlIgnore]
        public IList<FunctionCall> FunctionCalls
        {
            get { return functionCalls; }
        }

        public PSTrackingParametersFile()
        {
        }

        public static PSTrackingParametersFile Load(string fileName)
        {
            PSTrackingParametersFile spTrackingParametersFile;
            FileInfo fileInfo = new FileInfo(fileName);
            // if the file does not exist return null
            if (!fileInfo.Exists)
            {
                // Returns null for a missing or unreadable file, letting the caller create
                // defaults.
                return null;
            }
            else
            {
                try
                {
                    XmlSerializer deSerializer = new XmlSerializer(typeof(PSTrackingParametersFile));
                    using (TextReader reader = new StreamReader(fileName))
                    {
                        // Exceptions not caught below propagate; the reader is closed in either case.
                        spTrackingParametersFile = (PSTrackingParametersFile)deSerializer.Deserialize(reader);
                        reader.Close();
                    }
                }
                catch (ArgumentException )
                {
                    return null;
                }
                catch (DirectoryNotFoundException )
                {
                    return null;
                }
                catch (FileNotFoundException )
                {
                    return null;
                }
                catch (IOException )
                {
                    return null;
                }
                catch (InvalidOperationException )
                {
                    return null;
                }
                
                if (spTrackingParametersFile != null)
                {
                    // FileName is XmlIgnore, so it must be set again after deserialisation for
                    // Save to work.
                    spTrackingParametersFile.FileName = fileName;
                }
            }
            return spTrackingParametersFile;
        }

        public bool Save()
        {
            return SaveAs(fileName);
        }

        public bool SaveAs(string regFileName)
        {
            // A null or empty path returns false; an instance never loaded or given a FileName
            // cannot be saved.
            if (string.IsNullOrEmpty(regFileName))
            {
                return false;
            }
            FileInfo fileInfo;
            // catch wrong Security Error
            try
            {
                fileInfo = new FileInfo(regFileName);
            }
            catch (ArgumentNullException)
            {
                return false;
            }
            catch (System.Security.SecurityException)
            {
                return false;
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
            catch (PathTooLongException)
            {
                return false;
            }
            catch (NotSupportedException)
            {
                return false;
            }
            
            if (fileInfo.Directory == null)
            {
                return false;
            }
            
            // if directory do not exist, create it  
            if (!fileInfo.Directory.Exists)
            {
                try
                {
                    fileInfo.Directory.Create();
                }
                catch (IOException )
                {
                    return false;
                }           
            }
            
            // Refresh so the directory state after Create is read again before writing.
            fileInfo.Refresh();
            // if the directory does not exist, return false since the write file won't work
            if (fileInfo.Directory == null)
            {
                return false;
            }
            
            if (!fileInfo.Directory.Exists)
            {
                return false;
            }

            try
            {
                XmlSerializer serializer = new XmlSerializer(typeof(PSTrackingParametersFile));
                using (TextWriter writer = new StreamWriter(regFileName))
                {
                    serializer.Serialize(writer, this);
                    writer.Close();
                }
            }
            catch (UnauthorizedAccessException )
            {
                return false;
            }
            catch (ArgumentException )
            {
                return false;
            }
            catch (DirectoryNotFoundException )
            {
                return false;

            }
            catch (FileNotFoundException )
            {
                return false;
            }
            catch (IOException )
            {
                return false;
            }
            catch (System.Security.SecurityException )
            {
                return false;
            }
            // The stored path is updated only after a successful write.
            this.fileName = regFileName;


            return true;
        }
    }
}
