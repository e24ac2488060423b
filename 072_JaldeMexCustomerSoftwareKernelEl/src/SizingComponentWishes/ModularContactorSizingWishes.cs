/*
 * Groups the modular contactor sizing inputs: whether one is needed, poles, lamp choice, lamp
 * power and count, and calibre. Each is held as a typed electrical property object rather than a
 * raw value. All of them are plain read-write pass-throughs with no defaults set here. The cache
 * key comes solely from the base GenerateKey result.
 */
using System.Linq;
using System.Text;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.Logging;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes
{
    public class ModularContactorSizingWishes : SizingWishes
    {
        /// <summary>
        /// Neither a constructor nor an initializer sets these fields, so each keeps its type's
        /// default value until a caller assigns it.
        /// </summary>
        private BooleanElectricalProperty _needModularContactor;
        private StringElectricalProperty _poles;
        private StringElectricalProperty selectedLamp;
        private DoubleElectricalProperty _lampPower;
        private IntegerElectricalProperty _lampCount;
        private DoubleElectricalProperty _calibre;

        public BooleanElectricalProperty NeedModularContactor
        {
            get
            {
                return _needModularContactor;
            }

            set
            {
                _needModularContactor = value;
            }
        }

        public StringElectricalProperty Poles
        {
            get
            {
                return _poles;
            }

            set
            {
                _poles = value;
            }
        }

        public StringElectricalProperty SelectedLamp
        {
            get
            {
                return selectedLamp;
            }

            set
            {
                selectedLamp = value;
            }
        }

        public DoubleElectricalProperty LampPower
        {
            get
            {
                return _lampPower;
            }

            set
            {
                _lampPower = value;
            }
        }

        public IntegerElectricalProperty LampCount
        {
            get
            {
                return _lampCount;
            }

            set
            {
                _lampCount = value;
            }
        }

        public DoubleElectricalProperty Calibre
        {
            get
            {
                return _calibre;
            }

            set
            {
                _calibre = value;
            }
        }

        /// <summary>
        /// The builder receives only one string, so the result equals GenerateKey(). Wishes that
        /// differ only in the contactor or lamp properties therefore share cached solutions.
        /// </summary>
        public override string GenerateKeyAsStringForSolutionsCaching()
        {
            StringBuilder builderStringPrecicion = new StringBuilder();
            builderStringPrecicion.Append(this.GenerateKey());
            return builderStringPrecicion.ToString();
        }
    }
}
