using System;
using System.Globalization;
using System.IO;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.GUIToolKit
{
    /// <summary>
    /// The terms of the improvement program in one language: its culture and its RTF file.
    /// </summary>
    public class ImprovementProgram
    {
        public ImprovementProgram(CultureInfo culture, FileInfo improvementProgramFile)
        {
            if (culture == null)
            {
                throw new ArgumentNullException("culture");
            }

            if (improvementProgramFile == null)
            {
                throw new ArgumentNullException("improvementProgramFile");
            }

            Culture = culture;
            ImprovementProgramFile = improvementProgramFile;
        }

        public CultureInfo Culture { get; private set; }

        public FileInfo ImprovementProgramFile { get; private set; }

        public override string ToString()
        {
            return Culture.NativeName;
        }
    }
}
