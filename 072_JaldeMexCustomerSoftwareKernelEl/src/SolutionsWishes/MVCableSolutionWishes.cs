namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes
{
    using System;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

    /// <summary>
    /// Représentation de paramètres propres aux solutions de câbles MT.
    /// </summary>
    [Serializable]
    public class MVCableSolutionWishes : SolutionWishes
    {
        /// <summary>
        /// Obtient ou définit les caractéristiques de l'âme du câble.
        /// </summary>
        public DistributedConstantConductorCore ConductorCore { get; set; }

        /// <summary>
        /// Obtient ou définit le type de la partie conductrice.
        /// </summary>
        public MVCableLiveConductorType LiveConductorType { get; set; }

        /// <summary>
        /// Obtient ou définit la tension assignée du câble en V.
        /// </summary>
        public double RatedVoltage { get; set; }

        /// <summary>
        /// Obtient ou définit le nombre de parties conductrices en parallèle.
        /// </summary>
        public int ConductorNumber { get; set; }

        /// <summary>
        /// Obtient ou définit la section en mm2.
        /// </summary>
        public double CrossSectionArea { get; set; }
    }
}
