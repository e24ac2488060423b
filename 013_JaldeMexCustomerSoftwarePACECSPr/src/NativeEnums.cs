namespace JaldeMex.CustomerSoftware.PACE.CSProxyManagement
{
    /// <summary>
    /// Credential types of the Windows credentials set (wincred.h).
    /// </summary>
    public enum CredentialType : uint
    {
        Generic = 1,
        DomainPassword = 2,
        DomainCertificate = 3,
        DomainVisiblePassword = 4
    }

    /// <summary>
    /// Persistence of a credential in the Windows credentials set (wincred.h).
    /// </summary>
    public enum CredentialPersistence : uint
    {
        Session = 1,
        LocalMachine = 2,
        Enterprise = 3
    }

    /// <summary>
    /// Return codes of the Windows credentials window (Win32 error codes).
    /// </summary>
    public enum CredentialUIReturnCode : uint
    {
        NoError = 0,
        InvalidParameter = 87,
        InsufficientBuffer = 122,
        InvalidFlags = 1004,
        NotFound = 1168,
        Cancelled = 1223,
        NoSuchLogonSession = 1312,
        InvalidAccountName = 1315
    }
}
