namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.GUIDiagramUseCases
{
    /// <summary>
    /// A use case that can reverse its effect. Undo is only valid when CanBeUndone is true.
    /// </summary>
    public interface IUndoableUseCase
    {
        bool CanBeUndone { get; }

        bool Undo();
    }
}
