using System;

namespace JaldeMex.Omega.Common.Toolkit
{
    /// <summary>
    /// A parameterless predicate used by the non-generic DelegateCommand.
    /// </summary>
    public delegate Boolean Predicate();
}
