using System;

namespace JaldeMex.CustomerSoftware.SRP.Diagram.Components
{

    /// <summary>
    /// Carries which annotation changed and whether its value, visibility or display mode changed.
    /// </summary>
    public class ComponentAnnotationChangedEventArg : EventArgs
    {
        private Annotation annotation;
        private ComponentAnnotationChangedType componentAnnotationChangedType;

        public ComponentAnnotationChangedEventArg(Annotation annotation, ComponentAnnotationChangedType componentAnnotationChangedType)
        {
            this.annotation = annotation;
            this.componentAnnotationChangedType = componentAnnotationChangedType;
        }

        public Annotation Annotation
        {
            get { return annotation; }
        }

        public ComponentAnnotationChangedType ComponentAnnotationChangedType
        {
            get { return componentAnnotationChangedType; }
        }
    }
}
