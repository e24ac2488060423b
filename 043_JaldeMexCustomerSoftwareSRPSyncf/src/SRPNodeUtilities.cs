using JaldeMex.CustomerSoftware.SRP.Export;
using System.Drawing.Drawing2D;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes;
using System.Reflection;
using JaldeMex.CustomerSoftware.SRP.Diagram;
using Syncfusion.Windows.Forms.Diagram;
using System.IO.Compression;
using System.Diagnostics.CodeAnalysis;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.SRPNodes;
using System.Windows.Forms;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram
{
    /// <summary>
    /// Turns diagram update locking on and off by writing a private flag through reflection.
    /// </summary>
    public static class SRPNodeUtilities
    {
        /// <summary>
        /// Lock method updates
        /// </summary>
        /// <param name="syncfusionValue">Syncfusion object reference</param>
        public static void LockNodeUpdates(object syncfusionValue)
        {
            if (syncfusionValue == null) { return; }
            // Only the direct base type of the runtime type is searched. If the field is not found
            // there, the call does nothing and reports no error.
            FieldInfo fieldLockUpdate = syncfusionValue.GetType().BaseType.GetField("m_bLockUpdate", BindingFlags.NonPublic | BindingFlags.Instance);
            if (fieldLockUpdate != null)
            {
                fieldLockUpdate.SetValue(syncfusionValue, true);
            }
        }

        /// <summary>
        /// Unlock method updates
        /// </summary>
        /// <param name="syncfusionValue">Syncfusion object reference</param>
        public static void UnlockNodeUpdates(object syncfusionValue)
        {
            // Null is ignored, so callers can pair lock and unlock without checking.
            if (syncfusionValue == null) { return; }
            FieldInfo fieldLockUpdate = syncfusionValue.GetType().BaseType.GetField("m_bLockUpdate", BindingFlags.NonPublic | BindingFlags.Instance);
            if (fieldLockUpdate != null)
            {
                fieldLockUpdate.SetValue(syncfusionValue, false);
            }
        }
    }  // class
}
