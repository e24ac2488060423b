namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;

    using JaldeMex.CustomerSoftware.Kernel.Logging;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.BtsFilters;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Collections;

    /// <summary>
    /// Sizes busbar trunking by passing all catalogue solutions through the generated filters in
    /// order, sorting the survivors and keeping the best one as the current solution.
    /// </summary>
    public class BtsSizingController : SizingController
    {
        #region Fields

        private BtsSizingWishes sizingWishes;
        private BtsFilterGenerator _btsFilterGenerator;
        private List<BtsFilter> _btsFilters;
        private BtsSolutionRepository _btsBtsSolutionRepository;

        #endregion

        #region Constructors

        public BtsSizingController()
        {
            this._btsBtsSolutionRepository = BtsSolutionRepository.Instance;
            this.ComponentSizingResult = new BtsSizingResult();
            this._btsFilterGenerator = new BtsFilterGenerator();
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Hides the base property with a typed view; the cast holds because only the constructor
        /// assigns it, with a BtsSizingResult.
        /// </summary>
        public new BtsSizingResult ComponentSizingResult
        {
            get
            {
                return (BtsSizingResult)base.ComponentSizingResult;
            }
            private set
            {
                base.ComponentSizingResult = value;
            }
        }

        public BtsFilterGenerator BtsFilterGenerator
        {
            get
            {
                return this._btsFilterGenerator;
            }

            set
            {
                _btsFilterGenerator = value;
            }
        }

        public BtsSolutionRepository BtsSolutionRepository
        {
            get
            {
                return this._btsBtsSolutionRepository;
            }

            set
            {
                _btsBtsSolutionRepository = value;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Sizes with an empty component id and placeholder names, writes the time taken to the
        /// console, and discards the success flag.
        /// </summary>
        public void TimedSizing(BtsSizingWishes btsSizingWishes, bool isFixedSizing)
        {
            var sw = new Stopwatch();
            sw.Start();

            this.Size(btsSizingWishes, default(Guid), "Test", "Test", isFixedSizing);

            sw.Stop();
            long timedTaken = sw.ElapsedMilliseconds;
            Console.WriteLine(@"Time to size: " + timedTaken + @" ms");
        }

        public void TimedSizing(BtsSizingWishes btsSizingWishes)
        {
            this.TimedSizing( btsSizingWishes, false );
        }


        public override bool Size(SizingWishes wishes, Guid theSizedComponentId,
                                 string theSizedFunctionalBlockName,
                                 string theSizedComponentName,
                                 bool isFixedSizing)
        {
            this.SizedComponentId = theSizedComponentId;
            // Clears the previous current solution and alternatives, but leaves earlier sizing
            // messages in place.
            this.ClearResults();

            this.sizingWishes = (BtsSizingWishes)wishes;

            this._btsFilters = this._btsFilterGenerator.GenerateFilters( this.sizingWishes, isFixedSizing );

            List<BtsSolution> result = this._btsBtsSolutionRepository.ReadAllBtsSolution();

            foreach ( BtsFilter btsFilter in this._btsFilters )
            {
                // Init runs before each filter so it sees the current wishes and sizing mode; a
                // reused filter would otherwise keep the previous run's state.
                btsFilter.Init( this.sizingWishes, isFixedSizing, this.SizedComponentId );

                result = btsFilter.Filter( result );
                // Stops at the first filter that empties the list, so only that filter's error
                // message is reported and later filters never run.
                if ( result.Count == 0 )
                {
                    SizingMessage btsErrorMessage = btsFilter.ReturnErrorMessage();
                    this.ComponentSizingResult.SizingMessageCollection.Add( btsErrorMessage );

                    this.ComponentSizingResult.SolutionList = new SolutionCollection();
                    this.ComponentSizingResult.CurrentSolution = null;
                    return false;
                }
            }

            // A coordination entry with application None selects the lighting ranking; otherwise
            // the power-distribution ranking is used.
            this.Sort( result );

            DebugFilteredSolution("After Sorting", result);

            // The first ranked option becomes the current solution and its messages are copied
            // into the result; the rest are kept as alternatives in ranked order.
            for ( int i = 0; i < result.Count; i++ )
            {
                if ( i == 0 )
                {
                    this.ComponentSizingResult.CurrentSolution = result[i];

                    foreach ( SizingMessage sizingMessage in this.ComponentSizingResult.CurrentSolution.SizingMessageList )
                    {
                        this.ComponentSizingResult.SizingMessageCollection.Add( sizingMessage );
                    }
                }
                else
                {
                    this.ComponentSizingResult.SolutionList.Add( result[i] );
                }
            }
            return true;
        }


        private void Sort(List<BtsSolution> solutions)
        {
            if ( this.sizingWishes.BtsSizingWhishesCoordinationList.Any(
                                    whishe => whishe.Application == BtsApplicationTypeOf.None ) )
            {
                solutions.Sort( new BtsLigthningSolutionComparer() );
            }
            else
            {
                solutions.Sort( new BtsTransmissionAndDistributionBts(this.sizingWishes.Polarity) );
            }
        }

        /// <summary>
        /// Writes the column title once before the first option, then one info line per option;
        /// with an empty list nothing is written after the header lines.
        /// </summary>
        private static void DebugFilteredSolution(string debugName, List<BtsSolution> solutions)
        {
            Log4NetLogger.Info(typeof(BtsSizingController), "=====================");
            Log4NetLogger.Info(typeof(BtsSizingController), debugName);

            int i = 1;

            foreach (BtsSolution solution in solutions)
            {
                if (i == 1)
                {
                    Log4NetLogger.Info(typeof(BtsSizingController), solution.TitleDebugString());
                }

                Log4NetLogger.Info(typeof(BtsSizingController), solution.ToDebugString());
                i++;
            }
        }

        private void ClearResults()
        {
            this.ComponentSizingResult.CurrentSolution = null;
            this.ComponentSizingResult.SolutionList.Clear();
        }


        /// <summary>
        /// Copies the current solution's Iz onto the fixed solution; it does nothing when either is
        /// null.
        /// </summary>
        public void UpdateIzForFixedSolution(BtsSolution fixedSolution)
        {
            if ( fixedSolution == null )
            {
                return;
            }
            {
                if ( this.ComponentSizingResult.CurrentSolution != null )
                {
                    fixedSolution.Iz = this.ComponentSizingResult.CurrentSolution.Iz;
                }
            }
        }
        #endregion
    }
}
