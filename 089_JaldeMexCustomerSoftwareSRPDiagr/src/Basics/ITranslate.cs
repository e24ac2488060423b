namespace JaldeMex.CustomerSoftware.SRP.Diagram.Basics
{
    public interface ITranslate
    {
        /// <summary>
        /// This moves by a float offset on each axis. signalMessage is passed with every move and
        /// the bool result is returned to the caller.
        /// </summary>
        bool Translate(float deltaX, float deltaY, bool signalMessage);
    }
}
