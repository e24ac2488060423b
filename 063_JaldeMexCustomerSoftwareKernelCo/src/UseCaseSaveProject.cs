namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    using System;
    using System.IO;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.CustomerSoftware.Kernel.Project;
    using JaldeMex.CustomerSoftware.Kernel.Controller.ProjectUseCases;

    /// <summary>
    /// Use case to save customer project.
    /// </summary>
    public class UseCaseSaveProject : KernelUseCase
    {
        /// <summary>
        /// Constructor of UseCaseSaveProject.
        /// </summary>
        /// <param name="theParentController">parent controller.</param>
        public UseCaseSaveProject(KernelController theParentController)
            : base(theParentController)
        {
        }

        #region KernelUsecase

        /// <summary>
        /// Execute to save project.
        /// </summary>
        /// <param name="launchParameters">list of parameters.</param>
        /// <returns>true or false as success.</returns>
        protected override bool UseCaseTreatment(params object[] launchParameters)
        {
            return this.UseCaseTreatment((Stream)launchParameters[0]);
        }

        #endregion

        /// <summary>
        /// Method to execute the branch.
        /// </summary>
        /// <param name="stream">stream to save in.</param>
        /// <returns>true if done fine.</returns>
        protected virtual bool UseCaseTreatment(Stream stream)
        {
            // The context block is written first so a reader can learn the regulation area and
            // application family before it reads the project itself.
            BinSerializer.Save(
                new KernelProjectContext()
                {
                    RegulationAreaSetting =
                        ElectricalResourcesResources.Instance.RegulationAreaSetting,
                    UsedApplicationVersion =
                        KernelProject.GetApplicationFamilyCode(),
                    SaveDate =
                        DateTime.Now
                },
                stream);

            // Order on the stream is context, project, empty manual choice, then optional wishes;
            // a loader must read in the same order.
            BinSerializer.Save(this.ParentController.CurrentProject, stream);


            // Written empty: the manual choices are kept as wishes below rather than as sizing
            // results, yet the object still takes its place in the stream.
            NetworkManualChoiceSolution networkManualChoice = new NetworkManualChoiceSolution();


            BinSerializer.Save(networkManualChoice, stream);

            NetworkManualChoiceSolutionWishes networkManualChoiceWishes = new NetworkManualChoiceSolutionWishes();
            // The cast assumes the current network is a ComponentsGroup; any other type throws
            // InvalidCastException and nothing after this point is written.
            foreach (ElectricalNetworkComponent electricalComponent in this.ParentController.CurrentProject.CurrentElectricalNetwork.ElectricalComponents.Values)
            {
                // Wishes are refreshed from the component just before they are read so the saved
                // state matches the current choice.
                if (HasBeenManuallySet(electricalComponent.SizingResult))
                {
                    // manual choice : we save the wishes and not the electricalComponent
                    electricalComponent.UpdateSolutionWishes();
                    SolutionWishes solutionWishes = electricalComponent.SolutionWishes;
                    // Add throws on a duplicate id; ids are unique here because they come from the
                    // values of one dictionary pass.
                    networkManualChoiceWishes.ManualChoiceSolutionWishesDictionaryProperty.Add(electricalComponent.Id, solutionWishes);
                }

                IHasRcdResult rcdSizingResult = electricalComponent as IHasRcdResult;
                // Only components that carry an RCD result are checked, and only when that result
                // was itself set by hand.
                if (rcdSizingResult != null && HasBeenManuallySet(rcdSizingResult.RcdSizingResult))
                {
                    rcdSizingResult.UpdateRcdWishes(); // add the wishes for RCD to the dictionnary
                    RcdSolutionWishes rcdSolutionWishes = rcdSizingResult.RcdWishes;
                    networkManualChoiceWishes.RcdManualChoiceSolutionWishesDictionaryProperty.Add(electricalComponent.Id, rcdSolutionWishes);

                }


                //get cable method of installation wishes
                if (electricalComponent is JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetCable)
                {
                    JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetCable electricalComponentBis =
                        electricalComponent as JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.NetCable;
                    if (electricalComponentBis != null)
                    {

                        JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Cable cable =
                            electricalComponentBis.ElectricalComponent;

                        //direct link : default value is set always
                        if (cable != null
                            && cable.ComponentChangeChoice.Value != "DirectLink")
                        {
                            JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation.MethodOfInstallationWishes
                                wish = cable.GetMethodOfInstallationWishesFromCable;
                            networkManualChoiceWishes.CableMethodOfInstallationDisctionaryProperty.Add(electricalComponent.Id, wish);
                        }
                    }
                }

            }
            //here we can store every hasSizingResult with a manual choice that is in the actual network choice
            if (networkManualChoiceWishes.ManualChoiceSolutionWishesDictionaryProperty.Count != 0
                || networkManualChoiceWishes.RcdManualChoiceSolutionWishesDictionaryProperty.Count != 0
                || networkManualChoiceWishes.CableMethodOfInstallationDisctionaryProperty.Count !=0)
            {
                BinSerializer.Save(networkManualChoiceWishes, stream);
            }

            return true;
        }


        /// <summary>
        /// Is true if component choice has been changed manually.
        /// </summary>
        /// <param name="sizingResult">component result to test.</param>
        /// <returns>true if choice has been changed manualy.</returns>
        private static bool HasBeenManuallySet(ComponentSizingResult sizingResult)
        {
            if (sizingResult == null)
            {
                return false;
            }

            //choice check all type taken into account for manualy components.
            if (sizingResult.IsManualChoice)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Launch method of UseCaseSaveProject usecase.
        /// </summary>
        /// <param name="stream">stream to save.</param>
        /// <returns>true or false as success.</returns>
        public bool LaunchUseCase(Stream stream)
        {
            return base.LaunchUseCase(new object[] { stream });
        }
    }

    /// <summary>
    /// Serializable because it is written with BinSerializer; the getters create empty dictionaries
    /// on demand so callers never get null.
    /// </summary>
    [Serializable]
    public class NetworkManualChoiceSolution
    {
        private System.Collections.Generic.Dictionary<System.Guid, JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.ComponentSizingResult> manualChoiceComponentDictionaryProperty;
        private System.Collections.Generic.Dictionary<System.Guid, JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.RcdSizingResult> manualRcdChoiceComponentDictionaryProperty;

        public System.Collections.Generic.Dictionary<System.Guid, JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.RcdSizingResult> ManualRcdChoiceComponentDictionaryProperty
        {
            get
            {
                if (this.manualRcdChoiceComponentDictionaryProperty == null)
                {
                    this.manualRcdChoiceComponentDictionaryProperty = new System.Collections.Generic.Dictionary<System.Guid, JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.RcdSizingResult>();
                }
                return this.manualRcdChoiceComponentDictionaryProperty;
            }
            set
            {
                this.manualRcdChoiceComponentDictionaryProperty = value;
            }
        }

        public System.Collections.Generic.Dictionary<System.Guid, JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.ComponentSizingResult> ManualChoiceComponentDictionary
        {
            get
            {
                if (this.manualChoiceComponentDictionaryProperty == null)
                {
                    this.manualChoiceComponentDictionaryProperty = new System.Collections.Generic.Dictionary<System.Guid, JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.ComponentSizingResult>();
                }
                return this.manualChoiceComponentDictionaryProperty;
            }
            set
            {
                this.manualChoiceComponentDictionaryProperty = value;
            }
        }

    }
}
