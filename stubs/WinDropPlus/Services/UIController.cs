// Stand-in for WinDropPlus's UIController (paid, not served): shows the dialog windows registered
// under a name, bound to the caller, and switches a window between hardware and software rendering.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace WinDropPlus.Services
{
    public class UIController
    {
        private readonly Dictionary<string, Type> dialogs = new Dictionary<string, Type>();

        public void Register(string name, Type windowType)
        {
            dialogs[name] = windowType;
        }

        /// <summary>Shows the window registered under the name, with the caller as its data context, until it closes.</summary>
        public bool? ShowDialog(string name, object dataContext, bool isHardwareAccelerated)
        {
            var window = (Window)Activator.CreateInstance(dialogs[name]);
            window.DataContext = dataContext;
            if (Application.Current != null)
            {
                window.Owner = Application.Current.MainWindow;
            }
            window.SourceInitialized += (sender, e) => ManageHardwareAcceleration(window, isHardwareAccelerated);
            return window.ShowDialog();
        }

        /// <summary>Renders the window with the graphics hardware, or in software only.</summary>
        public static void ManageHardwareAcceleration(Window window, bool isHardwareAccelerated)
        {
            var source = PresentationSource.FromVisual(window) as HwndSource;
            if (source != null)
            {
                source.CompositionTarget.RenderMode = isHardwareAccelerated ? RenderMode.Default : RenderMode.SoftwareOnly;
            }
        }
    }
}
