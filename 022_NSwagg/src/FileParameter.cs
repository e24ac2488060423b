using System.CodeDom.Compiler;
using System.IO;

namespace NSwagg
{
    /// <summary>
    /// A file sent as multipart form data: its content and the name it is sent under.
    /// </summary>
    [GeneratedCode("NSwag", "13.18.2.0 (NJsonSchema v10.8.0.0 (Newtonsoft.Json v11.0.0.0))")]
    public class FileParameter
    {
        public FileParameter(Stream data, string fileName)
        {
            Data = data;
            FileName = fileName;
        }

        public Stream Data { get; private set; }

        public string FileName { get; private set; }
    }
}
