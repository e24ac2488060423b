namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes
{
    using System;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;

    /// <summary>
    /// Représentation de paramètres propres aux solutions de câbles.
    /// </summary>
    [Serializable]
    public class CableSolutionWishes : SolutionWishes
    {
        #region Champs

        /// <summary>
        /// <inheritdoc cref="HalfNeutral"/>
        /// </summary>
        private bool _halfNeutral;

        /// <summary>
        /// <inheritdoc cref="PhaseCount"/>
        /// </summary>
        private int _phaseCount;

        /// <summary>
        /// <inheritdoc cref="NeutralConductorNumber"/>
        /// </summary>
        private int _neutralConductorNumber;

        /// <summary>
        /// <inheritdoc cref="PhaseConductorNumber"/>
        /// </summary>
        private int _phaseConductorNumber;

        /// <summary>
        /// <inheritdoc cref="PEConductorNumber"/>
        /// </summary>
        private int _pEConductorNumber;

        /// <summary>
        /// <inheritdoc cref="PENConductorNumber"/>
        /// </summary>
        private int _pENConductorNumber;

        /// <summary>
        /// <inheritdoc cref="PhaseConductorResult"/>
        /// </summary>
        private ConductorResult _phaseConductorResult;

        /// <summary>
        /// <inheritdoc cref="NeutralConductorResult"/>
        /// </summary>
        private ConductorResult _neutralConductorResult;

        /// <summary>
        /// <inheritdoc cref="PEConductorResult"/>
        /// </summary>
        private ConductorResult _pEConductorResult;

        /// <summary>
        /// <inheritdoc cref="PENConductorResult"/>
        /// </summary>
        private ConductorResult _pENConductorResult;

        #endregion Champs

        #region Interfaces utilisateurs

        /// <summary>
        /// Obtient ou définit un paramètre indiquant un conducteur neutre à moitié de la section de phase.
        /// </summary>
        public bool HalfNeutral
        {
            // Accessors stay trivial because [Serializable] stores the private fields, not the
            // properties; renaming or retyping any backing field here changes what a previously
            // stored project can load back.
            get
            {
                return _halfNeutral;
            }

            // No check is made: true and false are both stored as given, and a new instance starts
            // at false.
            set
            {
                _halfNeutral = value;
            }
        }

        /// <summary>
        /// Obtient ou définit le nombre de câbles en parallèle pour un même départ de distribution.
        /// </summary>
        public int PhaseCount
        {
            get
            {
                return _phaseCount;
            }

            // Any int is accepted, including zero or negative values; a new instance starts at 0,
            // so readers must not assume at least one cable in parallel.
            set
            {
                _phaseCount = value;
            }
        }

        /// <summary>
        /// Obtient ou définit le nombre de conducteurs neutres.
        /// </summary>
        public int NeutralConductorNumber
        {
            get
            {
                return _neutralConductorNumber;
            }

            // Stored without any tie to PhaseConductorNumber or HalfNeutral; keeping these counts
            // consistent is up to the caller.
            set
            {
                _neutralConductorNumber = value;
            }
        }

        /// <summary>
        /// Obtient ou définit le nombre de conducteurs de phase.
        /// </summary>
        public int PhaseConductorNumber
        {
            get
            {
                return _phaseConductorNumber;
            }

            set
            {
                _phaseConductorNumber = value;
            }
        }

        /// <summary>
        /// Obtient ou définit le nombre de conducteurs de Terre.
        /// </summary>
        public int PEConductorNumber
        {
            get
            {
                return _pEConductorNumber;
            }

            // Same rule as the other counts: unchecked, defaults to 0.
            set
            {
                _pEConductorNumber = value;
            }
        }

        /// <summary>
        /// Obtient ou définit le nombre de conducteurs PEN.
        /// </summary>
        public int PENConductorNumber
        {
            get
            {
                return _pENConductorNumber;
            }

            // Unchecked and independent of PEConductorNumber; nothing here stops both PE and PEN
            // counts being non-zero together.
            set
            {
                _pENConductorNumber = value;
            }
        }

        /// <summary>
        /// Obtient ou définit les résultats relatifs aux phases.
        /// </summary>
        public ConductorResult PhaseConductorResult
        {
            get
            {
                return _phaseConductorResult;
            }

            // Holds the reference it is given, so later changes to that object show through this
            // property; a new instance holds null until set.
            set
            {
                _phaseConductorResult = value;
            }
        }

        /// <summary>
        /// Obtient ou définit les résultats relatifs aux conducteurs neutres.
        /// </summary>
        public ConductorResult NeutralConductorResult
        {
            get
            {
                return _neutralConductorResult;
            }

            // Null until set; readers must handle a missing neutral result, since nothing here
            // requires one even when NeutralConductorNumber is above 0.
            set
            {
                _neutralConductorResult = value;
            }
        }

        /// <summary>
        /// Obtient ou définit les résultats relatifs aux conducteurs de Terre.
        /// </summary>
        public ConductorResult PEConductorResult
        {
            get
            {
                return _pEConductorResult;
            }

            set
            {
                _pEConductorResult = value;
            }
        }

        /// <summary>
        /// Obtient ou définit les résultats relatifs aux conducteurs PEN.
        /// </summary>
        public ConductorResult PENConductorResult
        {
            get
            {
                return _pENConductorResult;
            }

            set
            {
                _pENConductorResult = value;
            }
        }
        #endregion Interfaces utilisateurs
    }
}
