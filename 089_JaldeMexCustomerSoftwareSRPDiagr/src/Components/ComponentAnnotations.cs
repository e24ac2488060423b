using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace JaldeMex.CustomerSoftware.SRP.Diagram.Components
{

    /// <summary>
    /// Holds a component's annotations, one per BusinessAnnotationTypes key, and forwards their
    /// value and visibility changes as a single ComponentAnnotationChanged event.
    /// </summary>
    [Serializable]
    public class ComponentAnnotations : BaseComponent
    {
        #region Declarations

        public event EventHandler<ComponentAnnotationChangedEventArg> ComponentAnnotationChanged;

        private BaseComponent parent;
        private Dictionary<BusinessAnnotationTypes, Annotation> annotations;
        private Collection<Annotation> exploitationModeLinkedAnnotation;
        private BusinessAnnotationDisplayMode displayMode;
        #endregion

        #region Constructors
        public ComponentAnnotations()
        {
            annotations = new Dictionary<BusinessAnnotationTypes, Annotation>();
            exploitationModeLinkedAnnotation = new Collection<Annotation>();
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Throws ArgumentException on a duplicate type, but only after Parent is already set, so a
        /// rejected annotation is left pointing at this holder.
        /// </summary>
        public Annotation Add(BusinessAnnotationTypes annotationType, Annotation annotation)
        {
            annotation.Parent = this;
            annotations.Add(annotationType, annotation);
            // Mode-linked annotations are also listed separately, and Remove takes them out
            // of this list as well.
            if (annotation.ExploitationModeLinked)
                exploitationModeLinkedAnnotation.Add(annotation);

            annotation.AnnotationValueChanged += annotation_AnnotationValueChanged;
            annotation.AnnotationVisibilityChanged += annotation_AnnotationVisibilityChanged;

            return annotation;

        }

        /// <summary>
        /// Reports a value change of one child annotation under this holder as sender.
        /// </summary>
        void annotation_AnnotationValueChanged(object sender, EventArgs e)
        {
            Annotation annotation = sender as Annotation;
            if (ComponentAnnotationChanged != null && annotation != null)
                ComponentAnnotationChanged(this, new ComponentAnnotationChangedEventArg(annotation, ComponentAnnotationChangedType.ValueChanged));
        }

        /// <summary>
        /// Reports a visibility change of one child annotation under this holder as sender.
        /// </summary>
        void annotation_AnnotationVisibilityChanged(object sender, EventArgs e)
        {
            Annotation annotation = sender as Annotation;
            if (ComponentAnnotationChanged != null && annotation != null)
                ComponentAnnotationChanged(this, new ComponentAnnotationChangedEventArg(annotation, ComponentAnnotationChangedType.VisibilityChanged));
        }


        /// <summary>
        /// Returns the removed annotation, or null when the type was absent, and detaches handlers
        /// and Parent first so it raises no further events here.
        /// </summary>
        public Annotation Remove(BusinessAnnotationTypes annotationType)
        {
            Annotation annotation = null;
            if (annotations.ContainsKey(annotationType))
            {
                annotation = annotations[annotationType];
                annotations[annotationType].AnnotationValueChanged -= annotation_AnnotationValueChanged;
                annotations[annotationType].AnnotationVisibilityChanged -= annotation_AnnotationVisibilityChanged;
                annotations[annotationType].Parent = null;
                annotations.Remove(annotationType);
                exploitationModeLinkedAnnotation.Remove(annotation);

            }
            return annotation;
        }

        /// <summary>
        /// Returns null rather than throwing when no annotation exists for the type.
        /// </summary>
        public Annotation Annotation(BusinessAnnotationTypes annotationType)
        {
            if (annotations.ContainsKey(annotationType))
                return annotations[annotationType];
            else
                return null;
        }
        #endregion

        #region Public Properties

        public Collection<Annotation> ExploitationModeLinkedAnnotation
        {
            get { return exploitationModeLinkedAnnotation; }
        }

        /// <summary>
        /// Raises the event only on a real change, and it passes the Name annotation, so a holder
        /// without one throws KeyNotFoundException when a listener is attached.
        /// </summary>
        public BusinessAnnotationDisplayMode DisplayMode
        {
            get
            {
                return displayMode;
            }
            set
            {
                if (displayMode != value)
                {
                    displayMode = value;
                    if (ComponentAnnotationChanged != null)
                        ComponentAnnotationChanged(this, new ComponentAnnotationChangedEventArg(annotations[BusinessAnnotationTypes.Name], ComponentAnnotationChangedType.DisplayModeChanged));
                }
            }
        }

        public BaseComponent Parent
        {
            get { return parent; }
            set { parent = value; }
        }
        #endregion

    }
}
