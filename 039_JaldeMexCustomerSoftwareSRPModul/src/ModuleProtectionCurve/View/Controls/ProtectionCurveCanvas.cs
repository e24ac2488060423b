namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleProtectionCurve.View.Controls
{
    using System;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Resources;
    using System.Windows.Shapes;
    using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View;

    /// <summary>
    ///   Un canvas pour les courbes de protection.
    /// </summary>
    public class ProtectionCurveCanvas : Canvas, IDisposable
    {
        /// <summary>
        ///   Déclaration de la dependency property pour les courbes.
        /// </summary>
        public static readonly DependencyProperty ShapeCollectionProperty =
            DependencyProperty.Register("ShapeCollection", typeof(ObservableCollection<ProtectionCurve>), typeof(ProtectionCurveCanvas), new FrameworkPropertyMetadata(null, OndShapeCollectionPropertyChanged));

        /// <summary>
        ///   Déclaration de la dependency property pour les courbes des câbles.
        /// </summary>
        public static readonly DependencyProperty ConductorThermalCurveCollectionProperty =
            DependencyProperty.Register("ConductorThermalCurveCollection", typeof(ObservableCollection<ConductorThermalCurve>), typeof(ProtectionCurveCanvas), new FrameworkPropertyMetadata(null, OnConductorThermalCurveCollectionPropertyChanged));

        /// <summary>
        ///   Conductor Thermal Curve Collection
        /// </summary>
        public static readonly DependencyProperty SecondConductorThermalCurveCollectionProperty =
            DependencyProperty.Register("SecondConductorThermalCurveCollection", typeof(ObservableCollection<ConductorThermalCurve>), typeof(ProtectionCurveCanvas), new FrameworkPropertyMetadata(null, OnSecondConductorThermalCurveCollectionPropertyChanged));

        /// <summary>
        ///   Déclaration de la dependency property pour les courbes de décoration.
        /// </summary>
        public static readonly DependencyProperty DecoratorCurveCollectionProperty =
            DependencyProperty.Register("DecoratorCurveCollection", typeof(ObservableCollection<DecoratorCurve>), typeof(ProtectionCurveCanvas), new FrameworkPropertyMetadata(null, OnDecoratorCurveCollectionPropertyChanged));

        /// <summary>
        /// Dependency property for RCD curves.
        /// </summary>
        public static readonly DependencyProperty RcdCurveCollectionProperty =
            DependencyProperty.Register("RcdCurveCollection", typeof(ObservableCollection<RcdCurve>), typeof(ProtectionCurveCanvas), new FrameworkPropertyMetadata(null, OnRcdCurveCollectionPropertyChanged));

        /// <summary>
        ///   Décalration de la dependency property pour l'abscisse minimale.
        /// </summary>
        public static readonly DependencyProperty MinXProperty =
            DependencyProperty.Register("MinX", typeof(double), typeof(ProtectionCurveCanvas), new FrameworkPropertyMetadata((double)0, OnMinXPropertyChanged));

        /// <summary>
        ///   Décalration de la dependency property pour l'ordonnée minimale.
        /// </summary>
        public static readonly DependencyProperty MinYProperty =
            DependencyProperty.Register("MinY", typeof(double), typeof(ProtectionCurveCanvas), new FrameworkPropertyMetadata((double)0, OnMinYPropertyChanged));

        /// <summary>
        ///   Décalration de la dependency property pour l'abscisse maximale.
        /// </summary>
        public static readonly DependencyProperty MaxXProperty =
            DependencyProperty.Register("MaxX", typeof(double), typeof(ProtectionCurveCanvas), new FrameworkPropertyMetadata((double)0, OnMaxXPropertyChanged));

        /// <summary>
        ///   Décalration de la dependency property pour l'ordonnée maximale.
        /// </summary>
        public static readonly DependencyProperty MaxYProperty =
            DependencyProperty.Register("MaxY", typeof(double), typeof(ProtectionCurveCanvas), new FrameworkPropertyMetadata((double)0, OnMaxYPropertyChanged));

        /// <summary>
        ///   Déclaration de la DP pour l'étiquette de l'axe ordonné.
        /// </summary>
        public static readonly DependencyProperty AxisOrdinateLabelProperty =
            DependencyProperty.Register("AxisOrdinateLabel", typeof(string), typeof(ProtectionCurveCanvas), new FrameworkPropertyMetadata(string.Empty, OnAxisOrdinateLabelPropertyChanged));

        /// <summary>
        ///   Déclaration de la DP pour l'étiquette de l'axe des abscisses.
        /// </summary>
        public static readonly DependencyProperty AxisAbsisceLabelProperty =
            DependencyProperty.Register("AxisAbsisceLabel", typeof(string), typeof(ProtectionCurveCanvas), new FrameworkPropertyMetadata(string.Empty, OnAxisAbsisceLabelPropertyChanged));

        /// <summary>
        ///   Déclaration de DP du zoom.
        /// </summary>
        public static readonly DependencyProperty ZoomProperty =
            DependencyProperty.Register("Zoom", typeof(double), typeof(ProtectionCurveCanvas), new FrameworkPropertyMetadata((double)100, OnZoomPropertyChanged));

        private const double xAxisOrdinateOffset = 40;
        private const double yAxisAbscissOffset = 50;
        private const double topMargin = 10;
        private const double rightMargin = 30;
        private const double xAxisLabelAbscissOffset = -10;
        private const double yAxisLabelOrdinateOffset = 15;
        private const double maximunDisplayedSize = 300;

        private readonly TextBox pointCoordinates = new TextBox();
        private readonly Rectangle background = new Rectangle();
        private readonly ScaleTransform scaleTransform;
        private readonly TranslateTransform translateTransform;
        private readonly ScaleTransform coordScaleTransform;
        private readonly ScaleTransform axisLabelTransform;
        private readonly TransformGroup verticalAxisLabelTextTransform;
        private double decadeToDisplayInEachDirections = -1;

        private Point prevDragPos;

        // The ObservableCollection containing our curves.
        private ObservableCollection<ProtectionCurve> curvesStuf = new ObservableCollection<ProtectionCurve>();

        // The ObservableCollection containing our axis.
        private ObservableCollection<UIElement> axisStuf = new ObservableCollection<UIElement>();
        private Size originalSize;
        private Cursor handCursor;

        private Color mainGridColor = Colors.Gray;
        private Color subGridColor = Colors.LightGray;

        // Currently added curve collection ( use for observing )
        private ObservableCollection<ProtectionCurve> currentShapeCollectionProperty;
        private ObservableCollection<ConductorThermalCurve> currentConductorThermalCurveCollectionProperty;
        private ObservableCollection<ConductorThermalCurve> currentSecondConductorThermalCurveCollectionProperty;
        private ObservableCollection<DecoratorCurve> currentDecoratorCurveCollectionProperty;
        private ObservableCollection<RcdCurve> currentRcdCurveCollectionProperty;

        // The ObservableCollection containing the decorator curves
        private ObservableCollection<DecoratorCurve> decoratorCurveStuf = new ObservableCollection<DecoratorCurve>();

        // The ObservableCollection containing the conductor thermal curves
        private ObservableCollection<ConductorThermalCurve> conductorThermalCurveStuf = new ObservableCollection<ConductorThermalCurve>();

        // The ObservableCollection containing the conductor thermal curves
        private ObservableCollection<ConductorThermalCurve> secondConductorThermalCurveStuf = new ObservableCollection<ConductorThermalCurve>();

        // The ObservableCollection containing the RCD curves
        private ObservableCollection<RcdCurve> rcdCurveStuf = new ObservableCollection<RcdCurve>();

        // Coeficient d'incrément du zoom
        private double addedFactor = 0.1;
        private double correctedMinX;
        private double correctedMinY;
        private double correctedMaxX;
        private double correctedMaxY;
        private double deltaX;
        private double deltaY;
        private ScrollViewer parentScroller;

        /// <summary>
        ///   Constructeur.
        /// </summary>
        public ProtectionCurveCanvas()
        {
            this.originalSize = new Size();

            // A custom closed-hand cursor is used for panning when the resource can be loaded.
            // Otherwise the standard hand cursor is used.
            var uriSource = new Uri("JaldeMex.SRP.Modules.MyEcodial;component/ModuleProtectionCurve/View/Resources/HandClose.cur", UriKind.Relative);
            var stream = Application.GetResourceStream(uriSource);
            if (stream != null)
            {
                using (stream.Stream)
                {
                    this.handCursor = new Cursor(stream.Stream);
                }
            }
            else
            {
                this.handCursor = Cursors.Hand;
            }

            var t = new TransformGroup();
            this.scaleTransform = new ScaleTransform();
            // The Y scale of -1 flips the canvas so Y grows upward like the chart axes. Zoom later
            // only changes its size, never its sign.
            this.scaleTransform.ScaleY = -1;
            this.translateTransform = new TranslateTransform();
            t.Children.Add(this.scaleTransform);
            this.coordScaleTransform = new ScaleTransform();
            this.coordScaleTransform.ScaleY = -1;

            // The labels carry their own Y scale of -1 to undo the canvas flip so their text reads
            // upright. The ordinate label is also rotated 90 degrees.
            this.axisLabelTransform = new ScaleTransform();
            this.axisLabelTransform.ScaleY = -1;
            this.verticalAxisLabelTextTransform = new TransformGroup();
            this.verticalAxisLabelTextTransform.Children.Add(this.axisLabelTransform);
            var rotateTransform = new RotateTransform();
            rotateTransform.Angle = 90;
            this.verticalAxisLabelTextTransform.Children.Add(rotateTransform);

            this.LayoutTransform = t;
            this.RenderTransform = this.translateTransform;
            this.pointCoordinates.RenderTransform = this.coordScaleTransform;
            this.background.Fill = Brushes.White;
            this.Children.Add(this.background);
            this.Children.Add(this.pointCoordinates);
        }

        /// <summary>
        ///   Export du canvas courbe vers un memory stream.
        /// </summary>
        /// <returns>Memory stream du canvas courbe au format png.</returns>
        public MemoryStream ExportToPng()
        {
            // les transfos sont sauvegardees
            Transform tmp = this.LayoutTransform;

            // For export, the layout transform becomes a plain vertical flip with no zoom, and the
            // canvas is arranged at its full Width and Height so the image always shows the whole
            // unzoomed chart.
            this.LayoutTransform = new MatrixTransform(1, 0, 0, -1, 0, 0);
            var defaultSize = new Size(this.Width, this.Height);

            this.Arrange(new Rect(new Point(topMargin, 0), defaultSize));
            // The bitmap is sized to Width and Height at 96 dpi, so one device-independent unit is
            // one pixel.
            var bmp = new RenderTargetBitmap((int)defaultSize.Width, (int)defaultSize.Height, 96d, 96d, PixelFormats.Pbgra32);

            // needed otherwise the image is empty
            bmp.Render(this);

            var stream = new MemoryStream();
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bmp));
            encoder.Save(stream);

            // on restore les vraies valeurs
            this.LayoutTransform = tmp;

            // After Save the stream's position is at its end, so a reader must rewind it first.
            return stream;
        }

        #region Contrôles des courbes

        /// <summary>
        ///   Handler du shape collection property.
        /// </summary>
        /// <param name="d">Objet supportant la propriété.</param>
        /// <param name="shapeCollection">Nouvelle valeur de la propriété.</param>
        private static void OndShapeCollectionPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs shapeCollection)
        {
            ((ProtectionCurveCanvas)d).OndShapeCollectionPropertyChanged(shapeCollection);
        }

        /// <summary>
        ///   Handler du shape collection property.
        /// </summary>
        /// <param name="shapeCollection">Nouvelle valeur de la propriété.</param>
        protected virtual void OndShapeCollectionPropertyChanged(DependencyPropertyChangedEventArgs shapeCollection)
        {
            // si la propriete etait consignee ...
            if (this.currentShapeCollectionProperty != null)
            {
                // on retire les reactions a l'evt collectionchanged dans l'ancienne collection
                this.currentShapeCollectionProperty.CollectionChanged -= new NotifyCollectionChangedEventHandler(this.shapeCollection_CollectionChanged);

                // on retire les enfants non pertinents
                foreach (ProtectionCurve child in this.curvesStuf)
                {
                    this.Children.Remove(child.Path);
                    this.Children.Remove(child.StrokePath);
                }

                this.curvesStuf.Clear();
                this.currentShapeCollectionProperty = null;
            }

            if (this.ShapeCollection != null)
            {
                this.currentShapeCollectionProperty = this.ShapeCollection;

                // on met en place les reactions a l'evt collectionchanged pour la nouvelle collection
                this.currentShapeCollectionProperty.CollectionChanged += new NotifyCollectionChangedEventHandler(this.shapeCollection_CollectionChanged);

                // on affiche les enfants souhaites
                foreach (ProtectionCurve child in this.currentShapeCollectionProperty)
                {
                    this.Children.Add(child.Path);
                    this.curvesStuf.Add(child);
                }
            }
        }

        /// <summary>
        ///   Accesseur de la collection de shapes.
        /// </summary>
        public ObservableCollection<ProtectionCurve> ShapeCollection
        {
            get { return (ObservableCollection<ProtectionCurve>)this.GetValue(ShapeCollectionProperty); }
            set { this.SetValue(ShapeCollectionProperty, value); }
        }

        /// <summary>
        /// Conductor Thermal Curve Collection Property Changed
        /// </summary>
        /// <param name="d">Object supporting the property</param>
        /// <param name="decoratorCurveCollection">New value for the property</param>
        private static void OnConductorThermalCurveCollectionPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs decoratorCurveCollection)
        {
            ((ProtectionCurveCanvas)d).OnConductorThermalCurveCollectionPropertyChanged(decoratorCurveCollection);
        }

        /// <summary>
        ///   Conductor Thermal Curve Collection Property Changed
        /// </summary>
        /// <param name="decoratorCurveCollection">New value for the property</param>
        protected virtual void OnConductorThermalCurveCollectionPropertyChanged(DependencyPropertyChangedEventArgs decoratorCurveCollection)
        {
            // se la propriete etait consignee ...
            if (this.currentConductorThermalCurveCollectionProperty != null)
            {
                // on retire les reactions a l'evt collectionchanged dans l'ancienne collection
                this.currentConductorThermalCurveCollectionProperty.CollectionChanged -= new NotifyCollectionChangedEventHandler(this.currentConductorThermalCurveCollectionProperty_CollectionChanged);

                // on retire les enfants non pertinents
                foreach (ConductorThermalCurve child in this.conductorThermalCurveStuf)
                {
                    this.Children.Remove(child.StrokePath);
                }

                this.conductorThermalCurveStuf.Clear();
                this.currentConductorThermalCurveCollectionProperty = null;
            }

            if (this.ConductorThermalCurveCollection != null)
            {
                this.currentConductorThermalCurveCollectionProperty = this.ConductorThermalCurveCollection;

                // on met en place les reactions a l'evt collectionchanged pour la nouvelle collection
                this.currentConductorThermalCurveCollectionProperty.CollectionChanged += new NotifyCollectionChangedEventHandler(this.currentConductorThermalCurveCollectionProperty_CollectionChanged);

                // on affiche les enfants souhaites
                foreach (ConductorThermalCurve child in this.currentConductorThermalCurveCollectionProperty)
                {
                    this.Children.Add(child.StrokePath);
                    this.conductorThermalCurveStuf.Add(child);
                }
            }
        }

        /// <summary>
        /// Conductor Thermal Curve Collection Handler
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="args">Event raised by the sender</param>
        private void currentConductorThermalCurveCollectionProperty_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            // Add builds the geometry, Remove drops only the listed items, and Reset clears every
            // tracked curve, because a Reset event carries no OldItems.
            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Add:

                    // on affiche les enfants ajoutes
                    foreach (ConductorThermalCurve child in args.NewItems)
                    {
                        this.buildScaledConductorThermalCurve(child);
                        this.Children.Add(child.StrokePath);
                        // Giving each newly added curve the current child count as its Z-index
                        // draws it above everything added before it, including the grid lines at
                        // Z-index 1.
                        Panel.SetZIndex(child.StrokePath, this.Children.Count - 1);
                        this.conductorThermalCurveStuf.Add(child);
                    }

                    break;

                case NotifyCollectionChangedAction.Remove:

                    // on retire les enfants enleves
                    foreach (ConductorThermalCurve child in args.OldItems)
                    {
                        this.Children.Remove(child.StrokePath);
                        this.conductorThermalCurveStuf.Remove(child);
                    }

                    break;
                case NotifyCollectionChangedAction.Reset:
                    foreach (ConductorThermalCurve child in this.conductorThermalCurveStuf)
                    {
                        this.Children.Remove(child.StrokePath);
                    }

                    this.conductorThermalCurveStuf.Clear();
                    break;
            }
        }

        /// <summary>
        /// Accessor of the Conductor Thermal curve Collection
        /// </summary>
        public ObservableCollection<ConductorThermalCurve> ConductorThermalCurveCollection
        {
            get { return (ObservableCollection<ConductorThermalCurve>)this.GetValue(ConductorThermalCurveCollectionProperty); }
            set { this.SetValue(ConductorThermalCurveCollectionProperty, value); }
        }

        /// <summary>
        /// Conductor Thermal Curve Collection Property Changed
        /// </summary>
        /// <param name="d">Object supporting the property</param>
        /// <param name="decoratorCurveCollection">New value for the property</param>
        private static void OnSecondConductorThermalCurveCollectionPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs decoratorCurveCollection)
        {
            ((ProtectionCurveCanvas)d).OnSecondConductorThermalCurveCollectionPropertyChanged(decoratorCurveCollection);
        }

        /// <summary>
        ///   Conductor Thermal Curve Collection Property Changed
        /// </summary>
        /// <param name="decoratorCurveCollection">New value for the property</param>
        protected virtual void OnSecondConductorThermalCurveCollectionPropertyChanged(DependencyPropertyChangedEventArgs decoratorCurveCollection)
        {
            // se la propriete etait consignee ...
            if (this.currentSecondConductorThermalCurveCollectionProperty != null)
            {
                // on retire les reactions a l'evt collectionchanged dans l'ancienne collection
                this.currentSecondConductorThermalCurveCollectionProperty.CollectionChanged -= new NotifyCollectionChangedEventHandler(this.currentSecondConductorThermalCurveCollectionProperty_CollectionChanged);

                // on retire les enfants non pertinents
                foreach (ConductorThermalCurve child in this.secondConductorThermalCurveStuf)
                {
                    this.Children.Remove(child.StrokePath);
                }

                this.secondConductorThermalCurveStuf.Clear();
                this.currentSecondConductorThermalCurveCollectionProperty = null;
            }

            if (this.SecondConductorThermalCurveCollection != null)
            {
                this.currentSecondConductorThermalCurveCollectionProperty = this.SecondConductorThermalCurveCollection;

                // on met en place les reactions a l'evt collectionchanged pour la nouvelle collection
                this.currentSecondConductorThermalCurveCollectionProperty.CollectionChanged += new NotifyCollectionChangedEventHandler(this.currentSecondConductorThermalCurveCollectionProperty_CollectionChanged);

                // on affiche les enfants souhaites
                foreach (ConductorThermalCurve child in this.currentSecondConductorThermalCurveCollectionProperty)
                {
                    this.Children.Add(child.StrokePath);
                    this.secondConductorThermalCurveStuf.Add(child);
                }
            }
        }

        /// <summary>
        /// Conductor Thermal Curve Collection Handler
        /// </summary>
        /// <param name="sender">Sender of the event</param>
        /// <param name="args">Event raised by the sender</param>
        private void currentSecondConductorThermalCurveCollectionProperty_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Add:

                    // on affiche les enfants ajoutes
                    foreach (ConductorThermalCurve child in args.NewItems)
                    {
                        this.buildScaledConductorThermalCurve(child);
                        this.Children.Add(child.StrokePath);
                        Panel.SetZIndex(child.StrokePath, this.Children.Count - 1);
                        this.secondConductorThermalCurveStuf.Add(child);
                    }

                    break;

                case NotifyCollectionChangedAction.Remove:

                    // on retire les enfants enleves
                    foreach (ConductorThermalCurve child in args.OldItems)
                    {
                        this.Children.Remove(child.StrokePath);
                        this.secondConductorThermalCurveStuf.Remove(child);
                    }

                    break;
                case NotifyCollectionChangedAction.Reset:
                    foreach (ConductorThermalCurve child in this.secondConductorThermalCurveStuf)
                    {
                        this.Children.Remove(child.StrokePath);
                    }

                    this.secondConductorThermalCurveStuf.Clear();
                    break;
            }
        }

        /// <summary>
        /// Accessor of the second Conductor Thermal curve Collection
        /// </summary>
        public ObservableCollection<ConductorThermalCurve> SecondConductorThermalCurveCollection
        {
            get { return (ObservableCollection<ConductorThermalCurve>)this.GetValue(SecondConductorThermalCurveCollectionProperty); }
            set { this.SetValue(SecondConductorThermalCurveCollectionProperty, value); }
        }

        /// <summary>
        /// Handler du decorator curve collection property.
        /// </summary>
        /// <param name="d">Objet supportant la propriété.</param>
        /// <param name="decoratorCurveCollection">Nouvelle valeur de la propriété.</param>
        private static void OnDecoratorCurveCollectionPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs decoratorCurveCollection)
        {
            ((ProtectionCurveCanvas)d).OnDecoratorCurveCollectionPropertyChanged(decoratorCurveCollection);
        }

        /// <summary>
        ///   Handler du decorator curve collection property.
        /// </summary>
        /// <param name="decoratorCurveCollection">Nouvelle valeur de la propriété.</param>
        protected virtual void OnDecoratorCurveCollectionPropertyChanged(DependencyPropertyChangedEventArgs decoratorCurveCollection)
        {
            // se la propriete etait consignee ...
            if (this.currentDecoratorCurveCollectionProperty != null)
            {
                // on retire les reactions a l'evt collectionchanged dans l'ancienne collection
                this.currentDecoratorCurveCollectionProperty.CollectionChanged -= new NotifyCollectionChangedEventHandler(this.currentDecoratorCurveCollectionProperty_CollectionChanged);

                // on retire les enfants non pertinents
                foreach (DecoratorCurve child in this.decoratorCurveStuf)
                {
                    this.Children.Remove(child.Shape);
                }

                this.decoratorCurveStuf.Clear();
                this.currentDecoratorCurveCollectionProperty = null;
            }

            if (this.DecoratorCurveCollection != null)
            {
                this.currentDecoratorCurveCollectionProperty = this.DecoratorCurveCollection;

                // on met en place les reactions a l'evt collectionchanged pour la nouvelle collection
                this.currentDecoratorCurveCollectionProperty.CollectionChanged += new NotifyCollectionChangedEventHandler(this.currentDecoratorCurveCollectionProperty_CollectionChanged);

                // on affiche les enfants souhaites
                foreach (DecoratorCurve child in this.currentDecoratorCurveCollectionProperty)
                {
                    this.Children.Add(child.Shape);
                    this.decoratorCurveStuf.Add(child);
                }
            }
        }

        /// <summary>
        ///   Accesseur de la collection de decoratorCurves.
        /// </summary>
        public ObservableCollection<DecoratorCurve> DecoratorCurveCollection
        {
            get { return (ObservableCollection<DecoratorCurve>)this.GetValue(DecoratorCurveCollectionProperty); }
            set { this.SetValue(DecoratorCurveCollectionProperty, value); }
        }

        /// <summary>
        /// Rcd Curve Collection Property Changed
        /// </summary>
        /// <param name="d">Object supporting the property</param>
        /// <param name="rcdCurveCollection">New value for the property</param>
        private static void OnRcdCurveCollectionPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs rcdCurveCollection)
        {
            ((ProtectionCurveCanvas)d).OnRcdCurveCollectionPropertyChanged(rcdCurveCollection);
        }

        /// <summary>
        /// Rcd Curve Collection Property Changed
        /// </summary>
        /// <param name="rcdCurveCollection">New value for the property</param>
        protected virtual void OnRcdCurveCollectionPropertyChanged(DependencyPropertyChangedEventArgs rcdCurveCollection)
        {
            // se la propriete etait consignee ...
            if (this.currentRcdCurveCollectionProperty != null)
            {
                // on retire les reactions a l'evt collectionchanged dans l'ancienne collection
                this.currentRcdCurveCollectionProperty.CollectionChanged -= new NotifyCollectionChangedEventHandler(this.currentRcdCurveCollectionProperty_CollectionChanged);

                // on retire les enfants non pertinents
                foreach (RcdCurve child in this.rcdCurveStuf)
                {
                    this.Children.Remove(child.StrokePath);
                }

                this.rcdCurveStuf.Clear();
                this.currentRcdCurveCollectionProperty = null;
            }

            if (this.RcdCurveCollection != null)
            {
                this.currentRcdCurveCollectionProperty = this.RcdCurveCollection;

                // on met en place les reactions a l'evt collectionchanged pour la nouvelle collection
                this.currentRcdCurveCollectionProperty.CollectionChanged += new NotifyCollectionChangedEventHandler(this.currentRcdCurveCollectionProperty_CollectionChanged);

                // on affiche les enfants souhaites
                foreach (RcdCurve child in this.currentRcdCurveCollectionProperty)
                {
                    this.Children.Add(child.StrokePath);
                    this.rcdCurveStuf.Add(child);
                }
            }
        }

        /// <summary>
        /// Rcd Curve Collection Handler
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="args">Event raised by the sender.</param>
        private void currentRcdCurveCollectionProperty_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Add:

                    // on affiche les enfants ajoutes
                    foreach (RcdCurve child in args.NewItems)
                    {
                        this.buildScaledRcdCurve(child);
                        this.Children.Add(child.StrokePath);
                        Panel.SetZIndex(child.StrokePath, this.Children.Count - 1);
                        this.rcdCurveStuf.Add(child);
                    }

                    break;

                case NotifyCollectionChangedAction.Remove:

                    // on retire les enfants enleves
                    foreach (RcdCurve child in args.OldItems)
                    {
                        this.Children.Remove(child.StrokePath);
                        this.rcdCurveStuf.Remove(child);
                    }

                    break;
                case NotifyCollectionChangedAction.Reset:
                    foreach (RcdCurve child in this.rcdCurveStuf)
                    {
                        this.Children.Remove(child.StrokePath);
                    }

                    this.rcdCurveStuf.Clear();
                    break;
            }
        }

        /// <summary>
        /// Accessor for the RCD curve collection
        /// </summary>
        public ObservableCollection<RcdCurve> RcdCurveCollection
        {
            get { return (ObservableCollection<RcdCurve>)this.GetValue(RcdCurveCollectionProperty); }
            set { this.SetValue(RcdCurveCollectionProperty, value); }
        }

        /// <summary>
        ///   DependencyPropertyChangedEventHandler pour la proprité minX.
        /// </summary>
        /// <param name="d">Objet supportant la propriété.</param>
        /// <param name="shapeCollection">Nouvelle valeur de la propriété.</param>
        private static void OnMinXPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs shapeCollection)
        {
            ((ProtectionCurveCanvas)d).OnMinXPropertyChanged(shapeCollection);
        }

        /// <summary>
        ///   DependencyPropertyChangedEventHandler pour la proprité minX.
        /// </summary>
        /// <param name="shapeCollection">Nouvelle valeur de la propriété.</param>
        protected virtual void OnMinXPropertyChanged(DependencyPropertyChangedEventArgs shapeCollection)
        {
            this.updateAxis();
        }

        /// <summary>
        ///   Accesseur de la propriété minimale en X.
        /// </summary>
        public double MinX
        {
            get { return (double)this.GetValue(MinXProperty); }
            set { this.SetValue(MinXProperty, value); }
        }

        /// <summary>
        ///   DependencyPropertyChangedEventHandler pour la proprité minY.
        /// </summary>
        /// <param name="d">Objet supportant la propriété.</param>
        /// <param name="shapeCollection">Nouvelle valeur de la propriété.</param>
        private static void OnMinYPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs shapeCollection)
        {
            ((ProtectionCurveCanvas)d).OnMinYPropertyChanged(shapeCollection);
        }

        /// <summary>
        ///   DependencyPropertyChangedEventHandler pour la proprité minY.
        /// </summary>
        /// <param name="shapeCollection">Nouvelle valeur de la propriété.</param>
        protected virtual void OnMinYPropertyChanged(DependencyPropertyChangedEventArgs shapeCollection)
        {
            this.updateAxis();
        }

        /// <summary>
        ///   Accesseur de la propriété minimale en Y.
        /// </summary>
        public double MinY
        {
            get { return (double)this.GetValue(MinYProperty); }
            set { this.SetValue(MinYProperty, value); }
        }

        /// <summary>
        ///   DependencyPropertyChangedEventHandler pour la proprité maxX.
        /// </summary>
        /// <param name="d">Objet supportant la propriété.</param>
        /// <param name="shapeCollection">Nouvelle valeur de la propriété.</param>
        private static void OnMaxXPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs shapeCollection)
        {
            ((ProtectionCurveCanvas)d).OnMaxXPropertyChanged(shapeCollection);
        }

        /// <summary>
        ///   DependencyPropertyChangedEventHandler pour la proprité maxX.
        /// </summary>
        /// <param name="shapeCollection">Nouvelle valeur de la propriété.</param>
        protected virtual void OnMaxXPropertyChanged(DependencyPropertyChangedEventArgs shapeCollection)
        {
            this.updateAxis();
        }

        /// <summary>
        ///   Accesseur de la propriété maximale en X.
        /// </summary>
        public double MaxX
        {
            get { return (double)this.GetValue(MaxXProperty); }
            set { this.SetValue(MaxXProperty, value); }
        }

        /// <summary>
        ///   DependencyPropertyChangedEventHandler pour la proprité maxY.
        /// </summary>
        /// <param name="d">Objet supportant la propriété.</param>
        /// <param name="shapeCollection">Nouvelle valeur de la propriété.</param>
        private static void OnMaxYPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs shapeCollection)
        {
            ((ProtectionCurveCanvas)d).OnMaxYPropertyChanged(shapeCollection);
        }

        /// <summary>
        ///   DependencyPropertyChangedEventHandler pour la proprité maxY.
        /// </summary>
        /// <param name="shapeCollection">Nouvelle valeur de la propriété.</param>
        protected virtual void OnMaxYPropertyChanged(DependencyPropertyChangedEventArgs shapeCollection)
        {
            this.updateAxis();
        }

        /// <summary>
        ///   Accesseur de la propriété maximale en Y.
        /// </summary>
        public double MaxY
        {
            get { return (double)this.GetValue(MaxYProperty); }
            set { this.SetValue(MaxYProperty, value); }
        }

        /// <summary>
        ///   Handler du DP de l'étiquette de l'axe ordonné.
        /// </summary>
        /// <param name="d">Objet supportant la propriété.</param>
        /// <param name="shapeCollection">Nouvelle valeur de la propriété.</param>
        private static void OnAxisOrdinateLabelPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs shapeCollection)
        {
            ((ProtectionCurveCanvas)d).OnAxisOrdinateLabelPropertyChanged(shapeCollection);
        }

        /// <summary>
        ///   Handler du DP de l'étiquette de l'axe ordonné.
        /// </summary>
        /// <param name="shapeCollection">Nouvelle valeur de la propriété.</param>
        protected virtual void OnAxisOrdinateLabelPropertyChanged(DependencyPropertyChangedEventArgs shapeCollection)
        {
            this.updateAxis();
        }

        /// <summary>
        ///   Accesseur de DP AxisOrdinateLabel.
        /// </summary>
        public string AxisOrdinateLabel
        {
            get { return (string)this.GetValue(AxisOrdinateLabelProperty); }
            set { this.SetValue(AxisOrdinateLabelProperty, value); }
        }

        /// <summary>
        ///   Handler du DP de l'étiquette de l'axe des abscisses.
        /// </summary>
        /// <param name="d">Objet supportant la propriété.</param>
        /// <param name="shapeCollection">Nouvelle valeur de la propriété.</param>
        private static void OnAxisAbsisceLabelPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs shapeCollection)
        {
            ((ProtectionCurveCanvas)d).OnAxisAbsisceLabelPropertyChanged(shapeCollection);
        }

        /// <summary>
        ///   Handler du DP de l'étiquette de l'axe des abscisses.
        /// </summary>
        /// <param name="shapeCollection">Nouvelle valeur de la propriété.</param>
        protected virtual void OnAxisAbsisceLabelPropertyChanged(DependencyPropertyChangedEventArgs shapeCollection)
        {
            this.updateAxis();
        }

        /// <summary>
        ///   Accesseur de DP AxisAbsisceLabel.
        /// </summary>
        public string AxisAbsisceLabel
        {
            get { return (string)this.GetValue(AxisAbsisceLabelProperty); }
            set { this.SetValue(AxisAbsisceLabelProperty, value); }
        }

        /// <summary>
        ///   Accesseur du parent scroll viewer.
        /// </summary>
        public ScrollViewer ParentScroller
        {
            get
            {
                // The parent is looked up once and cached. A parent that is not a ScrollViewer
                // leaves this null, which turns off scrolling, panning and resizing of the viewer.
                if (this.parentScroller == null)
                {
                    this.parentScroller = this.Parent as ScrollViewer;
                }

                return this.parentScroller;
            }
        }

        /// <summary>
        ///   Handler du zoom property.
        /// </summary>
        /// <param name="d">Objet supportant la propriété.</param>
        /// <param name="zoom">Nouvelle valeur de la propriété.</param>
        private static void OnZoomPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs zoom)
        {
            ((ProtectionCurveCanvas)d).OnZoomPropertyChanged(zoom);
        }

        /// <summary>
        ///   Handler du zoom property.
        /// </summary>
        /// <param name="zoom">Nouvelle valeur de la propriété.</param>
        protected virtual void OnZoomPropertyChanged(DependencyPropertyChangedEventArgs zoom)
        {
            // Zoom is a percentage: 150 gives scales of 1.5 and -1.5, and the sign of Y keeps the
            // vertical flip.
            this.scaleTransform.ScaleX = this.Zoom / 100;
            this.scaleTransform.ScaleY = -this.Zoom / 100;
        }

        /// <summary>
        ///   Accesseur du zoom.
        /// </summary>
        public double Zoom
        {
            get { return (double)this.GetValue(ZoomProperty); }
            set { this.SetValue(ZoomProperty, value); }
        }

        #endregion Contrôles des courbes

        #region Tracé des courbes

        /// <summary>
        ///   Mises à jour des axes.
        /// </summary>
        private void updateAxis()
        {
            // on recalcule le zoom.
            this.scaleTransform.ScaleX = 1;
            this.scaleTransform.ScaleY = -1;
            this.translateTransform.X = 0;
            this.translateTransform.Y = 0;
            this.coordScaleTransform.ScaleX = 1;
            this.coordScaleTransform.ScaleY = -1;

            this.axisLabelTransform.ScaleX = 1;
            this.axisLabelTransform.ScaleY = -1;
            this.addedFactor = 0.1;

            // When MaxX is not greater than MinX, the corrected X bounds keep their values from
            // the previous call, which are 0 before the first valid range is set.
            if (this.MaxX > this.MinX)
            {
                if (this.MinX > 0)
                {
                    // Rounds the lower bound down to a power of ten so the axis starts on a
                    // decade. For example, MinX = 0.3 gives Log10 = -0.52, floor -1, so
                    // correctedMinX = 0.1. A MinX of zero or less makes the axis start at 0
                    // instead.
                    this.correctedMinX = Math.Pow(topMargin, Math.Floor(Math.Log10(this.MinX)));
                }
                else
                {
                    this.correctedMinX = 0;
                }

                this.correctedMaxX = this.MaxX;
                // Rounds the upper bound up to the next power of ten unless it already is one. For
                // example, MaxX = 250 gives 100 < 250, so correctedMaxX = 1000, while MaxX = 1000
                // stays 1000.
                if (Math.Pow(topMargin, Math.Floor(Math.Log10(this.MaxX))) < this.MaxX)
                {
                    this.correctedMaxX = Math.Pow(topMargin, Math.Floor(Math.Log10(this.MaxX)) + 1);
                }
            }

            if (this.MaxY > this.MinY)
            {
                if (this.MinY > 0)
                {
                    this.correctedMinY = Math.Pow(topMargin, Math.Floor(Math.Log10(this.MinY)));
                }
                else
                {
                    this.correctedMinY = 0;
                }

                this.correctedMaxY = this.MaxY;
                if (Math.Pow(topMargin, Math.Floor(Math.Log10(this.MaxY))) < this.MaxY)
                {
                    this.correctedMaxY = Math.Pow(topMargin, Math.Floor(Math.Log10(this.MaxY)) + 1);
                }
            }

            // Both axes are stretched to cover the same number of decades so the plot area stays
            // square at 300 x 300. For example, X from 0.1 to 1000 spans 4 decades and Y from 0.01
            // to 10 spans 3, so correctedMaxY is raised one decade to 100.
            double deltaDecadeX = Math.Log10(this.correctedMaxX) - Math.Log10(this.correctedMinX);
            double deltaDecadeY = Math.Log10(this.correctedMaxY) - Math.Log10(this.correctedMinY);
            if (deltaDecadeX > deltaDecadeY)
            {
                this.correctedMaxY = Math.Pow(topMargin, Math.Log10(this.correctedMaxY) + (deltaDecadeX - deltaDecadeY));
            }
            else if (deltaDecadeX < deltaDecadeY)
            {
                this.correctedMaxX = Math.Pow(topMargin, Math.Log10(this.correctedMaxX) + (deltaDecadeY - deltaDecadeX));
            }

            // This is the number of decades drawn on each axis. Each decade takes 300 / decades
            // pixels. A value of 0 or less skips drawing the axes entirely.
            this.decadeToDisplayInEachDirections = Math.Max(deltaDecadeX, deltaDecadeY);
            if (this.decadeToDisplayInEachDirections > 0)
            {
                this.background.Width = maximunDisplayedSize;
                this.background.Height = maximunDisplayedSize;
                Canvas.SetTop(this.background, xAxisOrdinateOffset);
                Canvas.SetLeft(this.background, yAxisAbscissOffset);

                // on supprime les anciens axes
                foreach (UIElement child in this.axisStuf)
                {
                    this.Children.Remove(child);
                }

                this.axisStuf.Clear();

                // on reaffiche les nouveaux axes.
                var currentDecade = 1.0;
                var currentDecadePower = 0.0;
                var incrementForDecade = 1.0;
                double currentRealValueWithoffset = 0;
                // Walks tick values 1, 2, ... 9, then 10, 20, ... 90, then 100, and so on, as
                // offsets from correctedMinX. Each tick draws one vertical and one horizontal grid
                // line. The loop stops once the log of the tick reaches the decade count, so the
                // last line drawn sits at the top and right edge.
                for (int i = 0; currentDecadePower < this.decadeToDisplayInEachDirections; i++)
                {
                    currentRealValueWithoffset = currentDecade;
                    if (currentRealValueWithoffset > 0)
                    {
                        currentDecadePower = Math.Log10(currentRealValueWithoffset);
                    }
                    else
                    {
                        currentDecadePower = 0;
                    }

                    // At the tenth tick (i == 9) currentDecade has just reached the next power of
                    // ten. The step is multiplied by 10 and i is reset to 0, so the i == 0
                    // branches below treat that tick as a main line with a label. For example,
                    // after 9 the value 10 becomes a main line and the next ticks are 20, 30 and
                    // so on.
                    if (i == 9)
                    {
                        incrementForDecade *= topMargin;
                        i = 0;
                    }

                    var line = new Line();
                    // Maps the tick to pixels: its decade power divided by the decade count, times
                    // 300, plus the 50 px left offset. With 4 decades, tick 100 has power 2 and
                    // lands at 2 / 4 * 300 + 50 = 200.
                    line.X2 = line.X1 = (currentDecadePower / this.decadeToDisplayInEachDirections * maximunDisplayedSize) + yAxisAbscissOffset;
                    line.Y1 = xAxisOrdinateOffset;
                    line.Y2 = xAxisOrdinateOffset + maximunDisplayedSize;
                    line.Stroke = new SolidColorBrush(this.subGridColor);
                    line.Stroke.Opacity = 0.5;
                    if (i == 0)
                    {
                        line.Stroke = new SolidColorBrush(this.mainGridColor);
                        line.Stroke.Opacity = 1;
                        line.Y1 = line.Y1 - 5;
                        var label = new Label();
                        // The real value at a tick is currentDecade times correctedMinX. For
                        // example, with correctedMinX = 0.1 the tick 100 is labelled 10. topMargin
                        // is 10, so Math.Pow(topMargin, ...) is used throughout as a power of ten.
                        double currentRealValue = Math.Pow(topMargin, Math.Log10(currentDecade) + Math.Log10(this.correctedMinX));
                        label.Content = GetFormattedPower10(currentRealValue);

                        label.RenderTransform = this.axisLabelTransform;

                        this.axisStuf.Add(label);
                        this.Children.Add(label);
                        Canvas.SetLeft(label, line.X2 + xAxisLabelAbscissOffset);
                        Canvas.SetTop(label, line.Y1);
                    }

                    this.axisStuf.Add(line);
                    this.Children.Add(line);
                    Panel.SetZIndex(line, 1);

                    // The horizontal grid line mirrors the vertical one above, using the same
                    // decade power but measured from the top offset of 40 instead of the left
                    // offset of 50, so both axes share one scale in pixels per decade.
                    line = new Line();
                    line.Y2 = line.Y1 = (currentDecadePower / this.decadeToDisplayInEachDirections * maximunDisplayedSize) + xAxisOrdinateOffset;
                    line.X1 = yAxisAbscissOffset;
                    line.X2 = yAxisAbscissOffset + maximunDisplayedSize;
                    line.Stroke = new SolidColorBrush(this.subGridColor);
                    line.Stroke.Opacity = 0.5;
                    if (i == 0)
                    {
                        line.Stroke = new SolidColorBrush(this.mainGridColor);
                        line.Stroke.Opacity = 1;
                        line.X1 = line.X1 - 5;
                        var label = new Label();

                        double currentRealValue = Math.Pow(topMargin, Math.Log10(currentDecade) + Math.Log10(this.correctedMinY));
                        label.Content = GetFormattedPower10(currentRealValue);

                        label.RenderTransform = this.axisLabelTransform;

                        this.axisStuf.Add(label);
                        this.Children.Add(label);
                        Canvas.SetLeft(label, 0);
                        Canvas.SetTop(label, line.Y1 + yAxisLabelOrdinateOffset);
                    }

                    this.axisStuf.Add(line);
                    this.Children.Add(line);
                    Panel.SetZIndex(line, 1);

                    currentDecade += incrementForDecade;
                }

                var labelAbsisc = new Label();
                labelAbsisc.RenderTransform = this.axisLabelTransform;

                labelAbsisc.Content = this.AxisAbsisceLabel;
                this.axisStuf.Add(labelAbsisc);
                this.Children.Add(labelAbsisc);
                Canvas.SetLeft(labelAbsisc, 0.5 * (yAxisAbscissOffset + maximunDisplayedSize));
                Canvas.SetTop(labelAbsisc, 0.5 * xAxisOrdinateOffset);

                var labelOrdonate = new Label();
                labelOrdonate.RenderTransform = this.verticalAxisLabelTextTransform;
                labelOrdonate.Content = this.AxisOrdinateLabel;
                this.axisStuf.Add(labelOrdonate);
                this.Children.Add(labelOrdonate);
                Canvas.SetLeft(labelOrdonate, -yAxisLabelOrdinateOffset);
                Canvas.SetTop(labelOrdonate, 0.5 * (xAxisOrdinateOffset + maximunDisplayedSize));
            }

            // This is the pixel offset of correctedMinX on a log scale that starts at 1.
            // Subtracting it moves correctedMinX onto the axis origin. For example, with 0.1 over
            // 4 decades, deltaX = -1 / 4 * 300 = -75, so a point at X = 0.1 maps to -1 / 4 * 300 +
            // 50 + 75 = 50, which is the left edge of the plot.
            this.deltaX = (Math.Log10(this.correctedMinX) / this.decadeToDisplayInEachDirections) * maximunDisplayedSize;
            this.deltaY = (Math.Log10(this.correctedMinY) / this.decadeToDisplayInEachDirections) * maximunDisplayedSize;
            // The canvas size is fixed by the layout constants: 50 + 300 + 30 + 15 = 395 wide and
            // 300 + 40 + 2 * 10 = 360 tall.
            this.originalSize = new Size(yAxisAbscissOffset + maximunDisplayedSize + rightMargin + yAxisLabelOrdinateOffset, maximunDisplayedSize + xAxisOrdinateOffset + (2 * topMargin));
            this.Width = this.originalSize.Width;
            this.Height = this.originalSize.Height;

            if (this.ParentScroller != null)
            {
                // Resizes the parent scroller so its viewport exactly fits the unzoomed canvas,
                // keeping whatever space its scroll bars and border take (Width minus
                // ViewportWidth).
                this.ParentScroller.Width = this.originalSize.Width + (this.ParentScroller.Width - this.ParentScroller.ViewportWidth);
                this.ParentScroller.Height = this.originalSize.Height + (this.ParentScroller.Height - this.ParentScroller.ViewportHeight);
            }
        }

        /// <summary>
        ///   Obtenir le format d'affichage d'une puissance de 10.
        /// </summary>
        /// <param name="currentRealValueWithoffset">Valeur réelle à traiter.</param>
        /// <returns>La valeur à afficher.</returns>
        private static string GetFormattedPower10(double currentRealValueWithoffset)
        {
            string currentValue;
            // Values of 1000 and above are shown as "10e" followed by the decade exponent, so
            // 10000 becomes "10e4". Smaller values are printed as plain numbers in the current
            // culture.
            if (currentRealValueWithoffset >= Math.Pow(topMargin, 3))
            {
                currentValue = "10e" + Math.Log10(currentRealValueWithoffset);
            }
            else
            {
                currentValue = currentRealValueWithoffset.ToString(CultureInfo.CurrentCulture);
            }

            return currentValue;
        }

        #endregion

        #region gestion évènements pour tracé dynamique

        /// <summary>
        ///   Handler du collection changed.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="args">Event raised by the sender.</param>
        private void shapeCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Add:

                    // on affiche les enfants ajoutes
                    foreach (ProtectionCurve child in args.NewItems)
                    {
                        this.buildScaledProtectionCurve(child);
                        this.Children.Add(child.Path);
                        // The outline is added after the fill and gets a higher Z-index, so it is
                        // drawn over the fill.
                        Panel.SetZIndex(child.Path, this.Children.Count - 1);
                        this.Children.Add(child.StrokePath);
                        Panel.SetZIndex(child.StrokePath, this.Children.Count - 1);
                        this.curvesStuf.Add(child);
                    }

                    break;

                case NotifyCollectionChangedAction.Remove:

                    // on retire les enfants enleves
                    foreach (ProtectionCurve child in args.OldItems)
                    {
                        this.Children.Remove(child.Path);
                        this.Children.Remove(child.StrokePath);
                        this.curvesStuf.Remove(child);
                    }

                    break;
                case NotifyCollectionChangedAction.Reset:
                    // A Reset event gives no OldItems, so the tracked list curvesStuf is what
                    // tells which children to remove.
                    foreach (ProtectionCurve child in this.curvesStuf)
                    {
                        this.Children.Remove(child.Path);
                        this.Children.Remove(child.StrokePath);
                    }

                    this.curvesStuf.Clear();
                    break;
            }
        }

        /// <summary>
        ///   Handler du collection changed.
        /// </summary>
        /// <param name="sender">Sender of the event.</param>
        /// <param name="args">Event raised by the sender.</param>
        private void currentDecoratorCurveCollectionProperty_CollectionChanged(object sender, NotifyCollectionChangedEventArgs args)
        {
            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Add:

                    // on affiche les enfants ajoutes
                    foreach (DecoratorCurve child in args.NewItems)
                    {
                        this.buildScaledDecoratorCurve(child);
                        this.Children.Add(child.Shape);
                        Panel.SetZIndex(child.Shape, this.Children.Count - 1);
                        this.decoratorCurveStuf.Add(child);
                    }

                    break;

                case NotifyCollectionChangedAction.Remove:

                    // on retire les enfants enleves
                    foreach (DecoratorCurve child in args.OldItems)
                    {
                        this.Children.Remove(child.Shape);
                        this.decoratorCurveStuf.Remove(child);
                    }

                    break;
                case NotifyCollectionChangedAction.Reset:
                    foreach (DecoratorCurve child in this.decoratorCurveStuf)
                    {
                        this.Children.Remove(child.Shape);
                    }

                    this.decoratorCurveStuf.Clear();
                    break;
            }
        }

        /// <summary>
        ///   Construire la courbe d'une forme pret à être affichée.
        /// </summary>
        /// <param name="addedProtectionCurve">La courbe de la forme.</param>
        private void buildScaledProtectionCurve(ProtectionCurve addedProtectionCurve)
        {
            // on ne reconstruit a chaque fois pas s'il on n'a pas mis a jour la forme
            if (addedProtectionCurve.Path != null && addedProtectionCurve.Path.Data == null)
            {
                // 1 et 2 sont les contours des geometries pour 3X courant defaut pur in ou in
                var strokeGeometry = new PathGeometry();
                strokeGeometry.FillRule = FillRule.Nonzero;
                var stroke = new PathFigure();
                stroke.IsClosed = false;
                var strokeA = new PathFigure();
                strokeA.IsClosed = false;
                strokeGeometry.Figures.Add(stroke);
                strokeGeometry.Figures.Add(strokeA);

                // 3 c'est la geometry rouge de non tenu
                var shapeGeometry = new PathGeometry();
                shapeGeometry.FillRule = FillRule.Nonzero;
                var shape = new PathFigure();
                shape.IsClosed = false;
                shapeGeometry.Figures.Add(shape);
                var inProcess = false;
                // The high points go into the fill figure and the first outline. The low points
                // are then appended to the same fill figure, so the fill runs along the high side
                // and back along the low side.
                foreach (Point pointTemp in addedProtectionCurve.OriginalHightPoints)
                {
                    if (isPointInDiagramArea())
                    {
                        if (!inProcess)
                        {
                            // The start point is also added again as the first segment, which
                            // gives a zero-length first segment.
                            shape.StartPoint = this.convertToCanvasCoordinate(pointTemp);
                            stroke.StartPoint = this.convertToCanvasCoordinate(pointTemp);
                            inProcess = true;
                        }

                        var nextCoorThermPoint = new LineSegment();

                        // left high is the start so is in out
                        nextCoorThermPoint.Point = this.convertToCanvasCoordinate(pointTemp);
                        shape.Segments.Add(nextCoorThermPoint);
                        // The same LineSegment instance is shared between the fill figure and the
                        // outline figure.
                        stroke.Segments.Add(nextCoorThermPoint);
                    }
                }

                // then the down points
                {
                    bool bis = false;
                    foreach (Point pointTemp in addedProtectionCurve.OriginalLowPoints)
                    {
                        if (isPointInDiagramArea())
                        {
                            if (!bis)
                            {
                                strokeA.StartPoint = this.convertToCanvasCoordinate(pointTemp);
                                bis = true;
                            }

                            var nextCoorThermPoint = new LineSegment();

                            // left high is the start so is in out
                            nextCoorThermPoint.Point = this.convertToCanvasCoordinate(pointTemp);
                            shape.Segments.Add(nextCoorThermPoint);
                            strokeA.Segments.Add(nextCoorThermPoint);
                        }
                    }

                    addedProtectionCurve.Path.Data = shapeGeometry;
                    addedProtectionCurve.StrokePath.Data = strokeGeometry;

                    // we end with a 0,0 point that returns on the curve
                    // if we do not not do this, there is a little dash between last and first point
                    // that'a because the finish stroke is not closed
                    var endFigureA = new PathFigure();
                    endFigureA.StartPoint = new Point(0, 0);
                    shapeGeometry.Figures.Add(endFigureA);
                    strokeGeometry.Figures.Add(endFigureA);
                }
            }
        }

        /// <summary>
        /// Determine whether the specified MinX and MinY are in the diagram area.
        /// </summary>
        /// <returns><c>true</c> if the specified MinX and MinY are in the diagram area ; otherwise, <c>false</c>.</returns>
        private static bool isPointInDiagramArea()
        {
            // This always returns true, so every point is drawn.
            return true;
        }

        /// <summary>
        /// Build the decoration curve
        /// </summary>
        /// <param name="addedDecoratorCurve">The Decorator Curve</param>
        private void buildScaledDecoratorCurve(DecoratorCurve addedDecoratorCurve)
        {
            var verticalDecoratorCurve = addedDecoratorCurve as VerticalDecoratorCurve;

            {
                // on ne reconstruit a chaque fois pas s'il on n'a pas mis a jour la forme
                if (verticalDecoratorCurve != null && verticalDecoratorCurve.Path != null && verticalDecoratorCurve.Path.Data == null)
                {
                    var pathGeometry = new PathGeometry();
                    pathGeometry.FillRule = FillRule.Nonzero;
                    var pathFigure = new PathFigure();
                    pathFigure.IsClosed = false;
                    pathGeometry.Figures.Add(pathFigure);

                    // on part du haut du diagramme
                    pathFigure.StartPoint = this.convertToCanvasCoordinate(new Point(verticalDecoratorCurve.VerticalAbsciss, this.correctedMaxY));

                    var nextCoordDecoratorPoint = new LineSegment();

                    // filling curves
                    nextCoordDecoratorPoint.Point = this.convertToCanvasCoordinate(new Point(verticalDecoratorCurve.VerticalAbsciss, this.correctedMinY));
                    pathFigure.Segments.Add(nextCoordDecoratorPoint);

                    verticalDecoratorCurve.Path.Data = pathGeometry;

                    // we end with a 0,0 point that returns on the curve
                    // if we do not not do this, there is a little dash between
                    // last and first point
                    // that'a because the finish stroke is not closed
                    var endFigure = new PathFigure();
                    endFigure.StartPoint = new Point(0, 0);
                    pathGeometry.Figures.Add(endFigure);
                }
            }
        }

        /// <summary>
        /// Build the conductor thermal curve
        /// </summary>
        /// <param name="addedConductorThermalCurve">The conductor thermal curve</param>
        private void buildScaledConductorThermalCurve(ConductorThermalCurve addedConductorThermalCurve)
        {
            ConductorThermalCurve addedShape = addedConductorThermalCurve;

            {
                // on ne reconstruit a chaque fois pas s'il on n'a pas mis a jour la forme
                if (addedShape != null && addedShape.StrokePath != null && addedShape.StrokePath.Data == null)
                {
                    var pathGeometry = new PathGeometry();
                    pathGeometry.FillRule = FillRule.Nonzero;
                    var pathFigure = new PathFigure();
                    pathFigure.IsClosed = false;
                    pathGeometry.Figures.Add(pathFigure);

                    // on part du premier point
                    pathFigure.StartPoint = this.convertToCanvasCoordinate(addedShape.CurvePoints[0]);

                    LineSegment nextCoordThermalCurvePoint;

                    // filling curves
                    foreach (Point pointTemp in addedShape.CurvePoints)
                    {
                        nextCoordThermalCurvePoint = new LineSegment();
                        nextCoordThermalCurvePoint.Point = this.convertToCanvasCoordinate(pointTemp);
                        pathFigure.Segments.Add(nextCoordThermalCurvePoint);
                    }

                    addedShape.StrokePath.Data = pathGeometry;

                    // we end with a 0,0 point that returns on the curve
                    // if we do not not do this, there is a little dash between
                    // last and first point
                    // that'a because the finish stroke is not closed
                    var endFigure = new PathFigure();
                    endFigure.StartPoint = new Point(0, 0);
                    pathGeometry.Figures.Add(endFigure);
                }
            }
        }

        /// <summary>
        /// Build the Rcd Curve
        /// </summary>
        /// <param name="addedRcdCurve">The Rcd Curve</param>
        private void buildScaledRcdCurve(RcdCurve addedRcdCurve)
        {
            RcdCurve addedShape = addedRcdCurve;

            {
                // on ne reconstruit a chaque fois pas s'il on n'a pas mis a jour la forme
                if (addedShape != null && addedShape.StrokePath != null && addedShape.StrokePath.Data == null)
                {
                    var pathGeometry = new PathGeometry();
                    pathGeometry.FillRule = FillRule.Nonzero;
                    var pathFigure = new PathFigure();
                    pathFigure.IsClosed = false;
                    pathGeometry.Figures.Add(pathFigure);

                    // on part du premier point
                    pathFigure.StartPoint = this.convertToCanvasCoordinate(addedShape.CurvePoints[0]);

                    LineSegment nextCoordThermalCurvePoint;

                    // filling curves
                    foreach (Point pointTemp in addedShape.CurvePoints)
                    {
                        nextCoordThermalCurvePoint = new LineSegment();
                        nextCoordThermalCurvePoint.Point = this.convertToCanvasCoordinate(pointTemp);
                        pathFigure.Segments.Add(nextCoordThermalCurvePoint);
                    }

                    addedShape.StrokePath.Data = pathGeometry;

                    // we end with a 0,0 point that returns on the curve
                    // if we do not not do this, there is a little dash between
                    // last and first point
                    // that'a because the finish stroke is not closed
                    var endFigure = new PathFigure();
                    endFigure.StartPoint = new Point(0, 0);
                    pathGeometry.Figures.Add(endFigure);
                }
            }
        }

        /// <summary>
        /// Converti un point réel en coordonnée de canvas.
        /// </summary>
        /// <param name="point">Le point à convertir.</param>
        /// <returns>Le point converti.</returns>
        private Point convertToCanvasCoordinate(Point point)
        {
            // The Y value is clamped to the MinY..MaxY range given by the caller, not to the
            // decade-rounded bounds, so curve parts outside that range are flattened onto its
            // edge. X is not clamped.
            var point2d = new Point();
            point.Y = Math.Min(point.Y, this.MaxY);
            point.Y = Math.Max(point.Y, this.MinY);
            // The log of zero or a negative value is undefined. Such coordinates are left at 0,
            // which is the canvas corner, not the plot origin.
            if (point.X > 0)
            {
                // Same mapping as the grid: the log of the value over the decade count, times 300,
                // plus the axis offset, minus the shift that puts correctedMinX on the origin.
                point2d.X = ((Math.Log10(point.X) / this.decadeToDisplayInEachDirections) * maximunDisplayedSize) + yAxisAbscissOffset - this.deltaX;
            }

            if (point.Y > 0)
            {
                point2d.Y = ((Math.Log10(point.Y) / this.decadeToDisplayInEachDirections) * maximunDisplayedSize) + xAxisOrdinateOffset - this.deltaY;
            }

            return point2d;
        }

        /// <summary>
        ///   Looks for the mouse move.
        /// </summary>
        /// <param name="e">Mouse events.</param>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            Point screenPointDiagram = e.GetPosition(this);
            Point screenPointWindow = e.GetPosition(this.Parent as IInputElement);
            var realValue = this.convertScreenPointToRealValue(screenPointDiagram);
            // The cursor, readout and panning only react inside the decade-rounded plot bounds.
            // Outside them the readout is hidden.
            if (this.isRealPointOnDiagram(realValue))
            {
                if (e.MiddleButton == MouseButtonState.Pressed)
                {
                    // Panning uses the position relative to the parent, because the canvas itself
                    // moves as the scroller scrolls and a position relative to the canvas would
                    // make the drag chase itself. (-1, -1) marks that no previous drag point
                    // exists yet, so the first move only records a position.
                    if (screenPointWindow.X != -1 && screenPointWindow.Y != -1 && screenPointWindow != this.prevDragPos)
                    {
                        this.Cursor = this.handCursor;
                        if (this.prevDragPos.X != -1 && this.prevDragPos.Y != -1 && this.ParentScroller != null)
                        {
                            this.ParentScroller.ScrollToHorizontalOffset(this.ParentScroller.HorizontalOffset - (screenPointWindow.X - this.prevDragPos.X));
                            this.ParentScroller.ScrollToVerticalOffset(this.ParentScroller.VerticalOffset - (screenPointWindow.Y - this.prevDragPos.Y));
                        }

                        this.prevDragPos = screenPointWindow;
                    }
                }
                else
                {
                    // When not dragging, the drag origin is reset so the next middle-button press
                    // starts a fresh pan without jumping.
                    this.prevDragPos = new Point(-1, -1);
                    this.Cursor = Cursors.Cross;
                    this.pointCoordinates.Text = formatRealValue(realValue);
                    Canvas.SetTop(this.pointCoordinates, screenPointDiagram.Y - 5);
                    Canvas.SetLeft(this.pointCoordinates, screenPointDiagram.X + 5);
                    this.pointCoordinates.Visibility = Visibility.Visible;
                }
            }
            else
            {
                this.Cursor = Cursors.Arrow;
                this.pointCoordinates.Visibility = Visibility.Hidden;
                this.prevDragPos = new Point(-1, -1);
            }
        }

        /// <summary>
        /// Called when [Mouse wheel].
        /// </summary>
        /// <param name="e">Mouse events.</param>
        public void SetByParentMouseWheel(MouseWheelEventArgs e)
        {
            this.OnMouseWheel(e);
        }

        /// <summary>
        ///   Looks for the mouse wheel.
        /// </summary>
        /// <param name="e">Mouse events.</param>
        protected override void OnMouseWheel(MouseWheelEventArgs e)
        {
            Point screenPoint = e.GetPosition(this);
            if (this.isScreenPointOnDiagram(screenPoint))
            {
                var delta = e.Delta;
                var previousScaleX = this.scaleTransform.ScaleX;
                var previousScaleY = this.scaleTransform.ScaleY;
                // The Y scale is negative because of the vertical flip, so zooming in subtracts
                // from it to grow its size. X and Y therefore keep equal magnitude.
                if (Math.Sign(delta) > 0)
                {
                    this.scaleTransform.ScaleX += this.addedFactor;
                    this.scaleTransform.ScaleY -= this.addedFactor;
                }
                else
                {
                    // Zooming out stops at scale 1, so the chart is never drawn smaller than its
                    // base size.
                    if (this.scaleTransform.ScaleX > 1)
                    {
                        this.scaleTransform.ScaleX -= this.addedFactor;
                        this.scaleTransform.ScaleY += this.addedFactor;
                    }
                }

                // Setting Zoom runs OnZoomPropertyChanged, which rewrites the scale from Zoom.
                // Since Zoom is ScaleX * 100 and ScaleY is its negative, the values it writes
                // match the ones just set.
                this.Zoom = this.scaleTransform.ScaleX * 100;

                var newScaleX = this.scaleTransform.ScaleX;
                var newScaleY = this.scaleTransform.ScaleY;

                if (previousScaleX != newScaleX || previousScaleY != newScaleY)
                {
                    // The mouse Y position is measured from the bottom because the canvas is
                    // flipped. The scroll offsets are then shifted by how far the point under the
                    // cursor moved, which keeps the zoom roughly centred on the mouse.
                    var oldMousePosition = new Point(screenPoint.X, this.Height - screenPoint.Y);
                    var newMousePosition = new Point(oldMousePosition.X * (1 + (previousScaleX - newScaleX)),
                                                      oldMousePosition.Y * (1 - (previousScaleY - newScaleY)));

                    if (this.ParentScroller != null)
                    {
                        this.ParentScroller.ScrollToHorizontalOffset(this.ParentScroller.HorizontalOffset - (newMousePosition.X - oldMousePosition.X));
                        this.ParentScroller.ScrollToVerticalOffset(this.ParentScroller.VerticalOffset - (newMousePosition.Y - oldMousePosition.Y));
                    }
                }

                // The inverse scale keeps the coordinate readout at constant screen size and
                // upright whatever the zoom is.
                this.coordScaleTransform.ScaleX = 1 / this.scaleTransform.ScaleX;
                this.coordScaleTransform.ScaleY = 1 / this.scaleTransform.ScaleY;

                // we need to update the stroke thickness
                foreach (Line line in this.axisStuf.Where(axis => axis as Line != null).Cast<Line>())
                {
                    line.StrokeThickness = 1 / this.scaleTransform.ScaleX;
                }

                foreach (DecoratorCurve deco in this.decoratorCurveStuf.Where(decorator => decorator != null))
                {
                    deco.Shape.StrokeThickness = deco.Thickness / this.scaleTransform.ScaleX;
                }

                foreach (var curve in this.curvesStuf)
                {
                    curve.StrokePath.StrokeThickness = curve.Thickness / this.scaleTransform.ScaleX;
                }

                foreach (var curveThermal in this.conductorThermalCurveStuf)
                {
                    curveThermal.StrokePath.StrokeThickness = curveThermal.Thickness / this.scaleTransform.ScaleX;
                }

                foreach (var secondCurveThermal in this.secondConductorThermalCurveStuf)
                {
                    secondCurveThermal.StrokePath.StrokeThickness = secondCurveThermal.Thickness / this.scaleTransform.ScaleX;
                }

                foreach (var curveRcd in this.rcdCurveStuf)
                {
                    curveRcd.StrokePath.StrokeThickness = curveRcd.Thickness / this.scaleTransform.ScaleX;
                }
            }
        }

        /// <summary>
        ///   Handler du mouse leave.
        /// </summary>
        /// <param name="e">Mouse events.</param>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            this.pointCoordinates.Visibility = Visibility.Hidden;

            base.OnMouseLeave(e);
        }

        /// <summary>
        ///   Handler du mouse enter.
        /// </summary>
        /// <param name="e">Mouse events.</param>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            // Taking focus on enter lets the canvas receive wheel input. A Z-index equal to the
            // child count puts the readout above every curve.
            this.Focus();
            this.pointCoordinates.Visibility = Visibility.Visible;
            Panel.SetZIndex(this.pointCoordinates, this.Children.Count);

            base.OnMouseEnter(e);
        }

        /// <summary>
        /// Looks for Screen Point On Diagram.
        /// </summary>
        /// <param name="point">The screen point value.</param>
        /// <returns>if true the Screen Point on diagram.</returns>
        private bool isScreenPointOnDiagram(Point point)
        {
            var realValue = this.convertScreenPointToRealValue(point);

            if ((realValue.X >= this.correctedMinX && realValue.X <= this.correctedMaxX) &&
                (realValue.Y >= this.correctedMinY && realValue.Y <= this.correctedMaxY))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Looks for Real Point On Diagram.
        /// </summary>
        /// <param name="realValue">The Real value of a point.</param>
        /// <returns>if true the Real value Point on diagram.</returns>
        private bool isRealPointOnDiagram(Point realValue)
        {
            if ((realValue.X >= this.correctedMinX && realValue.X <= this.correctedMaxX) &&
                (realValue.Y >= this.correctedMinY && realValue.Y <= this.correctedMaxY))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Convert Screen Point To Real Value.
        /// </summary>
        /// <param name="point">The canvas value in 2d.</param>
        /// <returns>The value in 2d.</returns>
        private Point convertScreenPointToRealValue(Point point)
        {
            // This is the inverse of convertToCanvasCoordinate: it turns the pixel offset from the
            // plot origin back into decades, adds the log of the lower bound, and raises 10 to
            // that power. For example, with 4 decades from 0.1, pixel X = 200 gives 150 * 4 / 300
            // - 1 = 1, so the value is 10.
            double currentRealValueX = ((point.X - yAxisAbscissOffset) * this.decadeToDisplayInEachDirections / maximunDisplayedSize) + Math.Log10(this.correctedMinX);
            double currentRealValueY = ((point.Y - xAxisOrdinateOffset) * this.decadeToDisplayInEachDirections / maximunDisplayedSize) + Math.Log10(this.correctedMinY);
            var realValue = new Point(Math.Pow(topMargin, currentRealValueX), Math.Pow(topMargin, currentRealValueY));

            return realValue;
        }

        /// <summary>
        /// Formatage des valeurs reelles pour affichage.
        /// </summary>
        /// <param name="realValue">Real value to format.</param>
        /// <returns>Formatted value.</returns>
        private static string formatRealValue(Point realValue)
        {
            double formatedCurrentRealValueX = realValue.X;
            double formatedCurrentRealValueY = realValue.Y;
            // Keeps about three significant digits. 0.0456 has floor(log) = -2 and gets 4
            // decimals, while 1234 has floor(log) = 3 and gets max(0, -1) = 0 decimals.
            int numberOfDecimalsX = (int)Math.Max(0, 2 - Math.Floor(Math.Log10(formatedCurrentRealValueX)));
            formatedCurrentRealValueX = Math.Round(formatedCurrentRealValueX, numberOfDecimalsX);
            int numberOfDecimalsY = (int)Math.Max(0, 2 - Math.Floor(Math.Log10(formatedCurrentRealValueY)));
            formatedCurrentRealValueY = Math.Round(formatedCurrentRealValueY, numberOfDecimalsY);
            // The readout is in amperes on X and seconds on Y. The numbers use the current
            // culture's default formatting.
            string value = formatedCurrentRealValueX + " A, " + formatedCurrentRealValueY + " s";

            return value;
        }

        /// <summary>
        /// Dispose the Control
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose the Control
        /// </summary>
        /// <param name="disposing">Trigger to dispose</param>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The current cursor is released, and then the hand cursor is disposed when it is
                // not a shared system cursor.
                if (this.Cursor != null)
                {
                    this.Cursor = null;
                }

                if (this.handCursor != null && this.handCursor != Cursors.Hand)
                {
                    this.handCursor.Dispose();
                }
            }
        }
        #endregion
    }
}
