/*
 * Lists the text match modes a search can use, each with a fixed integer value.
 */
namespace JaldeMex.CustomerSoftware.IdqsFoundations.UserDataManagement
{
	#region SearchOperator enum

	public enum SearchOperator
	{
		Contains = 0,

		Equals = 1,

		StartsWith = 2,

		EndsWith = 3,

		Wildcards = 4
	}

	#endregion
}
