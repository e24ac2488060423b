namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Représentation de paramètres propres aux solutions de protection MT.
    /// </summary>
    [Serializable]
    public class MVProtectionSolutionWishes : SolutionWishes
    {
        /// <summary>
        /// Obtient ou définit l'identifiant du réceptacle.
        /// </summary>
        public int BddId { get; set; }

        /// <summary>
        /// Obtient ou définit le type de fusible.
        /// </summary>
        public string FuseType { get; set; }

        /// <summary>
        /// Obtient ou définit la tension de conception en V.
        /// </summary>
        public double DesignVoltage { get; set; }

        /// <summary>
        /// Obtient ou définit la tension assignée en V.
        /// </summary>
        public double AssignedVoltage { get; set; }

        /// <summary>
        /// Obtient ou définit le calibre du réceptacle en A.
        /// </summary>
        public double Rating { get; set; }

        /// <summary>
        /// Obtient ou définit la famille du réceptacle.
        /// </summary>
        public string Range { get; set; }

        /// <summary>
        /// Obtient ou définit la puissance du transformateur protégé par la protection AMT.
        /// </summary>
        public double ProtectedTransformerPower { get; set; }

        /// <summary>
        /// Obtient ou définit l'ensemble des calibres des relais VIP.
        /// </summary>
        public List<double> VIPRelayRatings { get; set; }

        /// <summary>
        /// Obtient ou définit le calibre minimum des relais VIP.
        /// </summary>
        public double VIPRelayMinRating { get; set; }

        /// <summary>
        /// Obtient ou définit le calibre maximum des relais VIP.
        /// </summary>
        public double VIPRelayMaxRating { get; set; }

        /// <summary>
        /// Obtient ou définit l'indicateur de courbe verrouillée.
        /// </summary>
        public bool CurveLocked { get; set; }

        /// <summary>
        /// Obtient ou définit les paramètres optionnels de protection.
        /// </summary>
        public MVProtectionFunctionWishes MVProtectionSettings { get; set; }
    }
}
