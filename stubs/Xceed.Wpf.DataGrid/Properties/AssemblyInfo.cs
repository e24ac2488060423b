// Stand-in for the Xceed DataGrid for WPF (paid, not served): the XAML namespace that its callers name.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/datagrid", "Xceed.Wpf.DataGrid")]
