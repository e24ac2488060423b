namespace JaldeMex.Automation.SoMachineBasic.TransfertTool.Data
{
    /// <summary>
    /// BackupRestoreParameter for backup or restore mapping
    /// </summary>
    public class BackupRestoreParameter
    {
        /// <summary>
        /// Gets or sets the file path.
        /// </summary>
        /// <value>
        /// The file path.
        /// </value>
        public string FilePath { get; set; }

        /// <summary>
        /// Gets or sets the memory bit first.
        /// </summary>
        /// <value>
        /// The memory bit first.
        /// </value>
        public string FirstMemoryBit { get; set; }

        /// <summary>
        /// Gets or sets the memory word first.
        /// </summary>
        /// <value>
        /// The memory word first.
        /// </value>
        public string FirstMemoryWord { get; set; }
        
        /// <summary>
        /// Gets or sets the memory bit last.
        /// </summary>
        /// <value>
        /// The memory bit last.
        /// </value>
        public string LastMemoryBit { get; set; }
        
        /// <summary>
        /// Gets or sets the memory word last.
        /// </summary>
        /// <value>
        /// The memory word last.
        /// </value>
        public string LastMemoryWord { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="BackupRestoreParameter"/> class.
        /// </summary>
        public BackupRestoreParameter()
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="BackupRestoreParameter"/> class.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        public BackupRestoreParameter(string filePath)
        {
            // Only the path is set here, so all four memory range bounds stay null.
            this.FilePath = filePath;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BackupRestoreParameter"/> class.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <param name="firstMemoryBit">The first memory bit.</param>
        /// <param name="lastMemoryBit">The last memory bit.</param>
        /// <param name="firstMemoryWord">The first memory word.</param>
        /// <param name="lastMemoryWord">The last memory word.</param>
        public BackupRestoreParameter(string filePath, string firstMemoryBit, string lastMemoryBit, string firstMemoryWord, string lastMemoryWord)
        {
            // The parameter order is bit first, bit last, word first, word last. This differs from
            // the property declaration order, so positional callers must follow the parameter
            // list.
            this.FilePath = filePath;
            this.FirstMemoryBit = firstMemoryBit;
            this.LastMemoryBit = lastMemoryBit;
            this.FirstMemoryWord = firstMemoryWord;
            this.LastMemoryWord = lastMemoryWord;
        }
    }
}
