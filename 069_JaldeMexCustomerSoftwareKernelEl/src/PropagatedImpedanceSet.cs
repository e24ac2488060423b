using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using System;
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
	/// <summary>
	/// Contains Impedance Values
	/// </summary>
	[Serializable]
	public class PropagatedImpedanceSet
	{
		#region Properties

		#region Z composantes
		#region ZPhaseIk23Max

		private ComplexImpedance _zPhaseIk23MaxProperty;
		public ComplexImpedance ZPhaseIk23Max
		{
			get { return _zPhaseIk23MaxProperty; }
			set { _zPhaseIk23MaxProperty = value; }
		}
		#endregion ZPhaseIk23Max
		#region ZPhaseSourceIk23Max

		private ComplexImpedance _zPhaseSourceIk23MaxProperty;
		public  ComplexImpedance ZPhaseSourceIk23Max
		{
			get { return _zPhaseSourceIk23MaxProperty; }
			set { _zPhaseSourceIk23MaxProperty = value; }
		}
		#endregion ZPhaseSourceIk23Max
		#region ZPhaseIk1Max

		private ComplexImpedance _zPhaseIk1MaxProperty;
		public ComplexImpedance ZPhaseIk1Max
		{
			get { return _zPhaseIk1MaxProperty; }
			set { _zPhaseIk1MaxProperty = value; }
		}
		#endregion ZPhaseIk1Max
		#region ZPhaseSourceIk1Max

		private ComplexImpedance _zPhaseSourceIk1MaxProperty;
		public ComplexImpedance ZPhaseSourceIk1Max
		{
			get { return _zPhaseSourceIk1MaxProperty; }
			set { _zPhaseSourceIk1MaxProperty = value; }
		}
		#endregion ZPhaseSourceIk1Max
		#region ZNeutralIk1Max

		private ComplexImpedance _zNeutralIk1MaxProperty;
		public ComplexImpedance ZNeutralIk1Max
		{
			get { return _zNeutralIk1MaxProperty; }
			set { _zNeutralIk1MaxProperty = value; }
		}
		#endregion ZNeutralIk1Max
		#region ZNeutralSourceIk1Max

		private ComplexImpedance _zNeutralSourceIk1MaxProperty;
		public  ComplexImpedance ZNeutralSourceIk1Max
		{
			get { return _zNeutralSourceIk1MaxProperty; }
			set { _zNeutralSourceIk1MaxProperty = value; }
		}
		#endregion ZNeutralSourceIk1Max
		#region ZPhaseIk2Min

		private ComplexImpedance _zPhaseIk2MinProperty;
		public ComplexImpedance ZPhaseIk2Min
		{
			get { return _zPhaseIk2MinProperty; }
			set { _zPhaseIk2MinProperty = value; }
		}
		#endregion ZPhaseIk2Min
		#region ZOnConductorPhaseIk2Min

		private ComplexImpedance _zOnConductorPhaseIk2MinProperty;
		public  ComplexImpedance ZOnConductorPhaseIk2Min
		{
			get { return _zOnConductorPhaseIk2MinProperty; }
			set { _zOnConductorPhaseIk2MinProperty = value; }
		}
		#endregion ZOnConductorPhaseIk2Min
		#region ZPhaseIk1Min

		private ComplexImpedance _zPhaseIk1MinProperty;
		public ComplexImpedance ZPhaseIk1Min
		{
			get { return _zPhaseIk1MinProperty; }
			set { _zPhaseIk1MinProperty = value; }
		}
		#endregion ZPhaseIk1Min
		#region OnConductorZPhaseIk1Min

		private ComplexImpedance _zOnConductorPhaseIk1MinProperty;
		public ComplexImpedance ZOnConductorPhaseIk1Min
		{
			get { return _zOnConductorPhaseIk1MinProperty; }
			set { _zOnConductorPhaseIk1MinProperty = value; }
		}
		#endregion OnConductorZPhaseIk1Min
		#region ZNeutralIk1Min

		private ComplexImpedance _zNeutralIk1MinProperty;
		public ComplexImpedance ZNeutralIk1Min
		{
			get { return _zNeutralIk1MinProperty; }
			set { _zNeutralIk1MinProperty = value; }
		}
		#endregion ZNeutralIk1Min
		#region ZOnConductorNeutralIk1Min

		private ComplexImpedance _zOnConductorNeutralIk1MinProperty;
		public ComplexImpedance ZOnConductorNeutralIk1Min
		{
			get { return _zOnConductorNeutralIk1MinProperty; }
			set { _zOnConductorNeutralIk1MinProperty = value; }
		}
		#endregion ZOnConductorNeutralIk1Min
		#region ZPhaseIf

		private ComplexImpedance _zPhaseIfProperty;
		public ComplexImpedance ZPhaseIf
		{
			get { return _zPhaseIfProperty; }
			set { _zPhaseIfProperty = value; }
		}
		#endregion ZPhaseIf
		#region ZOnConductorPhaseIf

		private ComplexImpedance _zOnConductorPhaseIfProperty;
		public ComplexImpedance ZOnConductorPhaseIf
		{
			get { return _zOnConductorPhaseIfProperty; }
			set { _zOnConductorPhaseIfProperty = value; }
		}
		#endregion ZOnConductorPhaseIf
		#region ZProtectiveEarthIf

		private ComplexImpedance _zProtectiveEarthIfProperty;
		public ComplexImpedance ZProtectiveEarthIf
		{
			get { return _zProtectiveEarthIfProperty; }
			set { _zProtectiveEarthIfProperty = value; }
		}
		#endregion ZProtectiveEarthIf
		#region ZOnConductorProtectiveEarthIf

		private ComplexImpedance _zOnConductorProtectiveEarthIfProperty;
		public ComplexImpedance ZOnConductorProtectiveEarthIf
		{
			get { return _zOnConductorProtectiveEarthIfProperty; }
			set { _zOnConductorProtectiveEarthIfProperty = value; }
		}
		#endregion ZOnConductorProtectiveEarthIf
		#region Zra

		private ComplexImpedance _zRaProperty;
		public ComplexImpedance ZRa
		{
			get { return _zRaProperty; }
			set { _zRaProperty = value; }
		}
		#endregion Zra
		#region ZRb

		private ComplexImpedance _zRbProperty;
		public ComplexImpedance ZRb
		{
			get { return _zRbProperty; }
			set { _zRbProperty = value; }
		}
		#endregion ZRb
		#endregion
		/// <summary>
		/// manager for current mutual source
		/// </summary>
		private ISynchronizedFunctionalBlockManager mutualSourceManager;
		/// <summary>
		/// manager for current mutual source
		/// </summary>
		public ISynchronizedFunctionalBlockManager MutualSourceManager {
			get { return mutualSourceManager; }
			set { mutualSourceManager = value; }
		}

		private PropagatedImpedanceSet mutualSourceSourceImpedanceSet;
		/// <summary>
		/// Impédance source propagée pour le calcul par source mutualisé
		/// </summary>
		public PropagatedImpedanceSet MutualSourceSourceImpedanceSet {
			get { return mutualSourceSourceImpedanceSet; }
			set { mutualSourceSourceImpedanceSet = value; }
		}

		private PropagatedImpedanceSet mutualSourceTransformerImpedanceSet;
		/// <summary>
		/// Impédance transfo propagée pour le calcul par source mutualisé
		/// </summary>
		public PropagatedImpedanceSet MutualSourceTransformerImpedanceSet {
			get { return mutualSourceTransformerImpedanceSet; }
			set { mutualSourceTransformerImpedanceSet = value; }
		}

		private PropagatedImpedanceSet mutualSourceGeneratorImpedanceSet;
		/// <summary>
		/// Impédance générateur propagée pour le calcul par source mutualisé		
		/// </summary>
		public PropagatedImpedanceSet MutualSourceGeneratorImpedanceSet {
			get { return mutualSourceGeneratorImpedanceSet; }
			set { mutualSourceGeneratorImpedanceSet = value; }
		}

		private PropagatedImpedanceSet mutualSourceCableImpedanceSet;
		/// <summary>
		/// Impédance câble propagée pour le calcul par source mutualisé
		/// </summary>
		public PropagatedImpedanceSet MutualSourceCableImpedanceSet {
			get { return mutualSourceCableImpedanceSet; }
			set { mutualSourceCableImpedanceSet = value; }
		}

		/// <summary>
		/// ZPhaseIk23Max, ZPhaseIk1Max, Ik1, Ik2, Ik3 and ZNeutralIk1Max provided by UPS
		/// </summary>
		private UpsImpedanceAndShortCircuitObject upsImpedanceSet;
		/// <summary>
		/// ZPhaseIk23Max, ZPhaseIk1Max, Ik1, Ik2, Ik3 and ZNeutralIk1Max provided by UPS
		/// </summary>
		public UpsImpedanceAndShortCircuitObject UpsImpedanceSet {
			get { return upsImpedanceSet; }
			set { upsImpedanceSet = value; }
		}

		#endregion

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		public PropagatedImpedanceSet()
		{
		}
		#endregion

		#region methods


		/// <summary>
		/// Fake clone : the impedance set of the upstream UPS is not copied.
		/// </summary>
		public PropagatedImpedanceSet Clone()
		{
			// The public clone always carries the mutual source part; only the UPS impedance set
			// is left behind, so a clone has a null UpsImpedanceSet until
			// SetImpedanceFromUpstreamUps or CopyTo fills it.
			return Clone(true);
		}

		/// <summary>
		/// Fake copy
		/// </summary>
		/// <param name="mergeMutualSourcePart">true to copy the mutual source part too</param>
		private PropagatedImpedanceSet Clone(bool mergeMutualSourcePart)
		{
			// Every field is assigned from this set, so a new impedance component must be added
			// here, in CopyTo, Multiply and Add, or it will silently drop out of propagation.
			PropagatedImpedanceSet result = new PropagatedImpedanceSet();

			result._zPhaseIk23MaxProperty = _zPhaseIk23MaxProperty;
			result._zPhaseSourceIk23MaxProperty = _zPhaseSourceIk23MaxProperty;
			result._zPhaseIk1MaxProperty = _zPhaseIk1MaxProperty;
			result._zPhaseSourceIk1MaxProperty = _zPhaseSourceIk1MaxProperty;
			result._zNeutralIk1MaxProperty = _zNeutralIk1MaxProperty;
			result._zNeutralSourceIk1MaxProperty = _zNeutralSourceIk1MaxProperty;
			result._zPhaseIk2MinProperty = _zPhaseIk2MinProperty;
			result._zOnConductorPhaseIk2MinProperty = _zOnConductorPhaseIk2MinProperty;
			result._zPhaseIk1MinProperty = _zPhaseIk1MinProperty;
			result._zOnConductorPhaseIk1MinProperty = _zOnConductorPhaseIk1MinProperty;
			result._zNeutralIk1MinProperty = _zNeutralIk1MinProperty;
			result._zOnConductorNeutralIk1MinProperty = _zOnConductorNeutralIk1MinProperty;
			result._zPhaseIfProperty = _zPhaseIfProperty;
			result._zOnConductorPhaseIfProperty = _zOnConductorPhaseIfProperty;
			result._zProtectiveEarthIfProperty = _zProtectiveEarthIfProperty;
			result._zOnConductorProtectiveEarthIfProperty = _zOnConductorProtectiveEarthIfProperty;
			result._zRaProperty = _zRaProperty;
			result._zRbProperty = _zRbProperty;

			// The nested mutual source sets are cloned with false, so their own mutual source
			// parts are never copied; this keeps the copy one level deep.
			if (mergeMutualSourcePart) {
				MergeMutualSourcePartOnly(result);
			}
			return result;
		}

		/// <summary>
		/// Copy
		/// </summary>
		/// <param name="theTargetShortCircuitCalculationImpedanceSet">target impedances set</param>
		public void CopyTo(PropagatedImpedanceSet theTargetShortCircuitCalculationImpedanceSet)
		{
			// Unlike Clone, this overwrites an existing target, so fields the target held before
			// are lost except the mutual source and UPS parts, which are only replaced when this
			// set has them.
			theTargetShortCircuitCalculationImpedanceSet._zPhaseIk23MaxProperty=_zPhaseIk23MaxProperty;
			theTargetShortCircuitCalculationImpedanceSet._zPhaseSourceIk23MaxProperty=_zPhaseSourceIk23MaxProperty;
			theTargetShortCircuitCalculationImpedanceSet._zPhaseIk1MaxProperty=_zPhaseIk1MaxProperty;
			theTargetShortCircuitCalculationImpedanceSet._zPhaseSourceIk1MaxProperty=_zPhaseSourceIk1MaxProperty;
			theTargetShortCircuitCalculationImpedanceSet._zNeutralIk1MaxProperty=_zNeutralIk1MaxProperty;
			theTargetShortCircuitCalculationImpedanceSet._zNeutralSourceIk1MaxProperty=_zNeutralSourceIk1MaxProperty;
			theTargetShortCircuitCalculationImpedanceSet._zPhaseIk2MinProperty = _zPhaseIk2MinProperty;
			theTargetShortCircuitCalculationImpedanceSet._zOnConductorPhaseIk2MinProperty=_zOnConductorPhaseIk2MinProperty;
			theTargetShortCircuitCalculationImpedanceSet._zPhaseIk1MinProperty=_zPhaseIk1MinProperty;
			theTargetShortCircuitCalculationImpedanceSet._zOnConductorPhaseIk1MinProperty=_zOnConductorPhaseIk1MinProperty;
			theTargetShortCircuitCalculationImpedanceSet._zNeutralIk1MinProperty=_zNeutralIk1MinProperty;
			theTargetShortCircuitCalculationImpedanceSet._zOnConductorNeutralIk1MinProperty=_zOnConductorNeutralIk1MinProperty;
			theTargetShortCircuitCalculationImpedanceSet._zPhaseIfProperty=_zPhaseIfProperty;
			theTargetShortCircuitCalculationImpedanceSet._zOnConductorPhaseIfProperty=_zOnConductorPhaseIfProperty;
			theTargetShortCircuitCalculationImpedanceSet._zProtectiveEarthIfProperty=_zProtectiveEarthIfProperty;
			theTargetShortCircuitCalculationImpedanceSet._zOnConductorProtectiveEarthIfProperty=_zOnConductorProtectiveEarthIfProperty;
			theTargetShortCircuitCalculationImpedanceSet._zRaProperty=_zRaProperty;
			theTargetShortCircuitCalculationImpedanceSet._zRbProperty=_zRbProperty;

			// A null UPS set here leaves the target's UPS set untouched rather than clearing it,
			// so a target can keep a UPS part from an earlier copy.
			if (upsImpedanceSet != null) {
				// The UPS object is shared by reference, not duplicated, so a later change to it
				// shows in both sets.
				theTargetShortCircuitCalculationImpedanceSet.UpsImpedanceSet = upsImpedanceSet;
			}

			// Runs after the impedance fields are copied; each non-null mutual source part
			// overwrites the target's, while null parts leave the target's value in place.
			MergeMutualSourcePartOnly(theTargetShortCircuitCalculationImpedanceSet);

		}

		/// <summary>
		/// Copy mutualSourceInformation
		/// </summary>
		/// <param name="theTargetShortCircuitCalculationImpedanceSet">target impedances set</param>
		public void MergeMutualSourcePartOnly(PropagatedImpedanceSet theTargetShortCircuitCalculationImpedanceSet)
		{
            // The manager is shared by reference, while the impedance sets below are cloned so
            // that later Multiply or Add calls on the target do not change this set.
            if (this.MutualSourceManager != null) {
                theTargetShortCircuitCalculationImpedanceSet.MutualSourceManager = this.MutualSourceManager;
            }

            if (MutualSourceSourceImpedanceSet != null) {
                // Clone(false) copies the impedance fields only, which keeps each nested set free
                // of its own mutual source parts.
                theTargetShortCircuitCalculationImpedanceSet.MutualSourceSourceImpedanceSet = MutualSourceSourceImpedanceSet.Clone(false);
            }

            if (MutualSourceTransformerImpedanceSet != null) {
                theTargetShortCircuitCalculationImpedanceSet.MutualSourceTransformerImpedanceSet = MutualSourceTransformerImpedanceSet.Clone(false);
            }

            if (MutualSourceGeneratorImpedanceSet != null) {
                theTargetShortCircuitCalculationImpedanceSet.MutualSourceGeneratorImpedanceSet = MutualSourceGeneratorImpedanceSet.Clone(false);
            }

            if (MutualSourceCableImpedanceSet != null) {
                theTargetShortCircuitCalculationImpedanceSet.MutualSourceCableImpedanceSet = MutualSourceCableImpedanceSet.Clone(false);
            }
		}

		/// <summary>
		/// Fill UPS part from impedance set sent by UPS
		/// </summary>
		/// <param name="theTargetShortCircuitCalculationImpedanceSet">target impedances set</param>
		public void SetImpedanceFromUpstreamUps(PropagatedImpedanceSet theTargetShortCircuitCalculationImpedanceSet)
		{
			// Only the UPS part is passed on; a null UPS set on this side leaves the target
			// unchanged.
			if (upsImpedanceSet != null) {
				theTargetShortCircuitCalculationImpedanceSet.UpsImpedanceSet = upsImpedanceSet;
			}
		}

		#endregion

		#region Operator and function

		/// <summary>
		/// Multiplies the impedances of this set by a given factor
		/// </summary>
		/// <param name="factor">Factor of multiplication</param>
		public void Multiply(double factor)
		{
			// Scales every impedance component by the same real factor; the mutual source sets and
			// the UPS set are not scaled.
			_zPhaseIk23MaxProperty *= factor;
			_zPhaseSourceIk23MaxProperty *= factor;
			_zPhaseIk1MaxProperty *= factor;
			_zPhaseSourceIk1MaxProperty *= factor;
			_zNeutralIk1MaxProperty *= factor;
			_zNeutralSourceIk1MaxProperty *= factor;
			_zPhaseIk2MinProperty *= factor;
			_zOnConductorPhaseIk2MinProperty *= factor;
			_zPhaseIk1MinProperty *= factor;
			_zOnConductorPhaseIk1MinProperty *= factor;
			_zNeutralIk1MinProperty *= factor;
			_zOnConductorNeutralIk1MinProperty *= factor;
			_zPhaseIfProperty *= factor;
			_zOnConductorPhaseIfProperty *= factor;
			_zProtectiveEarthIfProperty *= factor;
			_zOnConductorProtectiveEarthIfProperty *= factor;
			_zRaProperty *= factor;
			_zRbProperty *= factor;
		}

		
		/// <summary>
		/// Adds an impedances set to this one
		/// </summary>
		/// <param name="theShortCircuitCalculationImpedanceSetToAdd">impedances set to Add</param>
		public void Add(PropagatedImpedanceSet theShortCircuitCalculationImpedanceSetToAdd)
		{
			// Series addition, component by component; only the impedance fields are summed, and
			// the mutual source and UPS parts of the argument are ignored.
			_zPhaseIk23MaxProperty += theShortCircuitCalculationImpedanceSetToAdd._zPhaseIk23MaxProperty;
			_zPhaseSourceIk23MaxProperty += theShortCircuitCalculationImpedanceSetToAdd._zPhaseSourceIk23MaxProperty;
			_zPhaseIk1MaxProperty += theShortCircuitCalculationImpedanceSetToAdd._zPhaseIk1MaxProperty;
			_zPhaseSourceIk1MaxProperty += theShortCircuitCalculationImpedanceSetToAdd._zPhaseSourceIk1MaxProperty;
			_zNeutralIk1MaxProperty += theShortCircuitCalculationImpedanceSetToAdd._zNeutralIk1MaxProperty;
			_zNeutralSourceIk1MaxProperty += theShortCircuitCalculationImpedanceSetToAdd._zNeutralSourceIk1MaxProperty;
			_zPhaseIk2MinProperty+=theShortCircuitCalculationImpedanceSetToAdd._zPhaseIk2MinProperty;
			_zOnConductorPhaseIk2MinProperty+=theShortCircuitCalculationImpedanceSetToAdd._zOnConductorPhaseIk2MinProperty;
			_zPhaseIk1MinProperty += theShortCircuitCalculationImpedanceSetToAdd._zPhaseIk1MinProperty;
			_zOnConductorPhaseIk1MinProperty += theShortCircuitCalculationImpedanceSetToAdd._zOnConductorPhaseIk1MinProperty;
			_zNeutralIk1MinProperty += theShortCircuitCalculationImpedanceSetToAdd._zNeutralIk1MinProperty;
			_zOnConductorNeutralIk1MinProperty += theShortCircuitCalculationImpedanceSetToAdd._zOnConductorNeutralIk1MinProperty;
			_zPhaseIfProperty += theShortCircuitCalculationImpedanceSetToAdd._zPhaseIfProperty;
			_zOnConductorPhaseIfProperty+=theShortCircuitCalculationImpedanceSetToAdd._zOnConductorPhaseIfProperty;
			_zProtectiveEarthIfProperty+=theShortCircuitCalculationImpedanceSetToAdd._zProtectiveEarthIfProperty;
			_zOnConductorProtectiveEarthIfProperty+=theShortCircuitCalculationImpedanceSetToAdd._zOnConductorProtectiveEarthIfProperty;
			_zRaProperty += theShortCircuitCalculationImpedanceSetToAdd._zRaProperty;
			_zRbProperty += theShortCircuitCalculationImpedanceSetToAdd._zRbProperty;
		}
		#endregion
	}

	/// <summary>
	/// Contains Impedance Values
	/// </summary>
	[Serializable]
	public class UpsImpedanceAndShortCircuitObject
	{

		#region Properties

		/// <summary>
		/// Short-circuit currents supplied by the UPS, carried alongside its impedances.
		/// </summary>
		public double Ik1 { get; set; }
		public double Ik2 { get; set; }
		public double Ik3 { get; set;}

		#region Z composantes

		#region ZPhaseIk23Max

		private ComplexImpedance _zPhaseIk23MaxProperty;
		public ComplexImpedance ZPhaseIk23Max
		{
			get { return _zPhaseIk23MaxProperty; }
			set { _zPhaseIk23MaxProperty = value; }
		}
		#endregion ZPhaseIk23Max
		
		#region ZPhaseIk1Max

		private ComplexImpedance _zPhaseIk1MaxProperty;
		public ComplexImpedance ZPhaseIk1Max
		{
			get { return _zPhaseIk1MaxProperty; }
			set { _zPhaseIk1MaxProperty = value; }
		}
		#endregion ZPhaseIk1Max

		#region ZNeutralIk1Max

		private ComplexImpedance _zNeutralIk1MaxProperty;
		public ComplexImpedance ZNeutralIk1Max
		{
			get { return _zNeutralIk1MaxProperty; }
			set { _zNeutralIk1MaxProperty = value; }
		}
		#endregion ZNeutralIk1Max

		#endregion

		public bool IsMutalized { get; set; }

		public double NbUps { get; set; }
		#endregion
		#region methods
		
		internal void CopyTo(PropagatedImpedanceSet downImpedance)
		{
			// Always replaces the target's UPS set with a new object, so the target never shares
			// this instance.
			downImpedance.UpsImpedanceSet = new UpsImpedanceAndShortCircuitObject();
			// IsMutalized and NbUps are not copied, so the new object leaves them at false and 0.
			downImpedance.UpsImpedanceSet.ZNeutralIk1Max = this.ZNeutralIk1Max;
			downImpedance.UpsImpedanceSet.ZPhaseIk1Max = this.ZPhaseIk1Max;
			downImpedance.UpsImpedanceSet.ZPhaseIk23Max = this.ZPhaseIk23Max;
			downImpedance.UpsImpedanceSet.Ik1=this.Ik1;
			downImpedance.UpsImpedanceSet.Ik2=this.Ik2;
			downImpedance.UpsImpedanceSet.Ik3 = this.Ik3;
		}

		#endregion
	}
}
