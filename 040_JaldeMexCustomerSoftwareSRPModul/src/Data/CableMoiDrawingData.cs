/*
 * Keeps a three-layer drawing model (background, conduit, cable) for one cable's method of
 * installation and rebuilds it when any watched property of that installation changes. Assigning
 * the installation first unsubscribes from the previous one. It then subscribes to the new one's
 * value-change events, points the key parser at it and builds the layers. Each event reruns
 * initDrawing, which takes a key per layer from the parser and resolves a style from the resource
 * dictionaries. The layers form a chain through Contenu, all reached from the single
 * moiDrawingData field, and every setter raises PropertyChanged so bound views redraw.
 */
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;
using JaldeMex.CustomerSoftware.SRP.Modules.Schema.Resources;
using System;
using System.ComponentModel;
using JaldeMex.CustomerSoftware.SRP.Modules.Schema.Tools;

namespace JaldeMex.CustomerSoftware.SRP.Modules.Schema.Data
{
    public class CableMoiDrawingData : INotifyPropertyChanged
    {
        /// <summary>
        /// Root of the layer chain; MoiDrawingData and MoiDrawingSituation return it directly,
        /// while MoiDrawingConduit and MoiDrawingCable walk down through Contenu.
        /// </summary>
        private MethodOfInstallationDrawingData moiDrawingData;

        private CableMethodOfInstallation myCableMethodOfInstallation;

        private MoiKeyParser keyParser;

        private string selectedKey_Cable;

        /// <summary>
        /// Shared by all instances and bumped in the parameterless constructor; each instance keeps
        /// its own number for the console trace.
        /// </summary>
        public static int instanceCounter;
        private readonly int instanceNumber;

        /// <summary>
        /// Same field as MoiDrawingSituation; the two differ only in the name they raise, so a
        /// binding on one is not told about a set through the other.
        /// </summary>
        public MethodOfInstallationDrawingData MoiDrawingData
        {
            get { return moiDrawingData; }
            set
            {
                moiDrawingData = value;
                this.OnPropertyChanged("MoiDrawingData");
            }
        }

        public CableMethodOfInstallation MyCableMethodOfInstallation
        {
            get { return myCableMethodOfInstallation; }
            // Unsubscribing has to happen before the assignment so the handlers come off the old
            // installation; init then subscribes through the new value, which therefore must not
            // be null.
            set
            {
                this.UnsubcribeToEvent();
                myCableMethodOfInstallation = value;
                init();
                this.OnPropertyChanged("MyCableMethodOfInstallation");
            }
        }

        public MethodOfInstallationDrawingData MoiDrawingSituation
        {
            get { return moiDrawingData; }
            set
            {
                moiDrawingData = value;
                this.OnPropertyChanged("MoiDrawingSituation");
            }
        }

        public MethodOfInstallationDrawingData MoiDrawingCable
        {
            get
            {
                // Creates the conduit layer on demand so the cable layer can be read through it;
                // moiDrawingData itself must already exist.
                if (moiDrawingData.Contenu == null)
                {
                    moiDrawingData.Contenu = new MethodOfInstallationDrawingData();
                }

                return moiDrawingData.Contenu.Contenu;
            }
            set
            {
                // Writes into the conduit layer's Contenu, so the conduit layer has to exist
                // before a cable layer is assigned.
                moiDrawingData.Contenu.Contenu = value;
                this.OnPropertyChanged("MoiDrawingCable");
            }
        }

        public MethodOfInstallationDrawingData MoiDrawingConduit
        {
            get
            {
                // Creates a root on demand so the conduit layer can be read even before any
                // installation is assigned.
                if (moiDrawingData == null)
                {
                    moiDrawingData = new MethodOfInstallationDrawingData();
                }                

                return moiDrawingData.Contenu;
            }
            set
            {
                moiDrawingData.Contenu = value;
                this.OnPropertyChanged("MoiDrawingConduit");
            }
        }


        public MoiKeyParser MyKeyParser
        {
            get
            {
                // Built once with the installation current at first access; init reassigns its
                // MethodOfInstallation on every later installation change.
                if (keyParser == null)
                {
                    keyParser = new MoiKeyParser(MyCableMethodOfInstallation);
                }
                return keyParser;
            }
        }
        public string SelectedKey_Cable
        {
            get { return selectedKey_Cable; }
            set
            {
                selectedKey_Cable = value;
                this.OnPropertyChanged("SelectedKey_Cable");
            }
        }

