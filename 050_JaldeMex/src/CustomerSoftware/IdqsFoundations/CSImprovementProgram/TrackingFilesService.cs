using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Records;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSImprovementProgram
{
    /// <summary>
    /// Writes tracking records to files and finds those files again. Each file holds the text of
    /// whole records, one after another, and grows to about the maximum size given; its name is
    /// "Tracking_" followed by the time it was written and a sequence number.
    /// </summary>
    public static class TrackingFilesService
    {
        private const string FilePrefix = "Tracking_";
        private const string FileExtension = ".trk";
        private static readonly Regex FileNamePattern = new Regex(@"^Tracking_\d{17}_\d+\.trk$", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
        private static readonly HashSet<string> Directories = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        private static int sequence;

        /// <summary>
        /// Writes the records into new tracking files of the directory, created if needed, starting
        /// a new file when the next record would make the current one exceed
        /// <paramref name="maxFileSize"/> bytes. Returns the files written.
        /// </summary>
        public static IList<FileInfo> Write(string directory, IList<TrackingRecord> records, int maxFileSize)
        {
            if (directory == null)
            {
                throw new ArgumentNullException("directory");
            }

            List<FileInfo> files = new List<FileInfo>();
            if (records == null || records.Count == 0)
            {
                return files;
            }

            Directory.CreateDirectory(directory);
            lock (Directories)
            {
                Directories.Add(Path.GetFullPath(directory));
            }

            StringBuilder content = new StringBuilder();
            foreach (TrackingRecord record in records)
            {
                string text = record.ToString();
                if (content.Length > 0 && Encoding.UTF8.GetByteCount(content.ToString() + text) > maxFileSize)
                {
                    files.Add(WriteFile(directory, content.ToString()));
                    content.Clear();
                }

                content.Append(text);
            }

            files.Add(WriteFile(directory, content.ToString()));
            return files;
        }

        /// <summary>
        /// Tells whether a file name is the name of a tracking file.
        /// </summary>
        public static bool IsTrackingFileName(string fileName)
        {
            return fileName != null && FileNamePattern.IsMatch(fileName);
        }

        /// <summary>
        /// Returns the tracking files, in the directories written to, whose content is one of the
        /// given contents.
        /// </summary>
        public static ICollection<FileInfo> RetrieveFiles(IList<byte[]> contents)
        {
            List<FileInfo> files = new List<FileInfo>();
            if (contents == null)
            {
                return files;
            }

            string[] directories;
            lock (Directories)
            {
                directories = Directories.ToArray();
            }

            foreach (string directory in directories.Where(Directory.Exists))
            {
                foreach (string file in Directory.GetFiles(directory))
                {
                    if (IsTrackingFileName(Path.GetFileName(file)))
                    {
                        byte[] bytes = File.ReadAllBytes(file);
                        if (contents.Any(c => c != null && c.SequenceEqual(bytes)))
                        {
                            files.Add(new FileInfo(file));
                        }
                    }
                }
            }

            return files;
        }

        private static FileInfo WriteFile(string directory, string content)
        {
            int number;
            lock (Directories)
            {
                number = ++sequence;
            }

            string name = string.Format(CultureInfo.InvariantCulture, "{0}{1:yyyyMMddHHmmssfff}_{2}{3}", FilePrefix, DateTime.Now, number, FileExtension);
            FileInfo file = new FileInfo(Path.Combine(directory, name));
            File.WriteAllText(file.FullName, content, new UTF8Encoding(false));
            file.Refresh();
            return file;
        }
    }
}
