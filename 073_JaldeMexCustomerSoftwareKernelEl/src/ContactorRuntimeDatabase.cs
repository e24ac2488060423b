/*
 * Reads contactor offers from the database, converts each row to a ContactorSolution and keeps the
 * results in a private static object cache used by every reader here.
 * ReadContactorSolutionDictionary is the only reader that queries the database: on a cache miss it
 * loads all contactors, builds a dictionary keyed by database id and caches it. The list,
 * single-item and category readers all start from that dictionary, so once it is cached they make
 * no query. The single-item reader hands out clones, while the list and category readers return
 * the cached instances themselves.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Runtime.InteropServices;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData.Exceptions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData
{
	/// <summary>
	/// Contactor Runtime Database
	/// </summary>
	[Guid("C4CBBC1D-F862-470F-B5D1-ACDEF2C7DEDA")]
	public sealed class ContactorRuntimeDatabase : BaseRuntimeDatabase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ContactorRuntimeDatabase" /> class.
		/// </summary>
		private ContactorRuntimeDatabase()
		{
		}
		
        /// <summary>
        /// Entries in this shared cache are told apart by the class name, a method label and a key
        /// built from the call's parameter values.
        /// </summary>
        private static readonly ObjectCachManager ContactorObjectCatchManagerProperty = new ObjectCachManager("Cache contactor", 10, 10 , false);

		/// <summary>
		/// Reads the contactor solution dictionary.
		/// </summary>
		/// <returns>Contactor Solution Dictionary</returns>
		public static ContactorSolutionDictionary ReadContactorSolutionDictionary()
		{
		    // The method has no parameters, so the key is built from an empty parameter list and
		    // value array and is the same on every call.
		    string keySolutions = BaseCacheManager.BuildParameterKey(MethodInfo.GetCurrentMethod().GetParameters(), new object[0]);
		    ContactorSolutionDictionary contactorSolutions = (ContactorSolutionDictionary)ContactorObjectCatchManagerProperty.RetrieveCachedObject("ContactorRuntimeDatabase", "ReadContactorSolutions", true, keySolutions);
			if (contactorSolutions == null)
			{
                // Category Any with id -1 adds no WHERE clause, so every contactor row is read.
                DataTable contactorOfferDataTable = ReadContactorOfferDataTable(ContactorCategory.Any, -1);
				contactorSolutions = new ContactorSolutionDictionary();
					foreach (DataRow row in contactorOfferDataTable.Rows)
					{
						ContactorSolution contactorSolution = ConvertContactorRowOfferToThermalRelaysolution(row);
						// Dictionary.Add throws ArgumentException if two rows share a contactor
						// id; a row whose id column is null gets id -1 from the converter.
						contactorSolutions.Add(contactorSolution.ContactorDatabaseId, contactorSolution);
					}
				
				// The cached dictionary and its solutions are the same objects later callers
				// receive, so changing them changes what every later reader sees.
				ContactorObjectCatchManagerProperty.AddCachedObject("ContactorRuntimeDatabase", "ReadContactorSolutions", contactorSolutions, keySolutions);
			}
			
			return contactorSolutions;
		}

		/// <summary>
		/// Reads the contactor solutions list.
		/// </summary>
		/// <param name="contactorDatabaseIdList">The contactor database id list.</param>
		/// <returns>Contactor Solution List</returns>
		/// <exception cref="JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData.Exceptions.DataErrorException">thown when a database contactor ID had not been found in database</exception>
		public static List<ContactorSolution> ReadContactorSolutionsList(List<int> contactorDatabaseIdList)
		{
			ContactorSolutionDictionary contactors = ReadContactorSolutionDictionary();
			List<ContactorSolution> solutions = new List<ContactorSolution>();
			// Output keeps the order of the input ids and repeats an id as often as it appears; a
			// single unknown id throws DataErrorException and no partial list is returned.
			foreach (int contactorOfferDatabaseId in contactorDatabaseIdList)
			{
			    if (contactors.ContainsKey(contactorOfferDatabaseId))
					solutions.Add(contactors[contactorOfferDatabaseId]);
				else 
					throw new DataErrorException("The database contactor ID[" + 
					                             contactorOfferDatabaseId.ToString(System.Globalization.CultureInfo.CurrentCulture) +
					                             "] has not been found in database");
			}
			return solutions;
		}

		/// <summary>
		/// Reads the contactor solution.
		/// </summary>
		/// <param name="contactorDatabaseId">The contactor database id.</param>
		/// <returns>ContactorSolution</returns>
		/// <exception cref="JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData.Exceptions.DataErrorException">thown when a database contactor ID had not been found in database</exception>
		public static ContactorSolution ReadContactorSolution(int contactorDatabaseId)
		{
            // Ids of zero or below return null without loading anything.
            if (contactorDatabaseId > IntegerConstant.ZERO)
            {
                ContactorSolutionDictionary contactors = ReadContactorSolutionDictionary();
                // A known id returns Clone() of the cached entry rather than the entry itself.
                if (contactors.ContainsKey(contactorDatabaseId))
                    return contactors[contactorDatabaseId].Clone();
                else
                    throw new DataErrorException("The database contactor ID[" +
                                                 contactorDatabaseId.ToString(System.Globalization.CultureInfo.CurrentCulture) +
                                                 "] has not been found in database");
            }
            else
                return null;
		}

		/// <summary>
		/// Reads the contactor solution dictionary of the contactor category.
		/// </summary>
		/// <param name="contactorCategory">The thermal relay type.</param>
		/// <returns>Contactor Solution Dictionary</returns>
		public static ContactorSolutionDictionary ReadCategoryContactorSolutionDictionary(ContactorCategory contactorCategory)
		{
            // The category value is part of the key, so a filtered dictionary is cached once per
            // category.
            string keySolutions = BaseCacheManager.BuildParameterKey(MethodInfo.GetCurrentMethod().GetParameters(), new object[] { contactorCategory});
            ContactorSolutionDictionary contactorSolutions = (ContactorSolutionDictionary)ContactorObjectCatchManagerProperty.RetrieveCachedObject("ContactorRuntimeDatabase", "ReadCategoryContactorSolutions", true, keySolutions);
            
            if (contactorSolutions == null)
			{
				contactorSolutions = new ContactorSolutionDictionary();
				// Filtering runs over the full cached dictionary, so no extra query is made;
				// passing Any matches only contactors whose stored category is Any, such as rows
				// whose category column was null.
				foreach (ContactorSolution contactorSolution in ReadContactorSolutionDictionary().Values)
				{
					if (contactorSolution.Category == contactorCategory)
					{
						contactorSolutions.Add(contactorSolution.ContactorDatabaseId, contactorSolution);
					}
				}
				ContactorObjectCatchManagerProperty.AddCachedObject("ContactorRuntimeDatabase", "ReadCategoryContactorSolutions", contactorSolutions, keySolutions);
			}
			return contactorSolutions;
		}

		/// <summary>
		/// Reads the thermal relay list.
		/// </summary>
		/// <returns>DataTable</returns>
		private static DataTable ReadContactorOfferDataTable(ContactorCategory contactorCategory, int contactorId)
		{
		    List<IDbDataParameter> parameterList = new List<IDbDataParameter>();
            string query = "";
            
            query = "SELECT \r\n" +
                    "            "+RuntimeDatabaseManager.CONTACTOR_TABLE+"."+RuntimeDatabaseManager.CONTACTOR_CONTACTORID +", "+RuntimeDatabaseManager.CONTACTOR_TABLE+"."+RuntimeDatabaseManager.CONTACTOR_DESIGNATION +", "+RuntimeDatabaseManager.CONTACTOR_TABLE+"." +RuntimeDatabaseManager.CONTACTOR_CATEGORY +", \r\n" +
                    "            "+RuntimeDatabaseManager.CONTACTOR_TABLE+"."+RuntimeDatabaseManager.CONTACTOR_RATING +", "+RuntimeDatabaseManager.CONTACTOR_TABLE+"."+RuntimeDatabaseManager.CONTACTOR_VOLTAGEMIN +", \r\n" +
                    "            "+RuntimeDatabaseManager.CONTACTOR_TABLE+"."+RuntimeDatabaseManager.CONTACTOR_VOLTAGEMAX+", "+RuntimeDatabaseManager.CONTACTOR_INTERRUPTEDPOLES +" \r\n" +
                    "            FROM "+RuntimeDatabaseManager.CONTACTOR_TABLE;
            
            // whereOrAnd holds " WHERE " until the first condition is added and "AND " after it,
            // so each filter is joined correctly in any combination; for example, category Any
            // with id 5 adds only " WHERE <table>.<id column>=? ".
            string whereOrAnd = " WHERE ";
            if (contactorCategory != ContactorCategory.Any)
            {
                query += whereOrAnd + RuntimeDatabaseManager.CONTACTOR_TABLE+"."+ RuntimeDatabaseManager.CONTACTOR_CATEGORY + "=? ";
                // The placeholders are positional "?", so parameters must be added in the same
                // order as their conditions appear in the query text.
                parameterList.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_Category", contactorCategory.ToString()));
                whereOrAnd = "AND ";
            }
            // Ids of zero or below mean no id filter.
            if (contactorId > 0 )
            {
                query += whereOrAnd + RuntimeDatabaseManager.CONTACTOR_TABLE+"." + RuntimeDatabaseManager.CONTACTOR_CONTACTORID + "=? ";
                parameterList.Add(RuntimeDatabaseManager.KernelManager.CreateDBDataParameter("PARAM_contactorId", contactorId));
                whereOrAnd = "AND ";
            }
            return RuntimeDatabaseManager.KernelManager.ExecuteQueryToDataTable(query, parameterList);
		}

		/// <summary>
		/// Convert the contactor data row to a thermal relay solution.
		/// </summary>
		/// <param name="theRow">The row.</param>
		/// <returns>ContactorSolution</returns>
		private static ContactorSolution ConvertContactorRowOfferToThermalRelaysolution(DataRow theRow)
		{
			ContactorSolution theContactorSolution = ElectricalSolutionRessources.Instance.ContactorSolutionFactory.CreateContactorSolution();
			// Each column has a fallback for DBNull: -1 for id, voltages, rating and interrupted
			// poles, an empty designation and category Any.
			theContactorSolution.ContactorDatabaseId = ToInt32(theRow[RuntimeDatabaseManager.CONTACTOR_CONTACTORID], IntegerConstant.MINUS_ONE);
            theContactorSolution.VoltageMin = ToDouble(theRow[RuntimeDatabaseManager.CONTACTOR_VOLTAGEMIN], -1);
            theContactorSolution.VoltageMax = ToDouble(theRow[RuntimeDatabaseManager.CONTACTOR_VOLTAGEMAX], -1);
			theContactorSolution.Rating = ToDouble(theRow[RuntimeDatabaseManager.CONTACTOR_RATING], -1);
            theContactorSolution.Designation = ToString(theRow[RuntimeDatabaseManager.CONTACTOR_DESIGNATION], "");
			// Enum.Parse is case-sensitive here and throws ArgumentException for stored text it
			// cannot match to ContactorCategory.
			theContactorSolution.Category = (ContactorCategory)Enum.Parse(typeof(ContactorCategory), ToString(theRow[RuntimeDatabaseManager.CONTACTOR_CATEGORY], ContactorCategory.Any.ToString()));
            theContactorSolution.InterruptedPoles = ToInt32(theRow[RuntimeDatabaseManager.CONTACTOR_INTERRUPTEDPOLES], -1);
			return theContactorSolution;
		}
	}
}
