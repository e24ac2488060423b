namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.BrazilCenelec.Utilities
{
    using System.Reflection;
    using System.Resources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;

    /// <summary>
    /// The Dictionary Accessor of the BrazilCenelec Project, which gives access to the customizable strings values of the project's resources. They can be modified using the dedicated Dictionary editor.
    /// </summary>
    [System.Serializable]
	public class BrazilCenelecDictionaryAccessor : EuropeCenelecDictionaryAccessor
	{
        /// <summary>
        /// The Singleton
        /// </summary>
        private static readonly BrazilCenelecDictionaryAccessor instanceItem = new BrazilCenelecDictionaryAccessor();

		/// <summary>
		/// Initializes a new instance of the <see cref="BrazilCenelecDictionaryAccessor"/> class.
		/// </summary>
		protected BrazilCenelecDictionaryAccessor() : base()
		{
            // The resource base name must match the embedded Dictionary resource of this assembly;
            // a mismatch only shows when a string is first looked up.
            this.Dictionary = new ResourceManager("JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.BrazilCenelec.Dictionary", Assembly.GetExecutingAssembly());
            // Set after the base constructor has run, so this replaces any parent it assigned; the
            // parent accessor is read through its own static singleton, which must be ready by
            // now.
            base.ParentRegulationAreaDictionaryAccessor = EuropeCenelecDictionaryAccessor.Instance;
        }

		/// <summary>
		/// Gets the singleton Instance <see cref="BrazilCenelecDictionaryAccessor"/>.
		/// </summary>
		/// <value>The BrazilCenelec dictionary accessor.</value>
		public static BrazilCenelecDictionaryAccessor Instance
		{
			// Created by the static field initializer, so every caller shares this one instance.
			get { return instanceItem; }
		}
	}
}
