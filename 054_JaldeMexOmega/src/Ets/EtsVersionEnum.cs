/*
 * ETS versions whose numeric values equal the version number, with None as 0.
 */
namespace JaldeMex.Omega.Ets
{
    public enum EtsVersionEnum
    {
        None = 0,
        ETS5 = 5,
        ETS6 = 6,
    }
}
