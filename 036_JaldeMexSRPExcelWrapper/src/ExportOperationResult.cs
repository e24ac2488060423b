namespace JaldeMex.SRP.ExcelWrapper
{
    /// <summary>
    /// Status is true on success; Result then holds "SUCCESS", otherwise the exception message.
    /// </summary>
    public class ExportOperationResult
    {
        private readonly bool _status;
        private readonly string _result;

        public ExportOperationResult(bool status, string message)
        {
            _status = status;
            _result = message;
        }

        public bool Status
        {
            get { return _status; }
        }

        public string Result
        {
            get { return _result; }
        }
    }
}
