using System;
using System.Collections.ObjectModel;
using System.Drawing;

using Size = JaldeMex.CustomerSoftware.SRP.Diagram.Basics.Size;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.GUIDiagramUseCases
{
    /// <summary>
    /// Resizes the diagram components of business objects (busbars); undone, it gives them their
    /// old size back. Each resize is its own use case, kept by the controller's undo history.
    /// </summary>
    public class GUIDiagramUseCaseResize : GUIUseCase, IUndoableUseCase
    {
        private Collection<Guid> resizedObjects;

        private SizeF resizeOffset;

        private SizeF oldSize;

        private SizeF newSize;

        public GUIDiagramUseCaseResize(GUIController theParentController)
            : base(theParentController)
        {
        }

        /// <summary>
        /// True once a resize has been made, until it is undone.
        /// </summary>
        public bool CanBeUndone { get; private set; }

        /// <summary>
        /// LaunchParameters: the business objects, the offset, the old and the new size.
        /// </summary>
        protected override bool UseCaseTreatment(params object[] LaunchParameters)
        {
            foreach (Guid id in (Collection<Guid>)LaunchParameters[0])
            {
                GUIController.CurrentShematic.ResizeComponent(id, ToDiagramSize((SizeF)LaunchParameters[1]), ToDiagramSize((SizeF)LaunchParameters[2]), ToDiagramSize((SizeF)LaunchParameters[3]));
            }
            Session.IsCurrentProjectModified = true;
            return true;
        }

        private static Size ToDiagramSize(SizeF size)
        {
            return new Size(size.Width, size.Height);
        }

        public bool Resize(Collection<Guid> objects, SizeF offset, SizeF oldSize, SizeF newSize)
        {
            this.resizedObjects = objects;
            this.resizeOffset = offset;
            this.oldSize = oldSize;
            this.newSize = newSize;
            this.CanBeUndone = true;
            return this.LaunchUseCase(this.CheckPreConditions, this.UseCaseTreatment, null, objects, offset, oldSize, newSize);
        }

        public bool Undo()
        {
            this.CanBeUndone = false;
            return this.LaunchUseCase(this.CheckPreConditions, this.UseCaseTreatment, null, this.resizedObjects, new SizeF(-this.resizeOffset.Width, -this.resizeOffset.Height), this.newSize, this.oldSize);
        }
    }
}
