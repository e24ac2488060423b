using System.Collections.Generic;
using System.IO;
using System.Text;

namespace JaldeMex.Automation.SoMachineBasic.Business.Helpers.Files.Readers.CsvGrammar
{
    /// <summary>
    /// One field of a CSV record.
    /// </summary>
    public class CsvField
    {
        public CsvField(string value)
        {
            Value = value;
        }

        public string Value { get; private set; }
    }

    /// <summary>
    /// One line of a CSV file; a blank line is one empty field.
    /// </summary>
    public class CsvRecord
    {
        public CsvRecord()
        {
            Fields = new List<CsvField>();
        }

        public List<CsvField> Fields { get; private set; }
    }

    /// <summary>
    /// Reads CSV text: fields split by the separator, a field in double quotes may hold the
    /// separator, and "" stands for one quote inside it.
    /// </summary>
    public static class CsvReader
    {
        public const char DefaultSeparator = ',';

        public static List<CsvRecord> ReadFile(string path, char separator = DefaultSeparator)
        {
            var records = new List<CsvRecord>();
            foreach (string line in File.ReadAllLines(path))
            {
                records.Add(ReadLine(line, separator));
            }
            return records;
        }

        public static CsvRecord ReadLine(string line, char separator = DefaultSeparator)
        {
            var record = new CsvRecord();
            var field = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < line.Length; i++)
            {
                char c = line[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < line.Length && line[i + 1] == '"')
                    {
                        field.Append('"');
                        i++;
                    }
                    else if (c == '"')
                    {
                        quoted = false;
                    }
                    else
                    {
                        field.Append(c);
                    }
                }
                else if (c == '"')
                {
                    quoted = true;
                }
                else if (c == separator)
                {
                    record.Fields.Add(new CsvField(field.ToString()));
                    field.Clear();
                }
                else
                {
                    field.Append(c);
                }
            }
            record.Fields.Add(new CsvField(field.ToString()));
            return record;
        }
    }
}
