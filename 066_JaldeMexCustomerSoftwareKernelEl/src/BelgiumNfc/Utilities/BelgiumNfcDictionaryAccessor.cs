namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.BelgiumNfc.Utilities
{
	/// <summary>
	/// The Dictionary Accessor of the BelgiumNfc Project, which gives access to the customizable strings values of the project's resources. They can be modified using the dedicated Dictionary editor.
	/// </summary>
	[System.Serializable]
	public class BelgiumNfcDictionaryAccessor : FranceNfc.Utilities.FranceNfcDictionaryAccessor
	{
		/// <summary>
		/// The Singleton
		/// </summary>
		private static readonly BelgiumNfcDictionaryAccessor instanceItem = new BelgiumNfcDictionaryAccessor();

		/// <summary>
		/// Initializes a new instance of the <see cref="BelgiumNfcDictionaryAccessor"/> class.
		/// </summary>
		protected BelgiumNfcDictionaryAccessor() : base()
		{
			// This loads the FranceNfc resource base name from the executing assembly; Belgium
			// keeps no Dictionary resource name of its own here.
			this.Dictionary = new System.Resources.ResourceManager("JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc.Dictionary", System.Reflection.Assembly.GetExecutingAssembly());
			// The parent is EuropeCenelec, not FranceNfc, so lookups that fall through to the
			// parent skip the France accessor's own parent setting.
			this.ParentRegulationAreaDictionaryAccessor = EuropeCenelec.Utilities.EuropeCenelecDictionaryAccessor.Instance;
		}

		/// <summary>
		/// Gets the singleton Instance <see cref="BelgiumNfcDictionaryAccessor"/>.
		/// </summary>
		/// <value>The BelgiumNfc dictionary accessor.</value>
		public static BelgiumNfcDictionaryAccessor Instance
		{
			// Shared instance built once by the static field initializer.
			get { return instanceItem; }
		}
	}
}
