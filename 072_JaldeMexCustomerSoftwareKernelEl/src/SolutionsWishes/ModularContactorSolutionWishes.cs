namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes
{
    using System;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.Curves;

    /// <summary>
    /// Représentation de paramètres propres aux disjoncteurs modulaires.
    /// </summary>
    [Serializable]
    public class ModularContactorSolutionWishes : SolutionWishes
    {
        #region Champs

        /// <summary>
        /// <inheritdoc cref="Implementation"/>
        /// </summary>
        private string _implementation;

        /// <summary>
        /// <inheritdoc cref="Class"/>
        /// </summary>
        private string _class;

        /// <summary>
        /// <inheritdoc cref="Designation"/>
        /// </summary>
        private string _designation;

        /// <summary>
        /// <inheritdoc cref="Rating"/>
        /// </summary>
        private string _rating;

        /// <summary>
        /// <inheritdoc cref="PolesCount"/>
        /// </summary>
        private string _polesCount;

        /// <summary>
        /// <inheritdoc cref="SensivityMode"/>
        /// </summary>
        private string _sensivityMode;

        /// <summary>
        /// <inheritdoc cref="Sensivities"/>
        /// </summary>
        private string _sensivities;

        /// <summary>
        /// <inheritdoc cref="TempoMode"/>
        /// </summary>
        private string _tempoMode;

        /// <summary>
        /// <inheritdoc cref="Tempos"/>
        /// </summary>
        private string _tempos;

        /// <summary>
        /// <inheritdoc cref="CurveLocked"/>
        /// </summary>
        private bool _curveLocked;

        /// <summary>
        /// <inheritdoc cref="RcdFunctionSetting"/>
        /// </summary>
        private RcdFunctionSetting _rcdFunctionSetting;

        #endregion Champs
        #region Interfaces utilisateurs

        /// <summary>
        /// Obtient ou définit la clé 4Cb de la technologie du disjoncteur (Fixe, amovible).
        /// </summary>
        public string Implementation
        {
            get
            {
                return _implementation;
            }

            // All string keys here start as null and are stored without checking.
            set
            {
                _implementation = value;
            }
        }

        /// <summary>
        /// Obtient ou définit la clé 4Cb de la catégorie du disjoncteur (Standard, Compount).
        /// </summary>
        public string Class
        {
            get
            {
                return _class;
            }

            set
            {
                _class = value;
            }
        }

        /// <summary>
        /// Obtient ou définit la clé 4Cb du nom du disjoncteur.
        /// </summary>
        public string Designation
        {
            get
            {
                return _designation;
            }

            set
            {
                _designation = value;
            }
        }

        /// <summary>
        /// Obtient ou définit la clé 4Cb du calibre du disjoncteur.
        /// </summary>
        public string Rating
        {
            get
            {
                return _rating;
            }

            // The rating is kept as a key string, not a number; numeric comparison needs parsing
            // by the caller.
            set
            {
                _rating = value;
            }
        }

        /// <summary>
        /// Obtient ou définit la clé 4Cb du nombre de pole du disjoncteur.
        /// </summary>
        public string PolesCount
        {
            get
            {
                return _polesCount;
            }

            // Also a key string, so a value such as a count must be parsed by the caller.
            set
            {
                _polesCount = value;
            }
        }

        /// <summary>
        /// Obtient ou définit la clé 4Cb de l'option de sensibillités.
        /// </summary>
        public string SensivityMode
        {
            get
            {
                return _sensivityMode;
            }

            set
            {
                _sensivityMode = value;
            }
        }

        /// <summary>
        /// Obtient ou définit la valeur de l'option de sensibillités.
        /// </summary>
        public string Sensivities
        {
            get
            {
                return _sensivities;
            }

            // Stored independently of SensivityMode; nothing here keeps the value consistent with
            // the chosen mode.
            set
            {
                _sensivities = value;
            }
        }

        /// <summary>
        /// Obtient ou définit la clé 4Cb de l'option de tempo.
        /// </summary>
        public string TempoMode
        {
            get
            {
                return _tempoMode;
            }

            set
            {
                _tempoMode = value;
            }
        }

        /// <summary>
        /// Obtient ou définit la valeur de l'option de tempo.
        /// </summary>
        public string Tempos
        {
            get
            {
                return _tempos;
            }

            // Same as Sensivities: independent of TempoMode and unchecked.
            set
            {
                _tempos = value;
            }
        }

        /// <summary>
        /// Obtient ou définit un indicateur de détection Courbe sur/sous dimensionnée.
        /// </summary>
        public bool CurveLocked
        {
            get
            {
                return _curveLocked;
            }

            // A plain flag; setting it does not freeze RcdFunctionSetting or any other property
            // here.
            set
            {
                _curveLocked = value;
            }
        }

        /// <summary>
        /// Obtient ou définit La liste des fonctions RCD du disjoncteur.
        /// </summary>
        public RcdFunctionSetting RcdFunctionSetting
        {
            get
            {
                return _rcdFunctionSetting;
            }

            // Holds the given reference and is null until set; readers must allow for a breaker
            // with no RCD setting.
            set
            {
                _rcdFunctionSetting = value;
            }
        }

        #endregion Interfaces utilisateurs
    }
}