        public CableMoiDrawingData()
        {
            // Increments the shared counter and stores the result, so the first instance created
            // is numbered 1.
            instanceNumber = instanceCounter = instanceCounter + 1;
            
            Console.WriteLine("Creating CableMoiDrawingData() " + instanceNumber);
        }

        public CableMoiDrawingData(CableMethodOfInstallation cableMoi) : this()
        {
            // Goes through the property setter, so events are subscribed and the layers drawn;
            // with no earlier installation the unsubscribe step does nothing.
            MyCableMethodOfInstallation = cableMoi;
        }

        private void init()
        {
            SubscribeToMoiEvent();

            MyKeyParser.MethodOfInstallation = MyCableMethodOfInstallation;

            // Each setter writes into the layer set just before it: situation replaces the root,
            // conduit becomes root.Contenu and cable becomes conduit.Contenu.
            MoiDrawingSituation = new MethodOfInstallationDrawingData();
            MoiDrawingConduit = new MethodOfInstallationDrawingData();
            MoiDrawingCable = new MethodOfInstallationDrawingData();
            MoiDrawingSituation.Contenu = MoiDrawingConduit;
            MoiDrawingConduit.Contenu = MoiDrawingCable;

            // Replaces the three empty layers with styled ones for the current installation.
            initDrawing();
        }
        public void UnsubcribeToEvent()
        {
            // Nothing to detach on the first assignment, when no installation is held yet.
            if (MyCableMethodOfInstallation != null)
            {
                MyCableMethodOfInstallation.OwnerCable.LiveConductorType.ValueChanged -= UpdateDrawing;
                MyCableMethodOfInstallation.Situation.ValueChanged -= UpdateDrawing;
                MyCableMethodOfInstallation.InstallationSystem.ValueChanged -= UpdateDrawing;
                MyCableMethodOfInstallation.SubInstallationSystem.ValueChanged -= UpdateDrawing;
                MyCableMethodOfInstallation.ArrangementTouchingCircuit.ValueChanged -= UpdateDrawing;
                MyCableMethodOfInstallation.AdditionalTouchingCircuitsNumberOf.ValueChanged -= UpdateDrawing;

                // Mirrors the extra handlers SubscribeToMoiEvent adds for the IEC and France NFC
                // types; both methods must list the same properties, or handlers stay attached to
                // a replaced installation.
                var iecCable = MyCableMethodOfInstallation as CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.MethodOfInstallation.CableMethodOfInstallation;
                if (iecCable != null)
                {
                    iecCable.ConductorArrangementTrefoilOrFlat.ValueChanged -= UpdateDrawing;
                }
                var franceCable = MyCableMethodOfInstallation as CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc.MethodOfInstallation.CableMethodOfInstallation;
                if (franceCable != null)
                {
                    franceCable.NumberOfLayer.ValueChanged -= UpdateDrawing;
                    franceCable.ArrangementTouchingConduit.ValueChanged -= UpdateDrawing;
                    franceCable.NumberOfCablePerConduit.ValueChanged -= UpdateDrawing;
                    franceCable.NumberOfAdditionalConduit.ValueChanged -= UpdateDrawing;
                    franceCable.NumberOfVerticalConduit.ValueChanged -= UpdateDrawing;
                    franceCable.NumberOfHorizontalConduit.ValueChanged -= UpdateDrawing;
                }
            }
        }
        private void SubscribeToMoiEvent()
        {
            // Six properties of the base installation type, then the ones specific to the IEC and
            // France NFC types; a change to any of them reruns UpdateDrawing.
            MyCableMethodOfInstallation.OwnerCable.LiveConductorType.ValueChanged += UpdateDrawing;
            MyCableMethodOfInstallation.Situation.ValueChanged += UpdateDrawing;
            MyCableMethodOfInstallation.InstallationSystem.ValueChanged += UpdateDrawing;
            MyCableMethodOfInstallation.SubInstallationSystem.ValueChanged += UpdateDrawing;
            MyCableMethodOfInstallation.ArrangementTouchingCircuit.ValueChanged += UpdateDrawing;
            MyCableMethodOfInstallation.AdditionalTouchingCircuitsNumberOf.ValueChanged += UpdateDrawing;

            var iecCable = MyCableMethodOfInstallation as CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.MethodOfInstallation.CableMethodOfInstallation;
            if (iecCable != null)
            {
                iecCable.ConductorArrangementTrefoilOrFlat.ValueChanged += UpdateDrawing;
            }
            var franceCable = MyCableMethodOfInstallation as CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc.MethodOfInstallation.CableMethodOfInstallation;
            if(franceCable != null)
            {
                franceCable.NumberOfLayer.ValueChanged += UpdateDrawing;
                franceCable.ArrangementTouchingConduit.ValueChanged += UpdateDrawing;
                franceCable.NumberOfCablePerConduit.ValueChanged += UpdateDrawing;
                franceCable.NumberOfAdditionalConduit.ValueChanged += UpdateDrawing;
                franceCable.NumberOfVerticalConduit.ValueChanged += UpdateDrawing;
                franceCable.NumberOfHorizontalConduit.ValueChanged += UpdateDrawing;
            }
        }

