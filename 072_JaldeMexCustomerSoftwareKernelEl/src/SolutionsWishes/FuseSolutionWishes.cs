namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes
{
    using System;

    /// <summary>
    /// Représentation de paramètres propres aux solutions de fusibles.
    /// </summary>
    [Serializable]
    public class FuseSolutionWishes : SolutionWishes
    {
        #region Champs

        /// <summary>
        /// <inheritdoc cref="FuseCarrierId"/>
        /// </summary>
        private int _fuseCarrierId;

        /// <summary>
        /// <inheritdoc cref="HasFuseCarrier"/>
        /// </summary>
        private bool _hasFuseCarrier;

        /// <summary>
        /// <inheritdoc cref="HasNeutralFuse"/>
        /// </summary>
        private bool _hasNeutralFuse;

        /// <summary>
        /// <inheritdoc cref="HasSecondResultOrderList"/>
        /// </summary>
        private bool _hasSecondResultOrderList;

        /// <summary>
        /// <inheritdoc cref="FuseTechnology"/>
        /// </summary>
        private string _fuseTechnology;

        /// <summary>
        /// <inheritdoc cref="FuseType"/>
        /// </summary>
        private string _fuseType;

        /// <summary>
        /// <inheritdoc cref="FuseSize"/>
        /// </summary>
        private string _fuseSize;

        /// <summary>
        /// <inheritdoc cref="PhaseRating"/>
        /// </summary>
        private double _phaseRating;

        /// <summary>
        /// <inheritdoc cref="NeutralRating"/>
        /// </summary>
        private double _neutralRating;

        /// <summary>
        /// <inheritdoc cref="BreakingCapacity"/>
        /// </summary>
        private string _breakingCapacity;

        /// <summary>
        /// <inheritdoc cref="FuseCarrierRange"/>
        /// </summary>
        private string _fuseCarrierRange;

        /// <summary>
        /// <inheritdoc cref="FuseCarrierDesignation"/>
        /// </summary>
        private string _fuseCarrierDesignation;

        /// <summary>
        /// <inheritdoc cref="FuseCarrierPolarity"/>
        /// </summary>
        private string _fuseCarrierPolarity;

        /// <summary>
        /// <inheritdoc cref="ProtectionSettings"/>
        /// </summary>
        private ProtectionFunctionWishes _protectionSettings;

        /// <summary>
        /// <inheritdoc cref="CurveLocked"/>
        /// </summary>
        private bool _curveLocked;
        #endregion Champs

        #region Public user interface
        /// <summary>
        /// Gets or sets a value indicating whether curve is locked.
        /// </summary>
        public bool CurveLocked
        {
            get
            {
                return _curveLocked;
            }

            // Only a flag stored with the wishes; it does not by itself stop ProtectionSettings
            // from being changed.
            set
            {
                _curveLocked = value;
            }
        }

        /// <summary>
        /// Gets or sets ProtectionSettings Object.
        /// </summary>
        public ProtectionFunctionWishes ProtectionSettings
        {
            get
            {
                return _protectionSettings;
            }

            // Holds the given reference, so edits to that object after assignment are seen here;
            // null until set, and readers must allow for that.
            set
            {
                _protectionSettings = value;
            }
        }
        #endregion
        /// <summary>
        /// Obtient ou définit un paramètre intérieur au Kernel pour la détermination de la support fusible Associé.
        /// </summary>
        public int FuseCarrierId
        {
            get
            {
                return _fuseCarrierId;
            }

            // Defaults to 0 and is not checked against HasFuseCarrier; a non-zero id can coexist
            // with HasFuseCarrier false.
            set
            {
                _fuseCarrierId = value;
            }
        }

        /// <summary>
        /// Obtient ou définit un paramètre indiquant que la solution soit comporter un support fusible.
        /// </summary>
        public bool HasFuseCarrier
        {
            get
            {
                return _hasFuseCarrier;
            }

            // Not tied to the FuseCarrier* strings; those may stay set when this is false.
            set
            {
                _hasFuseCarrier = value;
            }
        }

        /// <summary>
        /// Obtient ou définit un paramètre indiquant que la solution soit comporter un fusible de neutre.
        /// </summary>
        public bool HasNeutralFuse
        {
            get
            {
                return _hasNeutralFuse;
            }

            // Independent of NeutralRating; a neutral rating can be stored while this flag is
            // false.
            set
            {
                _hasNeutralFuse = value;
            }
        }

        /// <summary>
        /// Obtient ou définit un paramètre indiquant un ordre différent (une seule fois) au Drop Down List résultat de fusible sur le support fusible (2em).
        /// </summary>
        public bool HasSecondResultOrderList
        {
            get
            {
                return _hasSecondResultOrderList;
            }

            // Only the flag is kept here; the one-time behaviour described above is left to
            // whoever reads and clears it.
            set
            {
                _hasSecondResultOrderList = value;
            }
        }

        /// <summary>
        /// Obtient ou définit la clé 4Cb de la technologie du fusible.
        /// </summary>
        public string FuseTechnology
        {
            get
            {
                return _fuseTechnology;
            }

            set
            {
                _fuseTechnology = value;
            }
        }

        /// <summary>
        /// Obtient ou définit le type de fusible utilisé pour déterminer la solution.
        /// </summary>
        public string FuseType
        {
            get
            {
                return _fuseType;
            }

            set
            {
                _fuseType = value;
            }
        }

        /// <summary>
        /// Obtient ou définit la taille de fusible utilisée pour déterminer la solution.
        /// </summary>
        public string FuseSize
        {
            get
            {
                return _fuseSize;
            }

            set
            {
                _fuseSize = value;
            }
        }

        /// <summary>
        /// Obtient ou définit le calibre de la phase.
        /// </summary>
        public double PhaseRating
        {
            get
            {
                return _phaseRating;
            }

            // Any double is accepted, including 0, negative or NaN; a new instance starts at 0.
            set
            {
                _phaseRating = value;
            }
        }

        /// <summary>
        /// Obtient ou définit le calibre du neutre.
        /// </summary>
        public double NeutralRating
        {
            get
            {
                return _neutralRating;
            }

            // Unchecked, and not compared with PhaseRating.
            set
            {
                _neutralRating = value;
            }
        }

        /// <summary>
        /// Obtient ou définit la clé 4Cb du pouvoir de coupure.
        /// </summary>
        public string BreakingCapacity
        {
            get
            {
                return _breakingCapacity;
            }

            set
            {
                _breakingCapacity = value;
            }
        }

        /// <summary>
        /// Obtient ou définit la clé 4Cb de la déclinaison du support fusible.
        /// </summary>
        public string FuseCarrierRange
        {
            get
            {
                return _fuseCarrierRange;
            }

            // Null until set, like every string key in this class.
            set
            {
                _fuseCarrierRange = value;
            }
        }

        /// <summary>
        /// Obtient ou définit le nom de référence du support fusible.
        /// </summary>
        public string FuseCarrierDesignation
        {
            get
            {
                return _fuseCarrierDesignation;
            }

            set
            {
                _fuseCarrierDesignation = value;
            }
        }

        /// <summary>
        /// Obtient ou définit la polarité du support fusible pour déterminer la solution.
        /// </summary>
        public string FuseCarrierPolarity
        {
            get
            {
                return _fuseCarrierPolarity;
            }

            set
            {
                // Stored as free text; no check against a list of polarities.
                _fuseCarrierPolarity = value;
            }
        }
    }
}
