namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes
{
    using System;

    /// <summary>
    /// Représentation de paramètres propres aux batteries de compensation.
    /// </summary>
    [Serializable]
    public class CapacitorSolutionWishes : SolutionWishes
    {
        #region Champs

        /// <summary>
        /// <inheritdoc cref="RangeName"/>
        /// </summary>
        private string _rangeName;

        /// <summary>
        /// <inheritdoc cref="CapacitorType"/>
        /// </summary>
        private string _capacitorType;

        /// <summary>
        /// <inheritdoc cref="InstalledReactivePower"/>
        /// </summary>
        private string _installedReactivePower;

        /// <summary>
        /// <inheritdoc cref="Nature"/>
        /// </summary>
        private string _nature;

        /// <summary>
        /// <inheritdoc cref="DecomposedInstalledReactivePower"/>
        /// </summary>
        private string _decomposedInstalledReactivePower;

        /// <summary>
        /// <inheritdoc cref="InstallationType"/>
        /// </summary>
        private string _installationType;

        /// <summary>
        /// <inheritdoc cref="NetworkPollution"/>
        /// </summary>
        private string _networkPollution;

        /// <summary>
        /// <inheritdoc cref="CosPhiAfterCompensation"/>
        /// </summary>
        private string _cosPhiAfterCompensation;

        /// <summary>
        /// <inheritdoc cref="Accord"/>
        /// </summary>
        private string _accord;

        #endregion Champs

        #region Interfaces utilisateurs

        /// <summary>
        /// Obtient ou définit le nom de gamme.
        /// </summary>
        public string RangeName
        {
            // All fields in this class are strings and start as null; every property may return
            // null until it has been set.
            get
            {
                return _rangeName;
            }

            set
            {
                _rangeName = value;
            }
        }

        /// <summary>
        /// Obtient ou définit la clé 4Cb d'indication du type de batterie. (Disjoncteur ou gradin).
        /// </summary>
        public string CapacitorType
        {
            get
            {
                return _capacitorType;
            }

            // The key is stored as given; nothing here checks that it belongs to the expected list
            // of keys.
            set
            {
                _capacitorType = value;
            }
        }

        /// <summary>
        /// Obtient ou définit la clé 4Cb d'indication de la puissance réactive installée.
        /// </summary>
        public string InstalledReactivePower
        {
            get
            {
                return _installedReactivePower;
            }

            // Despite the name, this is a key string rather than a number, so no unit or
            // arithmetic applies here.
            set
            {
                _installedReactivePower = value;
            }
        }

        /// <summary>
        /// Obtient ou définit la clé 4Cb d'indication de la nature du neutre.
        /// </summary>
        public string Nature
        {
            get
            {
                return _nature;
            }

            set
            {
                _nature = value;
            }
        }

        /// <summary>
        /// Obtient ou définit la clé 4Cb d'indication de la décomposition de la puissance réactive installée.
        /// </summary>
        public string DecomposedInstalledReactivePower
        {
            get
            {
                return _decomposedInstalledReactivePower;
            }

            // Stored independently of InstalledReactivePower; nothing here keeps the two keys in
            // agreement.
            set
            {
                _decomposedInstalledReactivePower = value;
            }
        }

        /// <summary>
        /// Obtient ou définit la clé 4Cb d'indication du type d'installation.
        /// </summary>
        public string InstallationType
        {
            get
            {
                return _installationType;
            }

            set
            {
                _installationType = value;
            }
        }

        /// <summary>
        /// Obtient ou définit la clé 4Cb de la pollution du réseau.
        /// </summary>
        public string NetworkPollution
        {
            get
            {
                return _networkPollution;
            }

            set
            {
                _networkPollution = value;
            }
        }

        /// <summary>
        /// Obtient ou définit la clé 4Cb du facteur de puissance après compensation.
        /// </summary>
        public string CosPhiAfterCompensation
        {
            get
            {
                return _cosPhiAfterCompensation;
            }

            // A key string, not a numeric power factor; comparing or parsing it as a number is not
            // supported by this class.
            set
            {
                _cosPhiAfterCompensation = value;
            }
        }

        /// <summary>
        /// Obtient ou définit la clé 4Cb d'accord du contrôle de la famille.
        /// </summary>
        public string Accord
        {
            get
            {
                return _accord;
            }

            // Unchecked like the other keys; null until set.
            set
            {
                _accord = value;
            }
        }

        #endregion Interfaces utilisateurs
    }
}
