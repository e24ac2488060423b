namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Number of products in the feeder.
    /// </summary>
    public enum MotorBlockProductsNumberOf : int
    {
        /// <summary>
        /// Feeder for circuit requiring one protective device as circuit breaker, switch moulded case with fuses or element of wiring system (bus, tapoff unit, bus riser, overhead distribution unit)
        /// </summary>
        Product1 = 0,

        /// <summary>
        /// Motor feeder for motor of poer till 250kW requiring a control device, a protection device.
        /// </summary>
        Products2 =1,

        /// <summary>
        /// Motor feeder for motor of nominal power being from 250kW to 630kW.
        /// Generator feeder of absolute nominal power till 250kW. For generator feeding circuit, VPO are used either for mainshift (changeover switch) or for generator disconnecting unit. The last has to be connected to PCC.
        /// </summary>
        Products3 = 2,
    }
}
