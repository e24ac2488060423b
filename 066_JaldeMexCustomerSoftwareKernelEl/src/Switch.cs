using System;
using System.Collections.ObjectModel;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
    /// <summary>
    /// Abstract switch that holds protections and shares a fixed set of properties with linked
    /// components through its parent manager.
    /// </summary>
    [Serializable]
    public abstract class Switch : Switchgear, IBreak, ISynchronizedElectricalComponent, IIdentifiable
    {
        private StringCollectionElectricalProperty isBreakingVisible;
        private ObservableCollection<IProtect> iProtectCollectionItem;
        private BooleanElectricalProperty isFiliationAsked;

        private ISynchronizedElectricalComponentManager parentManager;
        private System.Collections.Generic.Dictionary<string, ElectricalProperty> synchronizedElectricalProperties;

        /// <summary>
        /// 初始化 <see cref="Switch"/> 类的新实例。
        /// </summary>
        protected Switch()
            : base()
        {
            // The switch-specific properties must exist before BuildSynchronizableProperties,
            // which reads IsBreakingVisible.
            AbstractAssemblyResources localizedStringManager = ElectricalEquipmentResources.Instance;

            this.isBreakingVisible = new StringCollectionElectricalProperty(localizedStringManager, "EC.IBF.ATT.IsBreakingVisible", this.GetType(), this, "IsBreakingVisible");
            this.iProtectCollectionItem = new ObservableCollection<IProtect>();
            this.isFiliationAsked = new BooleanElectricalProperty(localizedStringManager, "EC.IBF.ATT.IsFiliationAsked", this.GetType(), this, "IsFiliationAsked");

            this.BuildSynchronizableProperties();
        }

        #region IBreak Properties
        public StringCollectionElectricalProperty IsBreakingVisible
        {
            get
            {
                return this.isBreakingVisible;
            }
        }
        #endregion
        #region IProtectHolder Members

        /// <summary>
        /// Created empty in the constructor and never replaced by this class. Overrides may return
        /// another collection.
        /// </summary>
        public virtual ObservableCollection<IProtect> IProtectCollection
        {
            get { return this.iProtectCollectionItem; }
        }

        /// <summary>
        /// 是否需要创建Filiation
        /// </summary>
        public BooleanElectricalProperty IsFiliationAsked
        {
            get
            {
                return this.isFiliationAsked;
            }
        }

        #endregion

        #region ISynchronizedElectricalComponent members
        /// <summary>
        /// Always true: every switch takes part in synchronization.
        /// </summary>
        public bool IsSynchronized
        {
            get
            {
                return true;
            }
        }

        public ISynchronizedElectricalComponentManager ParentManager
        {
            get
            {
                return this.parentManager;
            }

            set
            {
                this.parentManager = value;
            }
        }

        public System.Collections.Generic.Dictionary<string, ElectricalProperty> SynchronizedElectricalProperties
        {
            get
            {
                return this.synchronizedElectricalProperties;
            }
        }

        /// <summary>
        /// Switches share no non-electrical properties. This returns null rather than an empty
        /// collection, so callers must check for null.
        /// </summary>
        public System.Collections.ObjectModel.Collection<string> SynchronizedNonElectricalProperties
        {
            get
            {
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Mixes properties from the base switchgear with IsBreakingVisible. Dictionary.Add throws
        /// if two of them share a Key. Calling it again replaces the map rather than adding to it.
        /// </summary>
        public void BuildSynchronizableProperties()
        {
            this.synchronizedElectricalProperties = new System.Collections.Generic.Dictionary<string, ElectricalProperty>();

            // 带机械电动机
            this.synchronizedElectricalProperties.Add(this.MotorMechanismRequired.Key, this.MotorMechanismRequired);

            // 是否抽出式
            this.synchronizedElectricalProperties.Add(this.IsWithdrawable.Key, this.IsWithdrawable);

            // 断开装置为视在式
            this.synchronizedElectricalProperties.Add(this.IsBreakingVisible.Key, this.IsBreakingVisible);

            // 遥控
            this.synchronizedElectricalProperties.Add(this.IsRemoteControl.Key, this.IsRemoteControl);

            // 漏电保护装置
            this.synchronizedElectricalProperties.Add(this.HasRcd.Key, this.HasRcd);

            // 漏电安全等级
            this.synchronizedElectricalProperties.Add(this.EarthLeakageClass.Key, this.EarthLeakageClass);

            // 漏电保护的启用条件
            this.synchronizedElectricalProperties.Add(this.EarthLeakageImplementation.Key, this.EarthLeakageImplementation);

            // 直接接触保护
            this.synchronizedElectricalProperties.Add(this.HasDirectContactProtection.Key, this.HasDirectContactProtection);

            // 消防保护
            this.synchronizedElectricalProperties.Add(this.HasProtectionAgainstFire.Key, this.HasProtectionAgainstFire);
        }


        /// <summary>
        /// Always Guid.Empty; no exploitation mode identifier is set for switches.
        /// </summary>
        public Guid ExploitationModeIdentifier => Guid.Empty;
    }
}
