using System;
using System.Diagnostics;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// This class describes a use case involving the network processing
    /// </summary>
    public class NetworkUseCase : KernelUseCase
    {
        #region "Fields"

        /// <summary>
        /// A property that indicates to change the selfness property IsValid of the network if the usecase is launched successfully
        /// </summary>
        private bool _invalidateNetworkIfUseCaseSuccessProperty = true;

        #endregion

        #region "Constructor"

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkUseCase"/> class.
        /// </summary>
        /// <param name="theParentController">The parent controller.</param>
        public NetworkUseCase(KernelController theParentController)
            : base(theParentController)
        {
        }

        #endregion

        #region "Properties"

        /// <summary>
        /// Gets or sets a value indicating whether [invalidate network if use case success].
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [invalidate network if use case success]; otherwise, <c>false</c>.
        /// </value>
        public bool InvalidateNetworkIfUseCaseSuccess
        {
            get
            {
                return _invalidateNetworkIfUseCaseSuccessProperty;
            }
            set
            {
                _invalidateNetworkIfUseCaseSuccessProperty = value;
            }
        }

        #endregion

        #region "Process"

        /// <summary>
        /// Sizing results are cleared only after a successful run with invalidation enabled and a
        /// project and network loaded. A failed run leaves earlier results marked valid.
        /// </summary>
        protected override void Finish(Boolean executionWasOk, String theMessage)
        {
            //Network invalidation if needed
            if (executionWasOk
                && InvalidateNetworkIfUseCaseSuccess
                && ParentController.CurrentProject != null
                && ParentController.CurrentProject.CurrentElectricalNetwork != null)
            {
                ParentController.CurrentProject.CurrentElectricalNetwork.IsSizingResultValid = false;
            }
            base.Finish(executionWasOk, theMessage);
        }

        /// <summary>
        /// Method to launch the use case.
        /// </summary>
        /// <param name="launchParameters">The array that contains UC additional parameters.</param>
        /// <returns> true if the use case was treated successfully, false otherwise</returns>
        internal override bool LaunchUseCase(params Object[] launchParameters)
        {
            //Chrono for performances tests
            Stopwatch aStopWatch = new Stopwatch();
            // Suspension is counted per nesting level, so inner use cases share one suspension and
            // do not each raise property display events.
            bool wasSuccessful = false;
            aStopWatch.Start();
            //If nested calls to use cases, avoid sending multiple electricalPropertyChanged events
            SuspendElectricalPropertyDisplayEvent.EnableSuspendComponentDisplayEvent(true);
            try
            {
                wasSuccessful = base.LaunchUseCase(launchParameters);
                return wasSuccessful;
            }
            finally
            {
                //Arret du chrono
                bool suspendStatus = SuspendElectricalPropertyDisplayEvent.SuspendComponentDisplayEvent;

                // The release runs in finally, so the nesting counter stays balanced even when the
                // use case throws.
                SuspendElectricalPropertyDisplayEvent.DisableSuspendComponentDisplayEventAndRelease();

                if (SuspendElectricalPropertyDisplayEvent.CountOfNestedCallToSuspendDisplayEvent == 0)
                {
                    aStopWatch.Stop();
                }


                // The status is read before release, so Finish runs for every nesting level where
                // suspension was active, not only the outermost.
                if (suspendStatus)//if electrical display was suspended
                {
                    //delete it before sending the event to the gui
                    Finish(wasSuccessful, null);
                }
            }
        }
        #endregion
    }
}
