using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults
{
    /// <summary>
    /// The electrical solution data needed for variable speed drive display; like the soft starter it has no exploitation mode result.
    /// </summary>
    [Serializable]
    public class VariableSpeedDriveDisplayResult : DisplayResult
    {
        private StringElectricalProperty designationProperty;
        private StringElectricalProperty polarityProperty;
        private StringElectricalProperty iPProperty;
        private DoubleElectricalProperty prMotorProperty;
        private DoubleElectricalProperty irMotorProperty;
        private DoubleElectricalProperty inMaxProperty;
        private DoubleElectricalProperty iscMaxProperty;
        private DoubleElectricalProperty itransientMaxProperty;
        private DoubleElectricalProperty transient0vertorqueProperty;
        private StringElectricalProperty permissibleTransient0vertorqueProperty;
        private StringElectricalProperty lineInductorProperty;
        private StringElectricalProperty cableCSAMaxDownstreamProperty;
        private DoubleElectricalProperty plossesProperty;

        public VariableSpeedDriveDisplayResult()
        {
            this.BuildProperties();
            this.InitInputMode();
        }

        private void BuildProperties()
        {
            DisplayResultResources resources = DisplayResultResources.Instance;
            this.designationProperty = new StringElectricalProperty(resources, "ES.DPS.VSD.Designation", this.GetType(), this, "Designation");
            this.polarityProperty = new StringElectricalProperty(resources, "ES.DPS.VSD.Polarity", this.GetType(), this, "Polarity");
            this.iPProperty = new StringElectricalProperty(resources, "ES.DPS.VSD.IP", this.GetType(), this, "IP");
            this.prMotorProperty = new DoubleElectricalProperty(resources, "ES.DPS.VSD.PrMotor", this.GetType(), this, "PrMotor");
            this.irMotorProperty = new DoubleElectricalProperty(resources, "ES.DPS.VSD.IrMotor", this.GetType(), this, "IrMotor");
            this.inMaxProperty = new DoubleElectricalProperty(resources, "ES.DPS.VSD.InMax", this.GetType(), this, "InMax");
            this.iscMaxProperty = new DoubleElectricalProperty(resources, "ES.DPS.VSD.IscMax", this.GetType(), this, "IscMax");
            this.itransientMaxProperty = new DoubleElectricalProperty(resources, "ES.DPS.VSD.ItransientMax", this.GetType(), this, "ItransientMax");
            this.transient0vertorqueProperty = new DoubleElectricalProperty(resources, "ES.DPS.VSD.Transient0vertorque", this.GetType(), this, "Transient0vertorque");
            this.permissibleTransient0vertorqueProperty = new StringElectricalProperty(resources, "ES.DPS.VSD.PermissibleTransient0vertorque", this.GetType(), this, "PermissibleTransient0vertorque");
            this.lineInductorProperty = new StringElectricalProperty(resources, "ES.DPS.VSD.LineInductor", this.GetType(), this, "LineInductor");
            this.cableCSAMaxDownstreamProperty = new StringElectricalProperty(resources, "ES.DPS.VSD.CableCSAMaxDownstream", this.GetType(), this, "CableCSAMaxDownstream");
            this.plossesProperty = new DoubleElectricalProperty(resources, "ES.DPS.VSD.Plosses", this.GetType(), this, "Plosses");
        }

        public StringElectricalProperty Designation
        {
            get { return this.designationProperty; }
        }

        public StringElectricalProperty Polarity
        {
            get { return this.polarityProperty; }
        }

        public StringElectricalProperty IP
        {
            get { return this.iPProperty; }
        }

        public DoubleElectricalProperty PrMotor
        {
            get { return this.prMotorProperty; }
        }

        public DoubleElectricalProperty IrMotor
        {
            get { return this.irMotorProperty; }
        }

        public DoubleElectricalProperty InMax
        {
            get { return this.inMaxProperty; }
        }

        public DoubleElectricalProperty IscMax
        {
            get { return this.iscMaxProperty; }
        }

        public DoubleElectricalProperty ItransientMax
        {
            get { return this.itransientMaxProperty; }
        }

        public DoubleElectricalProperty Transient0vertorque
        {
            get { return this.transient0vertorqueProperty; }
        }

        public StringElectricalProperty PermissibleTransient0vertorque
        {
            get { return this.permissibleTransient0vertorqueProperty; }
        }

        public StringElectricalProperty LineInductor
        {
            get { return this.lineInductorProperty; }
        }

        public StringElectricalProperty CableCSAMaxDownstream
        {
            get { return this.cableCSAMaxDownstreamProperty; }
        }

        public DoubleElectricalProperty Plosses
        {
            get { return this.plossesProperty; }
        }

        protected override ExploitationModeDisplayResult CreateExploitationModeDisplayResult()
        {
            return null;
        }
    }
}
