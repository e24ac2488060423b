using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Shapes;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
    /// <summary>
    /// Base for named, id-tagged elements drawn on the protection curve.
    /// </summary>
    public abstract class ProtectionElement : DependencyObject
    {
        public Guid Id { get; set; }

        public static readonly DependencyProperty NameProperty = DependencyProperty.Register( "Name", typeof( string ), typeof( ProtectionElement ), new FrameworkPropertyMetadata( "" ) );
        public string Name
        {
            get { return (string)GetValue( NameProperty ); }
            set { SetValue( NameProperty, value ); }
        }

        protected ProtectionElement( string name )
        {
            Name = name;
        }
    }

    public abstract class ProtectionShapeElement : ProtectionElement
    {
        public Shape Shape { get; set; }

        protected ProtectionShapeElement( string name ) : base( name )
        {
        }
    }

    public class ProtectionPathElement : ProtectionShapeElement
    {
        /// <summary>
        /// Handlers are attached to the initial Path; assigning another shape through Path or Shape
        /// leaves them on the old one.
        /// </summary>
        public ProtectionPathElement( double fillOpacity, string name ) : base( name )
        {
            Shape = new Path();
            FillOpacity = fillOpacity;
            // Low points start null while high points start as an empty list.
            originalHightPoints = new List<Point>();
            Shape.MouseMove += Shape_MouseMove;
            Shape.MouseEnter += Shape_MouseEnter;
            Shape.MouseLeave += Shape_MouseLeave;
        }

        private void Shape_MouseLeave( object sender, MouseEventArgs e )
        {
            OnMouseLeave( e );
        }

        private void Shape_MouseEnter( object sender, MouseEventArgs e )
        {
            OnMouseEnter( e );
        }

        private void Shape_MouseMove( object sender, MouseEventArgs e )
        {
            OnMouseMove( e );
        }

        public virtual void OnMouseMove( MouseEventArgs e )
        {
            
        }
        public virtual void OnMouseEnter( MouseEventArgs e )
        {
            // Hover raises fill opacity to 0.9; leaving restores FillOpacity. Both assume the
            // shape has a Fill brush.
            Shape.Fill.Opacity = 0.9;
        }
        public virtual void OnMouseLeave( MouseEventArgs e )
        {
            Shape.Fill.Opacity = FillOpacity;
        }

        public Path Path
        {
            get { return Shape as Path; }
            set { Shape = value; }
        }

        public double FillOpacity { get; set; }

        private List<Point> originalHightPoints;
        public List<Point> OriginalHightPoints
        {
            get { return originalHightPoints; }
            protected set { originalHightPoints = value; }
        }

        private List<Point> originalLowPoints;
        public List<Point> OriginalLowPoints
        {
            get { return originalLowPoints; }
            protected set { originalLowPoints = value; }
        }

        /// <summary>
        /// Detaches the hover handlers and drops the point lists; the shape itself is kept.
        /// </summary>
        public virtual void Clear()
        {
            if (Shape != null)
            {
                Shape.MouseMove -= Shape_MouseMove;
                Shape.MouseEnter -= Shape_MouseEnter;
                Shape.MouseLeave -= Shape_MouseLeave;
            }
            originalHightPoints = null;
            originalLowPoints = null;
        }
    }
}
