/*
 * Gives the whole process one gateway object that holds a single CryptographyManager and a single
 * ReverseShellSecurityChecker. Each is created the first time its property is read and reused
 * after that.
 */
using System;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.SecurityAuditor
{
	public sealed class SecurityGateway
	{
		//The SecurityGateway is a singleton class
		public static SecurityGateway Instance
		{
			get
			{
				return lazy.Value;
			}
		}

		/// <summary>
		/// Lazy's default thread-safe mode runs the private constructor only once, on the first
		/// read of Instance.
		/// </summary>
		private static readonly Lazy<SecurityGateway> lazy = new Lazy<SecurityGateway>(()=> { return new SecurityGateway(); });

		//the reverse shell security check class
		public ReverseShellSecurityChecker ReverseShellSecurityCheck
		{
			get
			{
				if(this._reverseShellSecurityChecker == null)
				{
					this._reverseShellSecurityChecker = new ReverseShellSecurityChecker();
				}
				return this._reverseShellSecurityChecker;
			}
		}

		public CryptographyManager CryptographyManager
		{
			get
			{
				if(this._cryptographyManager == null)
				{
					this._cryptographyManager = new CryptographyManager();
				}
				return this._cryptographyManager;
			}
		}

		private SecurityGateway() { }//private constructor

		CryptographyManager _cryptographyManager;
		ReverseShellSecurityChecker _reverseShellSecurityChecker;
	}
}
