/*
 * Logger names for LiveUpdate messages, one for information and one for errors, passed to
 * log4net's LogManager.GetLogger.
 */
using System.Runtime.CompilerServices;
namespace JaldeMex.CustomerSoftware.Pace.Shell
{
    internal class LoggerConstants
    {
        internal class Functional
        {
            public const string LiveUpdateInfo = @"JaldeMex.CustomerSoftware.Pace.Technical.LiveUpdateInfo";
            public const string LiveUpdateError = @"JaldeMex.CustomerSoftware.Pace.Technical.LiveUpdateError";
        }
    }
}
