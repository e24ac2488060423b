using System;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SecurityAuditor
{
	//reverse shell security checker is a class which contains all the required function for perfroming a reverse shell security check
	[Serializable]
	public class ReverseShellSecurityChecker
	{
		public PDFSecurityChecker PDFSecurityChecker
		{
			get;
			private set;
		}

		public ReverseShellSecurityChecker()
		{
			this.PDFSecurityChecker = new PDFSecurityChecker();
		}
	}
}
