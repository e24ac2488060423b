using System;
using System.Collections.Generic;

using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
    /// <summary>
    /// 表示电气装置中常见的变压器类别。
    /// </summary>
    [Serializable]
    public abstract partial class PowerTransformer : PowerEquipment, ISynchronizedElectricalComponent, IIdentifiable, IConnectedToEquipotentialBounding, ITransformer, IPreviewValueChanging
    {
        private StringCollectionElectricalProperty connectionInputProperty;
        private StringCollectionElectricalProperty connectionOutputProperty;
        private IntegerCollectionElectricalProperty frequencyProperty;
        private StringCollectionElectricalProperty insulationProperty;
        private StringCollectionElectricalProperty lossesTypeProperty;
        private StringCollectionElectricalProperty rangeElectricalProperty;
        private DoubleElectricalProperty raProperty;
        private DoubleElectricalProperty rbProperty;

        private DoubleElectricalProperty uit0Property;
        private DoubleElectricalProperty ukrProperty;
        private IntegerCollectionElectricalProperty vrInputProperty;
        private IntegerCollectionElectricalProperty vrOutputNoLoadProperty;
        private BooleanElectricalProperty isTransformerLocked;
        private bool isAlternateResult;

        private ISynchronizedElectricalComponentManager parentManager;
        internal Dictionary<string, ElectricalProperty> synchronizedElectricalProperties;
        internal System.Collections.ObjectModel.Collection<string> synchronizedNonElectricalProperties;

        /// <summary>
        /// 初始化 <see cref="PowerTransformer"/> 类的新的实例。
        /// </summary>
        protected internal PowerTransformer()
            : base()
        {
            // Set before the properties are built, so the base component already treats this
            // transformer as needing impedance data.
            this.ImpedanceNeeded = true;
            // Must run before anything below. The lock flag, the links, the synchronized
            // dictionary and the IsAlternateResult setter all dereference the property objects
            // created here.
            this.BuildProperties();

            // base.Sr is only a DoubleCollectionElectricalProperty once BuildProperties has
            // replaced it, so this flag has to be set after that call.
            this.Sr.IsAutomaticallyLockedBySetDisplayValue = true;
            this.AddLinkedProperties();
            // Reads Vr, SystemEarthingArrangement and Pr from the base class as well as the fields
            // built above. Any of them being null at this point throws.
            this.BuildSynchronizableProperties();
            // Runs the full setter rather than assigning the field. This raises the preview event
            // and aligns IsTransformerLocked.Value with false.
            this.IsAlternateResult = false;
        }

        #region Properties

        /// <summary>
        /// 获取一个值，表示是否使用变压器交替解决方案。
        /// </summary>
        /// <value>
        /// <c>true</c> 表示使用变压器交替解决方案；否则为<c>false</c>。
        /// </value>
        public bool IsAlternateResult
        {
            get
            {
                return this.isAlternateResult;
            }

            set
            {
                // Subscribers to PreviewValueChanging see the old and new value and can veto the
                // change. On cancel, neither the field nor the lock property changes, and no
                // PropertyChanged is raised.
                var before = new CancelValueChangeEventArgs("IsAlternateResult", this.isAlternateResult, value); 
                OnBeforeValueChanging(before);
                if (before.Cancel)
                {
                    return;
                }

                this.isAlternateResult = value;

                // IsTransformerLocked always mirrors isAlternateResult. It is unlocked only long
                // enough to write the value and is then left locked, even if it was unlocked
                // before.
                if (this.IsTransformerLocked.Value != this.isAlternateResult)
                {
                    this.IsTransformerLocked.IsLocked = false;
                    this.IsTransformerLocked.Value = this.isAlternateResult;
                    this.IsTransformerLocked.IsLocked = true;
                }

                // Raised after every accepted assignment, including one that keeps the same value.
                this.OnPropertyChanged("IsAlternateResult");
            }
        }

        /// <summary>
        /// Unlike the bare setter, this also switches the catalogue-driven properties off while the
        /// alternate result is in use, and refreshes the Sr value list.
        /// </summary>
        public void WriteIsAlternateResult(bool valueToApply)
        {
            // If the preview event cancels the change, the lines below still run. They use the
            // field, which is unchanged, so the applicability flags match the value actually kept.
            this.IsAlternateResult = valueToApply;

            this.Range.IsApplicable = !this.isAlternateResult;
            this.Insulation.IsApplicable = !this.isAlternateResult;
            this.LossesType.IsApplicable = !this.isAlternateResult;
            this.ConnectionInput.IsApplicable = !this.isAlternateResult;
            this.ConnectionOutput.IsApplicable = !this.isAlternateResult;

            // Runs after the applicability flags so the refreshed Sr list sees the final state.
            this.UpdateSrValueList();
        }

        /// <summary>
        /// 获取变压器的频率属性。
        /// </summary>
        public IntegerCollectionElectricalProperty Frequency
        {
            get
            {
                return this.frequencyProperty;
            }
        }

        /// <summary>
        /// 获取变压器的额定功率属性。
        /// </summary>
        public DoubleCollectionElectricalProperty Sr
        {
            get
            {
                return base.Sr as DoubleCollectionElectricalProperty;
            }
        }

        /// <summary>
        /// 获取变压器的输入额定电压属性。
        /// </summary>
        public IntegerCollectionElectricalProperty VrInput
        {
            get
            {
                return this.vrInputProperty;
            }
        }

        /// <summary>
        /// 获取变压器的输出额定电压属性。
        /// </summary>
        public IntegerCollectionElectricalProperty VrOutputNoLoad
        {
            get
            {
                return this.vrOutputNoLoadProperty;
            }
        }

        /// <summary>
        /// 获取变压器的损耗类型属性。
        /// </summary>
        [PastedProperty]
        public StringCollectionElectricalProperty LossesType
        {
            get
            {
                return this.lossesTypeProperty;
            }
        }

        /// <summary>
        /// 获取变压器的阻抗电压属性。
        /// </summary>
        public DoubleElectricalProperty Ukr
        {
            get
            {
                return this.ukrProperty;
            }
        }

        /// <summary>
        /// Gets the transformer's input winding connection property. ConnectionOutput is linked to
        /// it in AddLinkedProperties.
        /// </summary>
        public StringCollectionElectricalProperty ConnectionInput
        {
            get
            {
                return this.connectionInputProperty;
            }
        }

        /// <summary>
        /// 获取变压器的输出绕组接地排布属性。
        /// </summary>
        public StringCollectionElectricalProperty ConnectionOutput
        {
            get
            {
                return this.connectionOutputProperty;
            }
        }

        /// <summary>
        /// 获取变压器的绝缘属性。
        /// </summary>
        [PastedProperty(PastedPropertyOrder = 10)]
        public StringCollectionElectricalProperty Insulation
        {
            get
            {
                return this.insulationProperty;
            }
        }

        public StringCollectionElectricalProperty Range
        {
            get
            {
                return this.rangeElectricalProperty;
            }
        }

        public DoubleElectricalProperty Uit0
        {
            get
            {
                return this.uit0Property;
            }
        }

        /// <summary>
        /// Turns ratio VrInput / VrOutputNoLoad. For example, 20000 / 400 gives 50.
        /// </summary>
        public double K
        {
            get
            {
                double result = 1;
                // If either voltage is still zero, the ratio defaults to 1. This avoids dividing
                // by zero and gives a ratio of 1 when the input voltage is zero.
                if (this.VrInput.Value != 0 && this.VrOutputNoLoad.Value != 0)
                {
                    result = (double)this.VrInput.Value / (double)this.VrOutputNoLoad.Value;
                }

                return result;
            }
        }

        /// <summary>
        /// Project-level voltage list. It stays null until InitializeProjectVrList is called.
        /// </summary>
        protected List<double> ProjectVrList
        {
            get;
            set;
        }

        /// <summary>
        /// 变压器Rb阻抗
        /// </summary>
        [PastedProperty]
        public DoubleElectricalProperty Rb
        {
            get
            {
                return this.rbProperty;
            }
        }

        /// <summary>
        /// Ra 变压器Ra阻抗
        /// </summary>
        [PastedProperty]
        public DoubleElectricalProperty Ra
        {
            get
            {
                return this.raProperty;
            }
        }

        /// <summary>
        /// IsTransformerLocked 变压器是否锁定
        /// </summary>
        [PastedProperty]
        public BooleanElectricalProperty IsTransformerLocked
        {
            get
            {
                return this.isTransformerLocked;
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Rebuilds the list of rated powers (Sr) that the offer allows for the current settings.
        /// </summary>
        public abstract void UpdateSrValueList();

        /// <summary>
        /// Rebuilds the map from scratch each time it is called. Dictionary.Add throws on a
        /// duplicate key, so every property listed must have a distinct Key.
        /// </summary>
        public void BuildSynchronizableProperties()
        {
            this.synchronizedElectricalProperties = new Dictionary<string, ElectricalProperty>();

            // 绝缘
            this.synchronizedElectricalProperties.Add(this.Insulation.Key, this.Insulation);

            // 输入端连线方式
            this.synchronizedElectricalProperties.Add(this.ConnectionInput.Key, this.ConnectionInput);

            // 输出端连线方式
            this.synchronizedElectricalProperties.Add(this.ConnectionOutput.Key, this.ConnectionOutput);

            // 初级电压
            this.synchronizedElectricalProperties.Add(this.Vr.Key, this.Vr);

            // 接地系统
            this.synchronizedElectricalProperties.Add(this.SystemEarthingArrangement.Key, this.SystemEarthingArrangement);

            // Rb
            this.synchronizedElectricalProperties.Add(this.Rb.Key, this.Rb);

            // Ra
            this.synchronizedElectricalProperties.Add(this.Ra.Key, this.Ra);

            // 损耗类型
            this.synchronizedElectricalProperties.Add(this.lossesTypeProperty.Key, this.lossesTypeProperty);

            // 额定功率
            this.synchronizedElectricalProperties.Add(this.Sr.Key, this.Sr);

            // Ukr
            this.synchronizedElectricalProperties.Add(this.Ukr.Key, this.Ukr);

            // 功率损耗
            this.synchronizedElectricalProperties.Add(this.Pr.Key, this.Pr);

            // 空载电压
            this.synchronizedElectricalProperties.Add(this.Uit0.Key, this.Uit0);

            // secondary voltage
            this.synchronizedElectricalProperties.Add(this.VrOutputNoLoad.Key, this.VrOutputNoLoad);
            // Non-electrical entries are matched by property name. This string must equal the name
            // IsAlternateResult and the name passed to OnPropertyChanged.
            this.synchronizedNonElectricalProperties = new System.Collections.ObjectModel.Collection<string>();
            this.synchronizedNonElectricalProperties.Add("IsAlternateResult");
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Each property gets the resource key for its label and value list, the runtime type, the
        /// owner and its own property name. Renaming a property here without renaming the last
        /// argument breaks that pairing.
        /// </summary>
        private void BuildProperties()
        {
            JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities.AbstractAssemblyResources localizedStringManager = ElectricalEquipmentResources.Instance;
            this.frequencyProperty = new IntegerCollectionElectricalProperty(localizedStringManager, "EC.CMP.ATT.Frequency", this.GetType(), this, "Frequency");
            this.lossesTypeProperty = new StringCollectionElectricalProperty(localizedStringManager, "EC.TR2.ATT.LossesType", this.GetType(), this, "LossesType");
            base.Sr = new DoubleCollectionElectricalProperty(localizedStringManager, "EC.CMP.ATT.Sr", this.GetType(), this, "Sr");
            this.vrInputProperty = new IntegerCollectionElectricalProperty(localizedStringManager, "EC.TR2.ATT.VrInput", this.GetType(), this, "VrInput");
            this.vrOutputNoLoadProperty = new IntegerCollectionElectricalProperty(localizedStringManager, "EC.TR2.ATT.VrOutputNoLoad", this.GetType(), this, "VrOutputNoLoad");
            this.ukrProperty = new DoubleElectricalProperty(localizedStringManager, "EC.TR2.ATT.Ukr", this.GetType(), this, "Ukr");
            this.connectionInputProperty = new StringCollectionElectricalProperty(localizedStringManager, "EC.TR2.ATT.ConnectionInput", this.GetType(), this, "ConnectionInput");
            this.connectionOutputProperty = new StringCollectionElectricalProperty(localizedStringManager, "EC.TR2.ATT.ConnectionOutput", this.GetType(), this, "ConnectionOutput");
            this.insulationProperty = new StringCollectionElectricalProperty(localizedStringManager, "EC.TR2.ATT.Insulation", this.GetType(), this, "Insulation");
            this.rbProperty = new DoubleElectricalProperty(localizedStringManager, "EC.TR2.ATT.Rb", this.GetType(), this, "Rb");
            this.raProperty = new DoubleElectricalProperty(localizedStringManager, "EC.TR2.ATT.Ra", this.GetType(), this, "Ra");
            this.rangeElectricalProperty = new StringCollectionElectricalProperty(localizedStringManager, "EC.TR2.ATT.Range", this.GetType(), this, "Range");
            this.uit0Property = new DoubleElectricalProperty(localizedStringManager, "EC.TR2.ATT.Uit0", this.GetType(), this, "Uit0");
            this.isTransformerLocked = new BooleanElectricalProperty(localizedStringManager, "EC.TR2.ATT.IsTransformerLocked", this.GetType(), this, "IsTransformerLocked");
        }

        private void AddLinkedProperties()
        {
            // Makes the output connection depend on the input connection. This requires both
            // properties to exist, so it runs after BuildProperties.
            this.ConnectionOutput.LinkedElectricalProperty = this.ConnectionInput;
        }

        public void InitializeProjectVrList(List<double> list)
        {
            this.ProjectVrList = list;
        }

        #endregion

        #region ISynchronizedElectricalComponent Members

        /// <summary>
        /// Always true: every transformer takes part in synchronization.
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

        public Dictionary<string, ElectricalProperty> SynchronizedElectricalProperties
        {
            get
            {
                return this.synchronizedElectricalProperties;
            }
        }

        public System.Collections.ObjectModel.Collection<string> SynchronizedNonElectricalProperties
        {
            get
            {
                return this.synchronizedNonElectricalProperties;
            }
        }

        /// <summary>
        /// Always Guid.Empty; no exploitation mode identifier is set for transformers.
        /// </summary>
        public Guid ExploitationModeIdentifier
        {
            get
            {
                return Guid.Empty;
            }
        }

        #endregion

        /// <summary>
        /// For projects saved before these four properties were synchronized. Dictionary.Add throws
        /// if any of the keys is already present, so calling this on a dictionary built by the
        /// current BuildSynchronizableProperties throws.
        /// </summary>
        public void ModifyForKernelProjectDevVersion0X30Compatibity()
        {
            this.synchronizedElectricalProperties.Add(this.Ukr.Key, this.Ukr);
            this.synchronizedElectricalProperties.Add(this.Pr.Key, this.Pr);
            this.synchronizedElectricalProperties.Add(this.Uit0.Key, this.Uit0);
            this.synchronizedElectricalProperties.Add(this.VrOutputNoLoad.Key, this.VrOutputNoLoad);
        }

        public void ModifyForKernelProjectDevVersion0X32Compatibity()
        {
            JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities.AbstractAssemblyResources rm = ElectricalEquipmentResources.Instance;
            // Projects saved before this property existed deserialize with a null field, so it is
            // created here.
            this.isTransformerLocked = new BooleanElectricalProperty(rm, "EC.TR2.ATT.IsTransformerLocked", this.GetType(), this, "IsTransformerLocked");
            // The self-assignment re-runs the setter so the new lock property receives the stored
            // value. The preview event is raised and can cancel that copy.
            this.IsAlternateResult = this.IsAlternateResult;
        }

        public void ModifyForKernelProjectDevVersion0X48Compatibity()
        {
            bool isUpdate = false;
            JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities.AbstractAssemblyResources rm = ElectricalEquipmentResources.Instance;
            StringCollectionElectricalProperty propNewInsulation = new StringCollectionElectricalProperty(rm, "EC.TR2.ATT.Insulation", this.GetType(), this, "Insulation");
            List<string> newKeyList = new List<string>();
            // Gathers the keys the current resources authorize for insulation.
            foreach (var pair in propNewInsulation.ValueList)
            {
                newKeyList.Add(pair.Key);
            }

            // A single stored key that is no longer authorized is enough to replace the whole
            // authorized list and reset to the fresh default. The break stops further checks.
            foreach (var key in this.Insulation.ValueList.Keys)
            {
                if (!newKeyList.Exists((val) => { return val == key; }))
                {
                    this.Insulation.UpdateAuthorizedValues(newKeyList, propNewInsulation.Value, true);
                    break;
                }
            }

            StringCollectionElectricalProperty oldLoss = new StringCollectionElectricalProperty(rm, "EC.TR2.ATT.OldLossesType", this.GetType(), this, "OldLossesType");
            // Any stored losses type value that matches an old-style value triggers a rebuild of
            // the list from the offer.
            foreach (var pair in oldLoss.ValueList)
            {
                if (this.lossesTypeProperty.ValueList.ContainsValue(pair.Value))
                {
                    isUpdate = true;
                    break;
                }
            }

            if (isUpdate)
            {
                this.UpdateLossesTypeValueListFromOffer();
            }
        }

        /// <summary>
        /// Reads the losses types the offer authorizes for the current frequency, insulation and
        /// voltages.
        /// </summary>
        private void UpdateLossesTypeValueListFromOffer()
        {
            List<string> newLossesTypeKeyList = TransformerSearch.ReadListAuthorizedLossesTypeOfTransformerMethod1(
                this.Frequency.Value, this.Insulation.Value, this.VrInput.Value, this.VrOutputNoLoad.Value);

            // An empty result leaves the existing list and value untouched, rather than leaving
            // the property with nothing selectable.
            if (newLossesTypeKeyList.Count == 0)
            {
                return;
            }

            // Sorted so that the fallback below is the first entry in comparer order.
            newLossesTypeKeyList.Sort(new PowerTransformerLossesComparer());
            string defautValue = this.LossesType.Value;
            // Keeps the current choice when it is still authorized; otherwise falls back to the
            // first sorted entry.
            if (!newLossesTypeKeyList.Contains(defautValue))
            {
                defautValue = newLossesTypeKeyList[0];
            }

            this.LossesType.UpdateAuthorizedValues(newLossesTypeKeyList, defautValue);
        }
    
        #region IPreviewValueChanging implementation

        private event EventHandler<CancelValueChangeEventArgs> previewValueChangingItem;

        /// <summary>
        /// 发生 <see cref="IPreviewValueChanging"/> 实例的属性值要改变的事件。
        /// </summary>
        public event EventHandler<CancelValueChangeEventArgs> PreviewValueChanging
        {
            add
            {
                this.previewValueChangingItem += value;
            }

            remove
            {
                this.previewValueChangingItem -= value;
            }
        }

        /// <summary>
        /// 在 <see cref="IPreviewValueChanging"/> 的属性值变化之前发生的事件。
        /// </summary>
        /// <param name="e">一个包含事件数据的对象。</param>
        protected void OnBeforeValueChanging(CancelValueChangeEventArgs e)
        {
            // A null argument is ignored instead of being passed to handlers.
            if (this.previewValueChangingItem != null && e != null)
            {
                this.previewValueChangingItem(this, e);
            }
        }
        #endregion
    }
}
