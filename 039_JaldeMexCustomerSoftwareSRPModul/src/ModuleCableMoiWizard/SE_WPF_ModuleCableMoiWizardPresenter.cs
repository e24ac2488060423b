using Microsoft.Practices.Composite.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Services;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SRPBaseModules;
using JaldeMex.CustomerSoftware.SRP.Modules.Schema.Data;
using JaldeMex.CustomerSoftware.SRP.Modules.Schema.Data.Neutral;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using Unity;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleCableMoiWizard
{
    /// <summary>
    /// Presenter of the cable method of installation wizard.
    /// </summary>
    public class SE_WPF_ModuleCableMoiWizardPresenter : SRPBaseModuleViewModel, ISE_WPF_ModuleCableMoiWizardPresenter
    {
       #region Fields
        /// <summary>
        /// Setting MethodOfInstallation also updates the drawing data and MoiData, so the three
        /// stay in step.
        /// </summary>
        private CableMethodOfInstallation methodOfInstallation;
        private NeutralMethodOfInstallationData moiData;
        private CableMoiDrawingData cableMoiDrawingData;
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SE_WPF_ModuleCableMoiWizardPresenter"/> class.
        /// </summary>
        public SE_WPF_ModuleCableMoiWizardPresenter(IEventAggregator eventaggregator)
            : base(eventaggregator)
        {
            //init data
            CableMoiDrawingData = new CableMoiDrawingData();
        }
        #endregion

        /// <summary>
        /// Gets or sets the CableMoiDrawingData
        /// </summary>
        public CableMoiDrawingData CableMoiDrawingData
        {
            get { return cableMoiDrawingData; }
            set
            {
                cableMoiDrawingData = value;
                // This raises "CableMoiDrawingData" and "MoiDrawingSituation", so bindings to
                // both are refreshed by this setter.
                OnPropertyChanged("CableMoiDrawingData");
                OnPropertyChanged("MoiDrawingSituation");
            }
        }


        /// <summary>
        /// Gets or sets the Method of Installation Data.
        /// </summary>
        /// <value>The Method of Installation Data.</value>
        public NeutralMethodOfInstallationData MoiData
        {
            get { return moiData; }
            set
            {
                moiData = value;
                OnPropertyChanged("MoiData");
            }
        }
        
        /// <summary>
        /// Gets the Related Cable Method of Installation.
        /// </summary>
        /// <value>The Related Cable Method of Installation.</value>
        public CableMethodOfInstallation MethodOfInstallation
        {
            get
            {
                return methodOfInstallation;
            }
            set
            {
                methodOfInstallation = value;
                // The drawing data is updated before MoiData is raised, so views refreshed by the
                // MoiData change see the new method.
                CableMoiDrawingData.MyCableMethodOfInstallation = methodOfInstallation;
                // MoiData is rebuilt from the factory every time, replacing any earlier value.
                MoiData = MethodOfInstallationDataFactory.Instance.getMOIData(methodOfInstallation);
                OnPropertyChanged("MethodOfInstallation");
            }
        }

        /// <summary>
        /// Gets or sets the MoiDrawingSituation
        /// </summary>
        public MethodOfInstallationDrawingData MoiDrawingSituation
        {
            // This reads from CableMoiDrawingData, so replacing that object changes the value
            // and the CableMoiDrawingData setter raises this property.
            get { return CableMoiDrawingData.MoiDrawingSituation; }
            set
            {
                CableMoiDrawingData.MoiDrawingSituation = value;
                OnPropertyChanged("MoiDrawingSituation");
            }
        }
    }
}
