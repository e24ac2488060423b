#region Using directives

using System;
using System.Reflection;
using System.Resources;

using JaldeMex.CustomerSoftware.Kernel.Notifying;

#endregion

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities
{
    /// <summary>
    /// Regulation-neutral dictionary accessor. It sits at the root of the dictionary chain, so it
    /// has no parent accessor.
    /// </summary>
    [Serializable]
    public class NeutralDictionaryAccessor : AbstractDictionaryAccessor
    {
        #region Attributes

        private static readonly NeutralDictionaryAccessor instanceItem = new NeutralDictionaryAccessor();

        #endregion

        #region Constructors

        protected NeutralDictionaryAccessor()
            : base()
        {
            {
                Dictionary = new ResourceManager("JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Dictionary", Assembly.GetExecutingAssembly());
                // A null parent ends any walk up the chain of dictionary accessors.
                ParentRegulationAreaDictionaryAccessor = null;
            }
        }

        #endregion

        #region Methods

        public static NeutralDictionaryAccessor Instance
        {
            get
            {
                return instanceItem;
            }
        }

        #endregion
    }
}
