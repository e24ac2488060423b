namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;

    /// <summary>
    /// Loads all ranges and busbar rows once into a process-wide instance; later catalogue changes
    /// are not seen until restart.
    /// </summary>
    public class BtsSolutionRepository
    {
        #region Static Fields

        /// <summary>
        /// Built during type initialization, so a database read failure here surfaces as a type
        /// initializer exception.
        /// </summary>
        private static readonly BtsSolutionRepository _instance = new BtsSolutionRepository();

        #endregion

        #region Fields

        private List<BtsDataSolution> _allBts = new List<BtsDataSolution>();
        private List<BtsRange> _allRanges = new List<BtsRange>();

        #endregion

        #region Constructors

        public BtsSolutionRepository()
        {
            this.ReadAllRangesAndSolutions();
        }

        #endregion

        private void ReadAllRangesAndSolutions()
        {
            // Ranges must be loaded before solutions, because each solution looks up its range
            // during loading.
            this._allRanges = ReadAllBtsRanges();
            this._allBts = this.ReadAllBtsDataSolutions();
        }

        #region Public Methods and Operators

        public static List<BtsRange> ReadAllBtsRanges()
        {
            var btsRanges = new List<BtsRange>();

            var readAllRange = BtsRuntimeDatabase.ReadAllRange();

            foreach ( DataRow row in readAllRange )
            {
                btsRanges.Add( new BtsRange( row ) );
            }

            return btsRanges;
        }


        public static BtsSolutionRepository Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        ///   READ BTS
        /// </summary>
        private List<BtsDataSolution> ReadAllBtsDataSolutions()
        {
            var readAllBts = new List<BtsDataSolution>();

            var readAll = BtsRuntimeDatabase.ReadAllBts();

            foreach ( DataRow row in readAll )
            {
                var btsSolution = new BtsDataSolution( row );
                // Find returns null when no range has this id, so a solution can carry a null
                // Range.
                btsSolution.Range = this.GetRange( btsSolution.RangeId );

                readAllBts.Add( btsSolution );
            }

            return readAllBts;
        }

        /// <summary>
        /// Returns new BtsSolution objects on each call, so filters and sorting can change them
        /// without altering the cached rows.
        /// </summary>
        public virtual List<BtsSolution> ReadAllBtsSolution()
        {
            var readAllBtsSolutions = new List<BtsSolution>();

            foreach ( BtsDataSolution btsDataSolution in this._allBts )
            {
                var btsSolution = new BtsSolution( btsDataSolution );

                this.BtsConstitutionPriotityAssign(btsSolution);

                readAllBtsSolutions.Add( btsSolution );
            }

            return readAllBtsSolutions;
        }

        private BtsRange GetRange(int rangeId)
        {
            return this._allRanges.Find( r => r.RangeId == rangeId );
        }

        /// <summary>
        /// Maps each busbar id to its short-circuit withstand for this breaker and voltage; if an
        /// id repeats, the first row wins.
        /// </summary>
        public static Dictionary<int, int> GetTableForId(int cbBreakerId, int voltage)
        {
            var dic = new Dictionary<int, int>();

            DataTable table = BtsRuntimeDatabase.GetShortCircuitWithstand( cbBreakerId, voltage);

            for ( int i = 0; i < table.Rows.Count; i++ )
            {
                DataRow row = table.Rows[i];
                if ( !dic.ContainsKey((int)row["BtsId"]) )
                {
                    dic.Add( (int)row["BtsId"], (int)row["ShortCircuitWithstand"] );
                }
            }

            return dic;
        }

        public List<BtsSolution> ReadAllBtsSolutionForApplication(List<BtsApplicationTypeOf> applications)
        {
            List<BtsSolution> ls = this.ReadAllBtsSolution();

            // A null or empty application list means no restriction, so every solution is
            // returned.
            if ( applications == null || applications.Count == 0 )
            {
                return ls.ToList();
            }

            return
                ls.Where( btsSolution => btsSolution.SupportAtLeastOneApplication( applications ) ).
                   ToList();
        }

        #endregion


        /// <summary>
        /// Single throws if the constitution string has no priority entry or has more than one.
        /// </summary>
        private void BtsConstitutionPriotityAssign(BtsSolution btsSolution)
        {
            // The priority table is read again for every solution built.
            int priority =
                ElectricalResourcesResources.Instance.ElectricalRessourcesFactory.CreateCanalisReader().
                                       ReadPriorityValue().Where( p => p.Key == btsSolution.ConstitutionString ).
                                       Select( p => p.Value ).Single();

            btsSolution.Priority = priority;
        }
    }
}
