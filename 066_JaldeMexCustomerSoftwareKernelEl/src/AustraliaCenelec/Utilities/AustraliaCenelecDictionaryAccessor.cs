namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.AustraliaCenelec.Utilities
{
    using System.Reflection;
    using System.Resources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;

	/// <summary>
	/// The Dictionary Accessor of the AustraliaCenelec Project, which gives access to the customizable strings values of the project's resources. They can be modified using the dedicated Dictionary editor.
	/// </summary>
	[NCover.CoverageExclude]
	public class AustraliaCenelecDictionaryAccessor : EuropeCenelecDictionaryAccessor
	{
		#region Singleton
		/// <summary>
		/// The Singleton
		/// </summary>
		private static readonly AustraliaCenelecDictionaryAccessor _instance = new AustraliaCenelecDictionaryAccessor();

		/// <summary>
		/// Initializes a new instance of the <see cref="AustraliaCenelecDictionaryAccessor"/> class.
		/// </summary>
		protected AustraliaCenelecDictionaryAccessor()
			: base()
		{
			// Resource base name of this assembly's Dictionary; a wrong name shows up only when a
			// string is first looked up.
			this.Dictionary = new ResourceManager("JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.AustraliaCenelec.Dictionary", Assembly.GetExecutingAssembly());
			// Overrides any parent set by the base constructor, so lookups fall back to the
			// EuropeCenelec singleton.
			base.ParentRegulationAreaDictionaryAccessor = EuropeCenelecDictionaryAccessor.Instance;
		}

		/// <summary>
		/// Gets the singleton Instance <see cref="AustraliaCenelecDictionaryAccessor"/>.
		/// </summary>
		/// <value>The AustraliaCenelec dictionary accessor.</value>
		public static AustraliaCenelecDictionaryAccessor Instance
		{
			// Single instance created by the static initializer.
			get { return AustraliaCenelecDictionaryAccessor._instance; }
		}
		#endregion

	}
}
