/*
 * Marks user data as public or private, stored as zero and one.
 */
namespace JaldeMex.CustomerSoftware.IdqsFoundations.UserDataManagement
{
	#region UserDataAccessType enum

	public enum UserDataAccessType
	{
		Public = 0,
		Private = 1
	}

	#endregion
}
