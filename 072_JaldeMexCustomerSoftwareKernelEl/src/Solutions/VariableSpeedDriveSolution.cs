using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
	[Serializable]
	public class VariableSpeedDriveSolution: Solution
	{
		#region PrimitiveMember
		private int _variableSpeedDriveDatabaseID;
		private String _designation;
		private double _inMax;
		private double _transientMax;
		private double _loses;
		private double _motorPower;
		private double _transient0Vertorque;
		private VariableSpeedDriveLineInductor _lineInductor;
		private double _iscMax;
		private double _iscMaxWithInductor;
		/// <summary>
		/// Stored as text rather than a number, like IP.
		/// </summary>
		private String _cableCsaMaxDownstream;
		private String _ip;
        private double _ir;
		private PolarityEnumeration _polarity;
        private VariableSpeedDrivePermissibleTransient0vertorque _permissibleTransient0Vertorque;
		#endregion

		public int VariableSpeedDriveDatabaseId
		{
			get
			{
				return _variableSpeedDriveDatabaseID;
			}

			set
			{
				_variableSpeedDriveDatabaseID = value;
			}
		}

		public String Designation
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

		public double InMax
		{
			get
			{
				return _inMax;
			}

			set
			{
				_inMax = value;
			}
		}

		public double ITransientMax
		{
			get
			{
				return _transientMax;
			}

			set
			{
				_transientMax = value;
			}
		}

		public double Loses
		{
			get
			{
				return _loses;
			}

			set
			{
				_loses = value;
			}
		}

		public double MotorPower
		{
			get
			{
				return _motorPower;
			}

			set
			{
				_motorPower = value;
			}
		}

		public double Transient0vertorque
		{
			get
			{
				return _transient0Vertorque;
			}

			set
			{
				_transient0Vertorque = value;
			}
		}

		public VariableSpeedDriveLineInductor LineInductor
		{
			get
			{
				return _lineInductor;
			}

			set
			{
				_lineInductor = value;
			}
		}

		public double IscMax
		{
			get
			{
				return _iscMax;
			}

			set
			{
				_iscMax = value;
			}
		}

		public double IscMaxWithInductor
		{
			get
			{
				return _iscMaxWithInductor;
			}

			set
			{
				_iscMaxWithInductor = value;
			}
		}

		public String CableCSAMaxDownstream
		{
			get
			{
				return _cableCsaMaxDownstream;
			}

			set
			{
				_cableCsaMaxDownstream = value;
			}
		}

		public String IP
		{
			get
			{
				return _ip;
			}

			set
			{
				_ip = value;
			}
		}

        public double Ir
        {
            get
            {
                return _ir;
            }

            set
            {
                _ir = value;
            }
        }

		public PolarityEnumeration Polarity
		{
			get
			{
				return _polarity;
			}

			set
			{
				_polarity = value;
			}
		}

        public VariableSpeedDrivePermissibleTransient0vertorque PermissibleTransient0vertorque
        {
            get
            {
                return _permissibleTransient0Vertorque;
            }

            set
            {
                _permissibleTransient0Vertorque = value;
            }
        }

        /// <summary>
        /// Left empty, so selecting this drive does not alter the component through this method.
        /// </summary>
        public override void UpdateComponentWithSolution(ElectricalComponent electricalComponent)
        {
        }
    }
}
