namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Représentation des fonctions d'un dispositif de protection MT sous forme de paramétrage.
    /// </summary>
    [Serializable]
    public class MVProtectionFunctionWishes
    {
        /// <summary>
        /// Obtient ou définit le calibre initial des Relais Thermiques des IDM Fusible.
        /// </summary>
        public double InitialRelayRating { get; set; }

        /// <summary>
        /// Obtient ou définit le calibre courrant des Relais Thermiques des IDM Fusible.
        /// </summary>
        public double CurrentRelayRating { get; set; }

        /// <summary>
        /// Obtient ou définit les fonctions d'un tripping unit sous forme de paramétrage.
        /// </summary>
        public List<SerializableFragmentSetting> FragmentSettings { get; set; }
    }
}
