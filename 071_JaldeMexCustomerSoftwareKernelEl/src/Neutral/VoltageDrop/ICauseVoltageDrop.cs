using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.VoltageDrop
{
    /// <summary>
    /// Interface du composant qui provoque une chute de tension.
    /// </summary>
    public interface ICauseVoltageDrop
    {
        #region Methodes public

        /// <summary>
        /// Calculer les valeurs de la chute de tension
        /// </summary>
        VoltageDropValues CalculateVoltageDrop(Guid exploitationModeId, ImpedanceSet impedanceSet, params object[] voltageDropParameter);

        #endregion
    }
}
