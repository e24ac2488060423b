using System;
using System.Collections.Generic;
using System.Globalization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using System.Text;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    [Serializable]
    public class FuseCombinationUnitSolution : SwitchgearSolution
	{
		private int _phaseFuseId;
		private int _neutralFuseId;
        
        private FuseTypeOf _fuseType;
		private FuseTechnologyTypeOf _fuseTechnology;
        private string _fuseSize;

		/// <summary>
		/// Marketing orders and size currents are not serialized, so they read 0 after
		/// deserialization.
		/// </summary>
		[NonSerialized]
		private int _marketingOrder;

		[NonSerialized]
		private int _fuseCarrierMarketingOrder;

        private bool _hasNeutralFuse;

		private double _phaseRating;
		private double _neutralRating;
		private double _ratingMin;
		private double _ratingMax;
        
        private double _phaseBreakingCapacity;
        
        private double _neutralBreakingCapacity;
        
		private double _voltageMin;
		private double _voltageMax;

		private bool _hasFuseCarrier;
        private string _fuseCarrierDesignation;
        private string _fuseCarrierRange;
        private string _fuseCarrierRangeDesignation;
        private Polarity _fuseCarrierPolarity;
        private double _fuseCarrierIcm;
        private double _fuseCarrierRatingMax;
        private double _fuseCarrierIp;
        private FuseCapacityTypeOf _fuseCapacity;
        private int _fuseCarrierId;
        private double _fuseFusionIef;
        private double _fuseFusionIkmin;
		#region PrimitiveMember    
        
		[NonSerialized]
		private double _iSizePhase;
		[NonSerialized]
		private double _iSizeNeutral;

		#endregion

		#region ObjectMember

        private Fuse phaseFuseItem;
		
        private Fuse neutralFuseItem;

		#endregion


		/// <summary>
		/// Public constructor
		/// </summary>
		public FuseCombinationUnitSolution()
		{
			// Only the phase fuse exists from construction. The neutral fuse is created or dropped
			// through HasNeutralFuse.
			phaseFuseItem = ElectricalComponentFactory.Instance.CreateFuse();
		}
			
		public override String SolutionLabel
		{
			get
            {
                // Stays empty unless a break device with assembly resources is set. Otherwise it
                // reads "range - technology - type[ - rating]".
                string returnValue = "";
                if (IBreakDevice != null && IBreakDevice.Range.AssemblyResources != null)
                {
                    returnValue += IBreakDevice.Range.Value;
                    returnValue += " - " + IBreakDesignation;
                    returnValue += " - " + IProtectDesignation;
                    if (IProtectRating != null)
                    {
                        returnValue += " - " + IProtectRating.DisplayedValue + IProtectRating.UnitLabel;
                    }
                }
                return returnValue;
            }
		}
    
       public override String Poles
       {
            get
            {
                // Returns null when no carrier polarity has been set.
                if (FuseCarrierPolarity != null)
                {
                    return FuseCarrierPolarity.ToString();     
                }
                return null;
            }
      
       }

        public override IBreakProtectionTypeOf IBreakProtectionTypeOf
        {
            get { return IBreakProtectionTypeOf.Fuse; }
        }

        public FuseTypeOf FuseType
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

		public FuseTechnologyTypeOf FuseTechnology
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
		/// Breaking capacity of the phase fuse (in Ampères)
		/// </summary>
		public double PhaseBreakingCapacity
		{
			get
			{
				return _phaseBreakingCapacity;
			}

			set
			{
				_phaseBreakingCapacity = value;
			}
		}

        /// <summary>
        /// Breaking capacity of the neutral fuse (in Ampères)
        /// </summary>
		public double NeutralBreakingCapacity
		{
			get
			{
				return _neutralBreakingCapacity;
			}

			set
			{
				_neutralBreakingCapacity = value;
			}
		}

		public double VoltageMin
		{
			get
			{
				return _voltageMin;
			}

			set
			{
				_voltageMin = value;
			}
		}

		public double VoltageMax
		{
			get
			{
				return _voltageMax;
			}

			set
			{
				_voltageMax = value;
			}
		}

		public int PhaseFuseId
		{
			get
			{
				return _phaseFuseId;
			}

			set
			{
				_phaseFuseId = value;
			}
		}

		public int NeutralFuseId
		{
			get
			{
				return _neutralFuseId;
			}

			set
			{
				_neutralFuseId = value;
			}
		}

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

        public int MarketingOrder
        {
            get
            {
                return _marketingOrder;
            }

            set
            {
                _marketingOrder = value;
            }
        }

		public int FuseCarrierMarketingOrder
		{
			get
			{
				return _fuseCarrierMarketingOrder;
			}

			set
			{
				_fuseCarrierMarketingOrder = value;
			}
		}

        public bool HasNeutralFuse
        {
            get 
            { 
                return _hasNeutralFuse; 
            }
            set 
            { 
                _hasNeutralFuse = value;

                // Each true assignment creates a new fuse and replaces any existing neutral fuse
                // and its data. Setting false sets NeutralFuse to null.
                if (value)
                {
                    neutralFuseItem = ElectricalComponentFactory.Instance.CreateFuse();    
                }
                else
                {
                    neutralFuseItem = null;
                }
            }
        }

        /// <summary>
        /// Rating of the phase fuse in A
        /// </summary>
	    public double PhaseRating
		{
			get
			{
				return _phaseRating;
			}

			set
			{
				_phaseRating = value;
			}
		}

        /// <summary>
        /// Rating of the neutral fuse in A
        /// </summary>
		public double NeutralRating
		{
			get
			{
				return _neutralRating;
			}

			set
			{
				_neutralRating = value;
			}
		}

        /// <summary>
        /// Minimum rating of the whole fuse system in A
        /// </summary>
		public double RatingMin
		{
			get
			{
				return _ratingMin;
			}

			set
			{
				_ratingMin = value;
			}
		}

        /// <summary>
        /// Maximum rating of the fuse in A
        /// </summary>
	    public double RatingMax
		{
			get
			{
				return _ratingMax;
			}

			set
			{
				_ratingMax = value;
			}
		}

        /// <summary>
        /// Size current of the phase fuse in A
        /// </summary>
		public double ISizePhase
		{
			get
			{
				return _iSizePhase;
			}

			set
			{
				_iSizePhase = value;
			}
		}

        /// <summary>
        /// Size current of the neutral fuse in A
        /// </summary>
		public double ISizeNeutral
		{
			get
			{
				return _iSizeNeutral;
			}

			set
			{
				_iSizeNeutral = value;
			}
		}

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

        public string FuseCarrierRange
        {
            get
            {
                return _fuseCarrierRange;
            }
            set
            {
                _fuseCarrierRange = value;
            }
        }

        public string FuseCarrierRangeDesignation
        {
            get
            {
                return _fuseCarrierRangeDesignation;
            }
            set
            {
                _fuseCarrierRangeDesignation = value;
            }
        }

        public Polarity FuseCarrierPolarity
        {
            get
            {
                return _fuseCarrierPolarity;
            }
            set
            {
                _fuseCarrierPolarity = value;
            }
		}

        public double FuseCarrierIp
        {
            get
            {
                return _fuseCarrierIp;
            }
            set
            {
                _fuseCarrierIp = value;
            }
        }

		public double FuseCarrierIcm
		{
			get
			{
				return _fuseCarrierIcm;
			}
			set
			{
				_fuseCarrierIcm = value;
			}
		}

		public double FuseCarrierRatingMax
		{
			get
			{
				return _fuseCarrierRatingMax;
			}

			set
			{
				_fuseCarrierRatingMax = value;
			}
		}

        public int FuseCarrierId
        {
            get
            {
                return _fuseCarrierId;
            }
            set
            {
                _fuseCarrierId = value;
            }
        }

        public FuseCapacityTypeOf FuseCapacity
        {
            get
            {
                return _fuseCapacity;
            }
            set
            {
                _fuseCapacity = value;
            }
        }

        public bool HasFuseCarrier
        {
            get
            {
                return _hasFuseCarrier;
            }
            set
            {
                _hasFuseCarrier = value;
            }
        }

        public Fuse PhaseFuse
		{
            get { return phaseFuseItem; }
		}

        public Fuse NeutralFuse
        {
            get { return neutralFuseItem; }
        }

        public double FuseFusionIef
        {
            get
            {
                return _fuseFusionIef;
            }
            set
            {
                _fuseFusionIef = value;
            }
        }

        public double FuseFusionIkmin
        {
            get
            {
                return _fuseFusionIkmin;
            }
            set
            {
                _fuseFusionIkmin = value;
            }
        }
        
        /// <summary>
        /// The list of tripping curves for this solution (used for discimination)
        /// </summary>
        public override List<ITrippingCurve> ANSI5051TrippingCurves
        {
            get
            {
                // The phase curve is added before the neutral curve. Index 0 is therefore the
                // phase curve whenever it exists, and the neutral curve only when the phase fuse
                // has none.
                List<ITrippingCurve> curves = new List<ITrippingCurve>();
                if (PhaseFuse != null && PhaseFuse.Ansi5051ProtectionFunction != null && PhaseFuse.Ansi5051ProtectionFunction.TrippingCurve != null)
                {
                    curves.Add(PhaseFuse.Ansi5051ProtectionFunction.TrippingCurve);
                }
                if (NeutralFuse != null && NeutralFuse.Ansi5051ProtectionFunction != null && NeutralFuse.Ansi5051ProtectionFunction.TrippingCurve != null)
                {
                    curves.Add(NeutralFuse.Ansi5051ProtectionFunction.TrippingCurve);
                }
                return curves;
            }
        }
        public override ITrippingCurve SwitchProtectionCurve
        {
            get 
            {
                // Yields null when no curve is available or the first curve is not an
                // ITrippingCurve.
                return CurveUsedForDownDiscriminationDevice as ITrippingCurve;
            } 
        }
        public override ICurve CurveUsedForDownDiscriminationDevice
        {
            get
            {
                // The list is rebuilt on each access. All three curve properties use its first
                // entry, so they stay in step with each other.
                if (ANSI5051TrippingCurves.Count == 0)
                {
                    return null;
                }
                else
                {
                    return ANSI5051TrippingCurves[0];
                }
            }
        }
        public override ITrippingCurve CurveUsedForDirectProtectionBreakingTime
        {
            get 
            {
                if (ANSI5051TrippingCurves.Count == 0)
                {
                    return null;
                }
                else
                {
                    return ANSI5051TrippingCurves[0];
                }
            }
        }
        public override ICurve CurveUsedForUpDiscriminationDevice
        {
            get 
            {
                if (ANSI5051TrippingCurves.Count == 0)
                {
                    return null;
                }
                else
                {
                    return ANSI5051TrippingCurves[0];
                }
            }
        }



        /// <summary>        
        /// This method is used to update an equipement with the current solution
        /// </summary>        
        public override void UpdateComponentWithSolution(ElectricalComponent electricalComponent)
        {
        }

        public override StringElectricalProperty IProtectDesignation
        {
            get
            {
                return (StringElectricalProperty)ElectricalPropertyBuilder.Build(FuseType);
            }
        }

        public override StringElectricalProperty IBreakDesignation
        {
            get
            {
                return (StringElectricalProperty)ElectricalPropertyBuilder.Build(FuseTechnology);
            }
        }

        public override DoubleElectricalProperty BreakerRating
        {
            get
            {
                // Phase rating in amperes, used as the breaker rating.
                return (DoubleElectricalProperty)ElectricalPropertyBuilder.Build(PhaseRating, Power10Ratio.One, MksaUnit.A_current);
            }
        }

        public override DoubleElectricalProperty IProtectRating
        {
            get
            {
                // The same phase rating, built without a unit. SolutionLabel appends UnitLabel to
                // this value.
                return (DoubleElectricalProperty)ElectricalPropertyBuilder.BuildElectricalProperty(PhaseRating, Power10Ratio.One, MksaUnit.NoUnit);
            }
        }

		public override string TitleDebugString()
		{
            string tab = "\t";

			// Column order here must match ToDebugString so that rows line up under these
			// tab-separated headers.
			StringBuilder result = new StringBuilder();

            result.Append("FuseType");
            result.Append(tab + "FuseTechno");
			result.Append(tab + "FuseSize");
			result.Append(tab + "PhaseRating");
			result.Append(tab + "PhaseBreakingCapacity");
			result.Append(tab + "NeutralRating");
			result.Append(tab + "NeutralBreakingCapacity");
			result.Append(tab + "HasFuseCarrier");
            result.Append(tab + "FuseCarrierRange");
            result.Append(tab + "FuseCarrierDesignation");
            result.Append(tab + "FuseCarrierPolarity");
            result.Append(tab + "FuseCarrierIcm");
			result.Append(tab + "SizePhase");
			result.Append(tab + "SizeNeutral");
			result.Append(tab + "VoltageMin");
			result.Append(tab + "VoltageMax");
			result.Append(tab + "Phase FuseId");
			result.Append(tab + "Neutral FuseId");
			result.Append(tab + "Fuse/Carrier rating Max");

			result.Append(tab + "Fuse Marketing order");
			result.Append(tab + "Fuse carrier marketing order");
			
			return result.ToString();
		}

		public override string ToDebugString()
		{
            StringBuilder result = new StringBuilder();

            // One tab-separated row whose fields follow the order of TitleDebugString. Numbers are
            // formatted with the current culture.
            result.Append(FuseType.ToString());
			result.Append("\t" + FuseTechnology.ToString());
			result.Append("\t" + FuseSize.ToString(CultureInfo.CurrentCulture));
			result.Append("\t" + PhaseRating.ToString(CultureInfo.CurrentCulture));
			result.Append("\t" + PhaseBreakingCapacity.ToString(CultureInfo.CurrentCulture));
			result.Append("\t" + NeutralRating.ToString(CultureInfo.CurrentCulture));
			result.Append("\t" + NeutralBreakingCapacity.ToString(CultureInfo.CurrentCulture));
			result.Append("\t" + HasFuseCarrier.ToString(CultureInfo.CurrentCulture));
            result.Append("\t" + (FuseCarrierRange == null ? "" : FuseCarrierRange.ToString(CultureInfo.CurrentCulture)));
            result.Append("\t" + (FuseCarrierDesignation == null ? "" : FuseCarrierDesignation.ToString(CultureInfo.CurrentCulture)));
            result.Append("\t" + (FuseCarrierPolarity == null ? "" : FuseCarrierPolarity.ToString()));
            result.Append("\t" + FuseCarrierIcm.ToString(CultureInfo.CurrentCulture));
			result.Append("\t" + ISizePhase.ToString(CultureInfo.CurrentCulture));
			result.Append("\t" + ISizeNeutral.ToString(CultureInfo.CurrentCulture));
			result.Append("\t" + VoltageMin.ToString(CultureInfo.CurrentCulture));
			result.Append("\t" + VoltageMax.ToString(CultureInfo.CurrentCulture));
			result.Append("\t" + PhaseFuseId.ToString(CultureInfo.CurrentCulture));
			result.Append("\t" + NeutralFuseId.ToString(CultureInfo.CurrentCulture));
			result.Append("\t" + FuseCarrierRatingMax.ToString(CultureInfo.CurrentCulture));

			result.Append("\t" + MarketingOrder.ToString(CultureInfo.CurrentCulture));
			result.Append("\t" + FuseCarrierMarketingOrder.ToString(CultureInfo.CurrentCulture));

			return result.ToString();
		}

        /// <summary>
        /// Maps the three capability flags to a capacity code. The isMobil flag selects the M*
        /// codes and its absence the C* codes, except that neither breaker nor disconnector gives
        /// MDFC in both branches.
        /// </summary>
        public static FuseCapacityTypeOf ConvertCapacitiesToFuseCapacityTypeOf(bool isBreaker, bool isDisconnector, bool isMobil)
        {
            if (isMobil)
            {
                if (isBreaker)
                {
                    if (isDisconnector)
                    {
                        return FuseCapacityTypeOf.MCB;
                    }
                    else
                    {
                        return FuseCapacityTypeOf.MGC;
                    }
                }
                else
                {
                    if (isDisconnector)
                    {
                        return FuseCapacityTypeOf.MDFD;
                    }
                    else
                    {
                        return FuseCapacityTypeOf.MDFC;
                    }
                }
            }
            else
            {
                if (isBreaker)
                {
                    if (isDisconnector)
                    {
                        return FuseCapacityTypeOf.CGBD;
                    }
                    else
                    {
                        return FuseCapacityTypeOf.CBC;
                    }
                }
                else
                {
                    if (isDisconnector)
                    {
                        return FuseCapacityTypeOf.CBD;
                    }
                    else
                    {
                        return FuseCapacityTypeOf.MDFC;
                    }
                }
            }
        }
	}
}
