namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
    using System.Collections.ObjectModel;
    using System.Collections.Generic;
	using System.Windows;
	using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleProtectionCurve.View.Resources;

    /// <summary>
    /// Display state of one protection-curve chart; ResetContext returns it to defaults and empties
    /// every curve collection, while the collection instances themselves are kept.
    /// </summary>
    public class ViewContext
    {
        public string Title { get; set; }
		
        public string SelectivityStatus { get; set; }
        
        public string AxisAbscisceLabel { get; set; }
        public string AxisOrdinateLabel { get; set; }
        public bool CableSettingVisibility { get; set; }
        public bool SecondCableSettingVisibility { get; set; }
        public string CableSettingTitle { get; set; }
        public string SecondCableSettingTitle { get; set; }
        
        public bool DiagramVisibility { get; set; }
      
        public double MinX { get; set; }
        public double MaxX { get; set; }
        public double MinY { get; set; }
        public double MaxY { get; set; }
        public Collection<ProtectionCurve> ProtectionCurves { get; private set; }
        public Collection<DecoratorCurve> DecoratorCurves { get; private set; }

        public Collection<ConductorThermalCurve> ConductorThermalCurves { get; private set; }
        public Collection<ConductorThermalCurve> SecondConductorThermalCurves { get; private set; }
        public Collection<RcdCurve> RcdCurves { get; private set; }

		public SelectivityIconStatusType SelectivityIconStatus { get; set; }
		
        /// <summary>
        /// The dictionary keeps decorator visibility across resets, keyed by title and decorator
        /// name; it is updated in place and must not be null.
        /// </summary>
        public ViewContext(Dictionary<string, bool> stateOfCurveDecoratorVisibility)
        {
            this.RcdCurves = new Collection<RcdCurve>();
            this.ConductorThermalCurves = new Collection<ConductorThermalCurve>();
            this.SecondConductorThermalCurves = new Collection<ConductorThermalCurve>();
            this.DecoratorCurves = new Collection<DecoratorCurve>();
            this.ProtectionCurves = new Collection<ProtectionCurve>();  
			
			this.SelectivityIconStatus = SelectivityIconStatusType.Hidden;

            // Called on empty collections, so here it only sets the defaults.
            this.ResetContext(stateOfCurveDecoratorVisibility);
        }

        public void ResetContext(Dictionary<string, bool> stateOfCurveDecoratorVisibility)
        {
            // Saves decorator visibility before Title is cleared below, since the key uses the
            // current Title; reordering would save under the wrong key. Only keys already in the
            // dictionary are updated.
            foreach (DecoratorCurve decoratorCurve in this.DecoratorCurves)
            {
                string key = this.Title + "_" + decoratorCurve.Name;
                if (stateOfCurveDecoratorVisibility.ContainsKey(key))
                    stateOfCurveDecoratorVisibility[key] = decoratorCurve.Shape.Visibility == Visibility.Visible;
            }

            // Title is empty until the next chart is set, so decorators added before that get keys
            // like "_Name".
            this.Title = string.Empty;
			
			this.SelectivityStatus = SE_WPF_ModuleProtectionCurveViewResource.CurveModule_CurveTypeNotAvailableForThisComponent;
            this.AxisAbscisceLabel = "Courant(A)";
            this.AxisOrdinateLabel = "Temp(s)";
            this.CableSettingVisibility = false;
            this.SecondCableSettingVisibility = false;
            this.DiagramVisibility = true;

            // Default axis ranges span 1 to 10000 on both axes.
            this.MinX = 1;
            this.MaxX = 10000;
            this.MinY = 1;
            this.MaxY = 10000;

			this.SelectivityIconStatus = SelectivityIconStatusType.Hidden;
			
            // Each curve is cleared before the list is emptied, so curves still referenced
            // elsewhere do not keep their old points.
            foreach (ProtectionCurve protectionCurve in this.ProtectionCurves)
            {
                protectionCurve.Clear();
            }
            this.ProtectionCurves.Clear();
            this.DecoratorCurves.Clear();
	
            this.ConductorThermalCurves.Clear();
            this.SecondConductorThermalCurves.Clear();
            this.RcdCurves.Clear();
        }


        /// <summary>
        /// Set Title before adding decorators, because the key is Title + "_" + Name, for example
        /// "Q1_Marker".
        /// </summary>
        public void AddDecoratorCurve(DecoratorCurve addedDecoratorCurve, Dictionary<string, bool> stateOfCurveDecoratorVisibility)
        {
            string key = this.Title + "_" + addedDecoratorCurve.Name;
            // A saved state wins over the shape's own visibility; "off" maps to Hidden, not
            // Collapsed.
            if (stateOfCurveDecoratorVisibility.ContainsKey(key))
            {
                addedDecoratorCurve.Shape.Visibility = stateOfCurveDecoratorVisibility[key] ? 
                Visibility.Visible : Visibility.Hidden;
            }
            else
            {
                // First sighting records the shape's current visibility so later resets and adds
                // can restore it.
                stateOfCurveDecoratorVisibility.Add(key, addedDecoratorCurve.Shape.Visibility == Visibility.Visible);
            }
                

            this.DecoratorCurves.Add(addedDecoratorCurve);
        }
    }
}