        /// <summary>
        /// Ignores which property changed and rebuilds all three layers.
        /// </summary>
        private void UpdateDrawing(object sender, EventArgs args)
        {
            this.initDrawing();
        }

        private void initDrawing()
        {
            // Order matters: the root is replaced first, because the conduit and cable setters
            // write into the layer above them.
            MoiDrawingSituation = GetNewDrawingData("ReferenceDrawingBackground");
            MoiDrawingConduit = GetNewDrawingData("ReferenceDrawingConduit");
            MoiDrawingCable = GetNewDrawingData("ReferenceDrawingCable");
        }

        private MethodOfInstallationDrawingData GetNewDrawingData(string key)
        {
            var stack = new MethodOfInstallationDrawingData();

            // Parser key for this layer; only the background key is refined further below.
            string specificSituationKey = MyKeyParser.GetKey(key);

            switch (key)
            {
                case "ReferenceDrawingBackground":
                    CustomerSoftware.Kernel.ElectricalResources.CableArrangementTouchingCircuit proximity = CustomerSoftware.Kernel.ElectricalResources.CableArrangementTouchingCircuit.Spaced;
                    // LiveConductorType.Value is a string parsed case-insensitively into the enum;
                    // Enum.Parse throws if the string names no member.
                    var liveConductorType = (CustomerSoftware.Kernel.ElectricalResources.CableLiveConductorType)Enum.Parse(typeof(CustomerSoftware.Kernel.ElectricalResources.CableLiveConductorType), myCableMethodOfInstallation.OwnerCable.LiveConductorType.Value, true);

                    // With no arrangement value, the background is chosen as if circuits were
                    // Spaced.
                    if (myCableMethodOfInstallation.ArrangementTouchingCircuit.Value != null)
                    {
                        proximity = (CustomerSoftware.Kernel.ElectricalResources.CableArrangementTouchingCircuit)Enum.Parse(typeof(CustomerSoftware.Kernel.ElectricalResources.CableArrangementTouchingCircuit), myCableMethodOfInstallation.ArrangementTouchingCircuit.Value, true);
                    }
                    // Combines the parser key with conductor type and proximity to pick the
                    // background variant; conduit and cable keys skip this step unchanged.
                    specificSituationKey = MoiKeyParser.GetCorrectKeyForBackground(specificSituationKey, liveConductorType, proximity);
                    break;
                default:
                    break;
            }
            
            // The style lookup receives both the specific key and the generic layer name.
            stack.MyStyle = MoiKeyParser.GetStyleFromDictionnaries(specificSituationKey, key);
            return stack;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The Conditional attribute strips calls to this method from builds without the DEBUG
        /// symbol.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        [System.Diagnostics.DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName)
        {
            // Verify that the property name matches a real,  
            // public, instance property on this object.
            if (TypeDescriptor.GetProperties(this)[propertyName] == null)
            {
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            this.VerifyPropertyName(propertyName);

            // Copying the delegate to a local means the null check and the call use the same
            // handler list even if a subscriber detaches in between.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                var e = new PropertyChangedEventArgs(propertyName);
                handler(this, e);
            }
        }
    }
}
