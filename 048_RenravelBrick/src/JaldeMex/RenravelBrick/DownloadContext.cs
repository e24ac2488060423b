/*
 * One pooled download slot shared through BaseUpdate: the worker, the owning update, the target
 * file, a communicator and the execute flag.
 */
using FlxDotNetClient;
using System.ComponentModel;

namespace JaldeMex.RenravelBrick
{
    public class DownloadContext
    {
        public BackgroundWorker Worker;
        public BaseUpdate Update;
        public string TargetFolderPath;
        public string TargetFileName;
        internal IComm communicator = CommFactory.Create();
        public bool WithExecute;
    }
}
