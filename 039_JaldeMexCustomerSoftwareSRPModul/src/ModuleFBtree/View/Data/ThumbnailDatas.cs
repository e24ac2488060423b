using System.Collections.ObjectModel;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleFBtree.View.Data
{
    /// <summary>
    /// An ObservableCollection signals item adds and removes. Selection changes come from each
    /// item's own PropertyChanged.
    /// </summary>
    public class ThumbnailDatas : ObservableCollection<ThumbnailData>
    {

    }
}
