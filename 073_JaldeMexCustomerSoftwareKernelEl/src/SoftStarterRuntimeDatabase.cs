using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData.Exceptions;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using JaldeMex.CustomerSoftware.Kernel.Logging;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
    #region GUID Management
    // A fixed COM GUID keeps the type's identity stable for COM clients across builds.
    [System.Runtime.InteropServices.Guid("C4CBBC1D-F862-470F-B5D1-ACDEF2C7DEDA")]
    #endregion
    /// <summary>
    /// Soft Starter runtime database class
    /// </summary>
    public sealed class SoftStarterRuntimeDatabase : BaseRuntimeDatabase
    {
        #region Private constructor
        /// <summary>
        /// Private constructor
        /// </summary>
        private SoftStarterRuntimeDatabase()
        {
        }

        #endregion

        #region Private fields
        /// <summary>
        /// One static cache is shared by every caller of this class, so all of them get the same
        /// dictionary instance; callers that modify the returned dictionary or its entries change
        /// what everyone else reads.
        /// </summary>
        private static readonly ObjectCachManager SoftStarterObjectCatchManagerProperty = new ObjectCachManager("Cache softStarter", 10, 10, false);
        #endregion
        #region Static methods
        #region Softstarter related methods
        /// <summary>
        /// Return a Soft Starter list
        /// </summary>
        /// <returns>SoftStarterSolution dictionnary</returns>
        public static SoftStarterSolutionDictionary ReadSoftStarterSolutionDictionary()
        {
            //create the cache key
            string cacheKey = BaseCacheManager.BuildParameterKey(System.Reflection.MethodBase.GetCurrentMethod().GetParameters());

            //first look for a cached object
            var theCachedDic = (SoftStarterSolutionDictionary)SoftStarterObjectCatchManagerProperty.RetrieveCachedObject("SoftStarterRuntimeDatabase", "ReadSoftStarterSolutions", true, cacheKey);

            // On a cache miss the whole catalogue is read (id -1 adds no WHERE clause) and stored
            // under the same class/method/key triple that the lookup above used, so later calls
            // skip the database.
            if (theCachedDic == null)
            {
                //read the Soft Starter in the datatable
                DataTable theDataTable = ReadSoftStarterOfferDataTable(-1);

                //create the result
                theCachedDic = new SoftStarterSolutionDictionary();

                //parse the result
                foreach (DataRow row in theDataTable.Rows)
                {
                    //convert the offer
                    SoftStarterSolution theSoftStarterSolution = ConvertSoftStarterRowOfferToSoftStartersolution(row);

                    //add the offer in the list
                    theCachedDic.Add(theSoftStarterSolution.SoftStarterDatabaseId, theSoftStarterSolution);
                }
                //cache the result
                SoftStarterObjectCatchManagerProperty.AddCachedObject("SoftStarterRuntimeDatabase", "ReadSoftStarterSolutions", theCachedDic, cacheKey);

            }

            return theCachedDic;
        }


        /// <summary>
        /// Read list of soft starter
        /// </summary>
        /// <param name="softStarterDatabaseIdList">Soft starter list id</param>
        /// <returns>A List of SoftStarterSolution</returns>
        public static List<SoftStarterSolution> ReadSoftStarterSolutionsList(List<int> softStarterDatabaseIdList)
        {
            //read the soft starter solution dictionnary
            SoftStarterSolutionDictionary theSoftStarterSolutionDictionary = ReadSoftStarterSolutionDictionary();

            //create the Return value
            var theReturnList = new List<SoftStarterSolution>();

            // A null id list throws here. An empty list returns an empty list, although the
            // catalogue is still loaded first.
            foreach (int theSoftStarterId in softStarterDatabaseIdList)
            {
                // Every requested id must exist in the catalogue. The first missing id aborts the
                // whole call with a DataErrorException and no partial list is returned. Duplicate
                // ids in the input produce duplicate entries in the output.
                if (theSoftStarterSolutionDictionary.ContainsKey(theSoftStarterId))
                    theReturnList.Add(theSoftStarterSolutionDictionary[theSoftStarterId]);
                else
                    throw new DataErrorException("The database softStarter ID[" + theSoftStarterId.ToString(CultureInfo.CurrentCulture) + "] has not been found in database");
            }

            return theReturnList;
        }

        /// <summary>
        /// Read soft starter
        /// </summary>
        /// <param name="softStarterDatabaseId">Soft starter id</param>
        /// <returns>A SoftStarterSolution</returns>
        public static SoftStarterSolution ReadSoftStarterSolution(int softStarterDatabaseId)
        {
            // Ids of zero or below mean "no soft starter" and return null without touching the
            // cache or the database; only positive ids that are missing from the catalogue raise a
            // DataErrorException.
            if (softStarterDatabaseId > 0)
            {
                //read the soft starter solution dictionnary
                SoftStarterSolutionDictionary theSoftStarterSolutionDictionary = ReadSoftStarterSolutionDictionary();
                if (theSoftStarterSolutionDictionary.ContainsKey(softStarterDatabaseId))
                    return theSoftStarterSolutionDictionary[softStarterDatabaseId];

                throw new DataErrorException("The database softStarter ID[" + softStarterDatabaseId.ToString(CultureInfo.CurrentCulture) + "] has not been found in database");
            }
            return null;
        }

        /// <summary>
        /// Read a datatable of SoftStarter related data
        /// </summary>
        /// <param name="softStarterId">id of the SoftStarter</param>
        /// <returns>A DataTable object</returns>
        private static DataTable ReadSoftStarterOfferDataTable(int softStarterId)
        {
            // An empty parameter list is passed through when no id filter applies.
            var pParameters = new List<IDbDataParameter>();

            string query = "";
            query = "SELECT SoftStarter.SoftStarterId, SoftStarter.Designation FROM SoftStarter";

            string whereString = " WHERE ";
            //id of the Soft Starter
            if (softStarterId > 0)
            {
                // The "?" is a positional placeholder, so parameters must be added in the same
                // order as their placeholders; the parameter name is not used for matching.
                query += whereString + "SoftStarter.SoftStarterId=? ";
                pParameters.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_softStarterId", softStarterId));
                // Any further condition appended after this one must use whereString so that it is
                // joined with AND rather than a second WHERE.
                whereString = "AND ";
            }


            //execute the query
            return RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, pParameters);
        }

        /// <summary>
        /// Convert a soft starter row into a soft starter solution
        /// </summary>
        /// <param name="theRow">The row in the datatable</param>
        /// <returns>A soft starter solution</returns>
        private static SoftStarterSolution ConvertSoftStarterRowOfferToSoftStartersolution(DataRow theRow)
        {
            //create the result
            SoftStarterSolution theSoftStarterSolution = ElectricalSolutionRessources.Instance.SoftStarterSolutionFactory.CreateSoftStarterSolution();

            //get the database id
            theSoftStarterSolution.SoftStarterDatabaseId = BaseRuntimeDatabase.ToInt32(theRow["SoftStarterId"], -1);

            //get Designation
            theSoftStarterSolution.Designation = BaseRuntimeDatabase.ToString(theRow["Designation"], "");

            return theSoftStarterSolution;
        }

        #endregion

        #endregion
    }

    /// <summary>
    /// The type adds nothing to Dictionary&lt;int, SoftStarterSolution&gt;; it exists so the cached
    /// object can be cast back to a named type.
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA2237:MarkISerializableTypesWithSerializable", Justification = "Must not be serialized")]
    public class SoftStarterSolutionDictionary : Dictionary<int, SoftStarterSolution>
    {

    }
}
