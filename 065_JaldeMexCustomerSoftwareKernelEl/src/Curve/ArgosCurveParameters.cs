namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve
{
    /// <summary>
    /// Each constructor fills only its own fields. Settings is null when the hasLongFragment
    /// overload is used, and HasLongFragment is false when the settings overload is used.
    /// </summary>
    public class ArgosCurveParameters
    {
        public ArgosCurveParameters(string tripUnitDesignation,
                                    double tripUnitRating,
                                    CurveSetting settingType,
                                    ArgosLVTripUnitSetting settings)
        {
            this.TripUnitDesignation = tripUnitDesignation;
            this.TripUnitRating      = tripUnitRating;
            this.SettingType         = settingType;
            this.Settings            = settings;
        }

        /// <summary>
        /// For curves built from the rating alone, with no user settings.
        /// </summary>
        public ArgosCurveParameters(string tripUnitDesignation,
                                    double tripUnitRating,
                                    CurveSetting settingType,
                                    bool hasLongFragment)
        {
            this.TripUnitDesignation = tripUnitDesignation;
            this.TripUnitRating      = tripUnitRating;
            this.SettingType         = settingType;
            this.HasLongFragment     = hasLongFragment;
        }

        public string TripUnitDesignation { get; private set; }

        public double TripUnitRating { get; private set; }

        public CurveSetting SettingType { get; private set; }

        public ArgosLVTripUnitSetting Settings { get; private set; }

        public bool HasLongFragment { get; private set; }
    }
}
