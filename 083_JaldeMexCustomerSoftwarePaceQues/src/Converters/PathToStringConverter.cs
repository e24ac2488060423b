using System;
using System.Globalization;
using System.IO;
using System.Security;
using System.Windows.Data;

namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui.Converters
{
    /// <summary>
    /// Converter class to convert a file path into the text contents of that file.
    /// </summary>
    [NCoverExclusions.CoverageExclude]
    [ValueConversion(typeof(FileInfo), typeof(string))]
    public class PathToStringConverter : IValueConverter
    {
        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value produced by the binding source.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Stays null when the value is not a string path, the file does not exist, or copying
            // or reading fails, so the binding then receives null.
            string text = null;
            string fileName = value as string;

            // load document contents into string
            if (fileName != null && File.Exists(fileName))
            {
                // Declared outside the try so the temporary copy can still be deleted after a
                // caught failure.
                FileInfo quickFile = null;

                try
                {
                    // normally, we'd use File.ReadAllText, but the file may still be read-locked at this point

                    // copy the file before reading it (the copied file will stay unlocked)
                    quickFile = new FileInfo(Path.GetTempFileName());
                    // Overwrite is true because GetTempFileName has already created an empty file
                    // under that name.
                    File.Copy(fileName, quickFile.FullName, true);
                    // Reading goes through the copy, so a read lock held on the source file does
                    // not block the read.
                    using (FileStream fs = new FileStream(quickFile.FullName, FileMode.Open, FileAccess.Read))
                    using (StreamReader reader = new StreamReader(fs))
                        text = reader.ReadToEnd();
                }
                catch (IOException)
                { }
                catch (SecurityException)
                { }
                catch (System.UnauthorizedAccessException)
                { }

                // Runs after the catch blocks, so the temporary copy is removed whether or not the
                // read succeeded.
                if (quickFile != null)
                    File.Delete(quickFile.FullName);
            }

            return text;
        }

        /// <summary>
        /// Converts a value.
        /// </summary>
        /// <param name="value">The value that is produced by the binding target.</param>
        /// <param name="targetType">The type to convert to.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// </returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way converter: edits in the target are never written back to a file path.
            return null;
        }
    }
}
