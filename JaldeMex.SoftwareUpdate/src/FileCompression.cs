namespace JaldeMex.SoftwareUpdate
{
    using System.IO;
    using System.IO.Compression;

    /// <summary>
    /// GZip compression of whole files.
    /// </summary>
    public static class FileCompression
    {
        public static void CompressFile(string sourcePath, string targetPath)
        {
            using (FileStream source = File.OpenRead(sourcePath))
            using (FileStream target = File.Create(targetPath))
            using (GZipStream zip = new GZipStream(target, CompressionMode.Compress))
            {
                source.CopyTo(zip);
            }
        }

        /// <summary>
        /// Returns false when the source is no GZip file; the target is then left incomplete.
        /// </summary>
        public static bool DecompressFile(string sourcePath, string targetPath)
        {
            try
            {
                using (FileStream source = File.OpenRead(sourcePath))
                using (GZipStream zip = new GZipStream(source, CompressionMode.Decompress))
                using (FileStream target = File.Create(targetPath))
                {
                    zip.CopyTo(target);
                }

                return true;
            }
            catch (InvalidDataException)
            {
                return false;
            }
        }
    }
}
