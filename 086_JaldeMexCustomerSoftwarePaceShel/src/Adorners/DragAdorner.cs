/*
 * Draws a semi-transparent, optionally scaled copy of a source element on an adorner layer and
 * moves it by an offset. The copy is one non-hit-testable rectangle painted with a VisualBrush of
 * the source. Position setters and SetPosition store the offsets and ask the parent AdornerLayer
 * to update, which makes WPF call GetDesiredTransform again to apply the new translation. Detach
 * takes the adorner off its layer.
 */
using System.Resources;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Adorners
{
    public class DragAdorner : Adorner
    {
        private double positionLeft;
        private double positionTop;
        private readonly Rectangle phantomRectangle;

        public DragAdorner( UIElement adornedElement, UIElement sourceElement, double sizeFactor ) : base( adornedElement )
        {
            // The size is fixed here from the source's current rendered size: a 200x100 source
            // with sizeFactor 0.5 gives a 100x50 rectangle, and later resizing of the source does
            // not change it.
            Size rectSize = new Size( sourceElement.RenderSize.Width * sizeFactor, sourceElement.RenderSize.Height * sizeFactor );

            phantomRectangle = new Rectangle
            {
                Width = rectSize.Width,
                Height = rectSize.Height,
                IsHitTestVisible = false,
                Fill = new VisualBrush( sourceElement )
            };

            Opacity = 0.7;
        }

        public double PositionLeft
        {
            get
            {
                return positionLeft;
            }
            set
            {
                positionLeft = value;

                UpdateAdorner();
            }
        }

        public double PositionTop
        {
            get
            {
                return positionTop;
            }
            set
            {
                positionTop = value;

                UpdateAdorner();
            }
        }

        public void Detach()
        {
            var adornerLayer = Parent as AdornerLayer;

            // Does nothing when the adorner is not in a layer, so a second call is harmless.
            if ( adornerLayer != null )
                adornerLayer.Remove( this );
        }


        public void SetPosition( double left, double top )
        {
            positionLeft = left;
            positionTop = top;

            UpdateAdorner();
        }

        public override GeneralTransform GetDesiredTransform( GeneralTransform transform )
        {
            // Composes the transform the layer supplies with a translation by the current offsets,
            // applied after it.
            return new GeneralTransformGroup
            {
                Children = 
                {
                    base.GetDesiredTransform( transform ),
                    new TranslateTransform( PositionLeft, PositionTop )
                }
            };
        }

        protected override Size MeasureOverride( Size constraint )
        {
            phantomRectangle.Measure( constraint );

            return phantomRectangle.DesiredSize;
        }

        protected override Size ArrangeOverride( Size finalSize )
        {
            phantomRectangle.Arrange( new Rect( finalSize ) );

            return finalSize;
        }

        protected override Visual GetVisualChild( int index )
        {
            return phantomRectangle;
        }

        protected override int VisualChildrenCount
        {
            get
            {
                return 1;
            }
        }
        
        private void UpdateAdorner()
        {
            // Until the adorner sits in an AdornerLayer, position changes are only stored and
            // nothing is redrawn.
            var parent = Parent as AdornerLayer;
            if ( parent != null )
            {
                parent.Update( AdornedElement );
            }
        }
    }
}
