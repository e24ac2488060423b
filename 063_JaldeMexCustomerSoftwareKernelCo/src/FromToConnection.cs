namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    using System;

    /// <summary>
    /// A connection between two kept blocks, from the upstream block's id to the downstream
    /// block's id.
    /// </summary>
    public class FromToConnection
    {
        public FromToConnection(Guid fromComponentId, Guid toComponentId)
        {
            this.FromComponentId = fromComponentId;
            this.ToComponentId = toComponentId;
        }

        public Guid FromComponentId { get; private set; }

        public Guid ToComponentId { get; private set; }
    }
}
