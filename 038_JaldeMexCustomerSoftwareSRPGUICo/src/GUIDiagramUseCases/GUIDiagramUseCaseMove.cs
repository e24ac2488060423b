using System;
using System.Collections.ObjectModel;
using System.Drawing;

using Size = JaldeMex.CustomerSoftware.SRP.Diagram.Basics.Size;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.GUIDiagramUseCases
{
    /// <summary>
    /// Moves the diagram components of business objects by an offset; undone, it moves them back.
    /// Each move is its own use case, kept by the controller's undo history.
    /// </summary>
    public class GUIDiagramUseCaseMove : GUIUseCase, IUndoableUseCase
    {
        private Collection<Guid> movedObjects;

        private SizeF movedOffset;

        public GUIDiagramUseCaseMove(GUIController theParentController)
            : base(theParentController)
        {
        }

        /// <summary>
        /// True once a move that the diagram allows to undo has been made, until it is undone.
        /// </summary>
        public bool CanBeUndone { get; private set; }

        /// <summary>
        /// LaunchParameters: the business objects and the offset.
        /// </summary>
        protected override bool UseCaseTreatment(params object[] LaunchParameters)
        {
            SizeF offset = (SizeF)LaunchParameters[1];
            // The diagram tells no overlap between circuits moved together.
            GUIController.CurrentShematic.CurrentlyMovedBusinessComponents = (Collection<Guid>)LaunchParameters[0];
            foreach (Guid id in (Collection<Guid>)LaunchParameters[0])
            {
                GUIController.CurrentShematic.TranslateComponentTo(id, new Size(offset.Width, offset.Height));
            }
            GUIController.CurrentShematic.CurrentlyMovedBusinessComponents = new Collection<Guid>();
            Session.IsCurrentProjectModified = true;
            return true;
        }

        public bool Move(Collection<Guid> objects, SizeF offset, bool canBeUndone)
        {
            this.movedObjects = objects;
            this.movedOffset = offset;
            this.CanBeUndone = canBeUndone;
            return this.LaunchUseCase(this.CheckPreConditions, this.UseCaseTreatment, null, objects, offset);
        }

        public bool Undo()
        {
            this.CanBeUndone = false;
            return this.LaunchUseCase(this.CheckPreConditions, this.UseCaseTreatment, null, this.movedObjects, new SizeF(-this.movedOffset.Width, -this.movedOffset.Height));
        }
    }
}
