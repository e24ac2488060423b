// Stand-in for the paid Aspose.Words library: the Lists namespace, which the callers import.
namespace Aspose.Words.Lists
{
    /// <summary>List formatting of a paragraph.</summary>
    public class ListFormat
    {
    }
}
