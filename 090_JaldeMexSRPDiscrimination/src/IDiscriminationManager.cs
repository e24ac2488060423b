namespace JaldeMex.SRP.Discrimination
{
    public interface IDiscriminationManager
    {
        /// <summary>
        /// The Boolean result is the only success signal Open and Close return.
        /// </summary>
        bool Open(IDatabaseInfo databaseInfo);

        bool Close();

        IDiscriminationResult GetDiscriminationResult(
          IProtectionChoiceSettings upstreamDevice,
          IProtectionChoiceSettings downstreamDevice,
          double voltage,
          double ikMax);

        /// <summary>
        /// This overload takes no ikMax argument, unlike the one above.
        /// </summary>
        IDiscriminationResult GetDiscriminationResult(
           IProtectionChoiceSettings upstreamDevice,
           IProtectionChoiceSettings downstreamDevice,
           double voltage);

    }

    /// <summary>
    /// ErrorCode and ErrorDescription sit beside the state, so a result carries its own failure
    /// details.
    /// </summary>
    public interface IDiscriminationResult
    {
        DiscriminationStateEnum DiscriminationState
        {
            get;
        }

        double Limit
        {
            get;
        }

        int ErrorCode
        {
            get;
        }

        string ErrorDescription
        {
            get;
        }
    }
}
