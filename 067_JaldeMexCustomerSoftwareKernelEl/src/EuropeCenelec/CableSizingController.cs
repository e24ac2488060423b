using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;

using N_Sizing = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.InternationalIec;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec
{
    public class CableSizingController : N_Sizing::CableSizingController
    {
        /// <summary>
        /// Cached once at construction; it is null if the factory's normative element is not the
        /// EuropeCenelec type.
        /// </summary>
        private readonly CableNormativeElement cenelecCableNormative;
        private Cable cenelecCableToSize;

        /// <summary>
        /// Initializes a new instance of the CableSizingController class.
        /// </summary>
        protected internal CableSizingController():base()
        {
            // The 'as' cast yields null instead of throwing when the factory returns another
            // regional type.
            cenelecCableNormative = ElectricalResourcesFactory.Instance.CableNormativeElement as CableNormativeElement;
        }

        #region Properties

        /// <summary>
        /// Lazily cast from the wishes on first read. It is null when the wished cable is not a
        /// EuropeCenelec cable.
        /// </summary>
        protected JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec.Cable CableToSize
        {
            get
            {
                if (cenelecCableToSize == null)
                {
                    cenelecCableToSize = CableSizingWishes.CableToSize as JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec.Cable;
                }
                return cenelecCableToSize;
            }
        }
        
        /// <summary>
        /// Gives derived regional controllers the EuropeCenelec-typed normative element without
        /// casting again.
        /// </summary>
        protected CableNormativeElement CableNormativeElement
        {
            get
            {
                return cenelecCableNormative;
            }
        }

        #endregion

        protected override void InitializeSizing(JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes.CableSizingWishes cableSizingWishes)
        {
            // Clears the cached cable before base initialisation so that the next read of
            // CableToSize picks up the new wishes' cable rather than the previous one.
            cenelecCableToSize = null;
            base.InitializeSizing(cableSizingWishes);
        }
    }
}
