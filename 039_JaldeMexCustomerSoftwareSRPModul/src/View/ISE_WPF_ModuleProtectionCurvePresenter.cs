using Microsoft.Practices.Composite.Wpf.Commands;
using System.Collections.Generic;
using System.IO;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
	public enum CurveViewType
    {
        Protection,
        Cable,
        DDR
    }
    /// <summary>
    /// Returns the rendered curve as a stream; the caller reads the image from it.
    /// </summary>
    public delegate MemoryStream ToProtectionCurveDelegate();

    public interface ISE_WPF_ModuleProtectionCurvePresenter
    {
        IList<CurveViewTypeExt> CurvesTypes { get; }
        DelegateCommand<object> SelectingCurveTypeCommandDelegate { get; }
    }
	
}
