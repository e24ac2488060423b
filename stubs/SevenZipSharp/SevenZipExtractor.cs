// Stand-in for SevenZipSharp's SevenZipExtractor (the library is not served): the members that the
// catalogue import calls, reading 7z archives through the served SharpCompress package.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SharpCompress.Archives;
using SharpCompress.Archives.SevenZip;

namespace SevenZip
{
    public sealed class SevenZipExtractor : IDisposable
    {
        private readonly SevenZipArchive archive;
        private readonly List<IArchiveEntry> entries;

        public event EventHandler<ProgressEventArgs> Extracting;
        public event EventHandler<EventArgs> ExtractionFinished;
        public event EventHandler<FileInfoEventArgs> FileExtractionStarted;
        public event EventHandler<FileInfoEventArgs> FileExtractionFinished;

        public SevenZipExtractor(Stream archiveStream)
        {
            try
            {
                archive = SevenZipArchive.Open(archiveStream, null);
                entries = archive.Entries.Cast<IArchiveEntry>().ToList();
                ArchiveFileData = entries.Select((e, i) => new ArchiveFileInfo
                {
                    Index = i,
                    // Names are given with Windows separators, as the callers compare them.
                    FileName = e.Key.Replace('/', '\\').TrimEnd('\\'),
                    IsDirectory = e.IsDirectory
                }).ToList().AsReadOnly();
            }
            catch (Exception ex)
            {
                throw new SevenZipArchiveException("Invalid archive: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// The native 7z library is not used; the path is ignored.
        /// </summary>
        public static void SetLibraryPath(string libraryPath)
        {
        }

        public IList<ArchiveFileInfo> ArchiveFileData { get; }

        public void ExtractFile(string fileName, Stream stream)
        {
            var info = ArchiveFileData.FirstOrDefault(f => !f.IsDirectory && f.FileName == fileName);
            if (info == null)
            {
                throw new SevenZipArchiveException("File not found in archive: " + fileName);
            }
            entries[info.Index].WriteTo(stream, null);
        }

        public void ExtractFiles(string directory, params int[] indexes)
        {
            for (int n = 0; n < indexes.Length; n++)
            {
                var info = ArchiveFileData[indexes[n]];
                FileExtractionStarted?.Invoke(this, new FileInfoEventArgs(info));
                string target = Path.Combine(directory, info.FileName.Replace('\\', Path.DirectorySeparatorChar));
                if (info.IsDirectory)
                {
                    Directory.CreateDirectory(target);
                }
                else
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    using (var output = File.Create(target))
                    {
                        entries[info.Index].WriteTo(output, null);
                    }
                }
                FileExtractionFinished?.Invoke(this, new FileInfoEventArgs(info));
                Extracting?.Invoke(this, new ProgressEventArgs((n + 1) * 100 / indexes.Length));
            }
            ExtractionFinished?.Invoke(this, EventArgs.Empty);
        }

        public void Dispose()
        {
            archive?.Dispose();
        }
    }

    public class ArchiveFileInfo
    {
        public int Index { get; set; }
        public string FileName { get; set; }
        public bool IsDirectory { get; set; }
    }

    public class ProgressEventArgs : EventArgs
    {
        public ProgressEventArgs(int percentDone)
        {
            PercentDone = percentDone;
        }

        public int PercentDone { get; }
    }

    public class FileInfoEventArgs : EventArgs
    {
        public FileInfoEventArgs(ArchiveFileInfo fileInfo)
        {
            FileInfo = fileInfo;
        }

        public ArchiveFileInfo FileInfo { get; }
    }

    public class SevenZipArchiveException : Exception
    {
        public SevenZipArchiveException(string message, Exception innerException = null)
            : base(message, innerException)
        {
        }
    }
}
