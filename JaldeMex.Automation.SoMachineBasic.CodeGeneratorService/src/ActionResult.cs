using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

namespace JaldeMex.Automation.SoMachineBasic.CodeGeneratorService
{
    /// <summary>
    /// The outcome of an operation: its errors (compilation, caught exceptions, messages) and its
    /// result value.
    /// </summary>
    public class ActionResult
    {
        public ActionResult()
        {
            CompilationErrors = new List<CompilationError>();
            ExecutionErrors = new List<Exception>();
            ExecutionMessages = new List<ReportMessage>();
        }

        public List<CompilationError> CompilationErrors { get; private set; }

        public List<Exception> ExecutionErrors { get; private set; }

        public List<ReportMessage> ExecutionMessages { get; private set; }

        /// <summary>The operation's own result, e.g. the masks of failed and skipped options.</summary>
        public object Result { get; set; }

        /// <summary>True when nothing went wrong.</summary>
        public bool Succeeded
        {
            get { return CompilationErrors.Count == 0 && ExecutionErrors.Count == 0; }
        }
    }

    /// <summary>
    /// An error found while compiling a program: where (POU, line), what and how serious.
    /// </summary>
    public class CompilationError
    {
        public CompilationError(int pouIndex, int line, string message, int level)
        {
            PouIndex = pouIndex;
            Line = line;
            Message = message;
            Level = level;
        }

        public int PouIndex { get; private set; }

        public int Line { get; private set; }

        public string Message { get; private set; }

        public int Level { get; private set; }
    }
}
