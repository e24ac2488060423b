using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve
{
  /// <summary>
  /// Count reads the wrapped list, which is created in the constructor and never replaced.
  /// </summary>
  public class DataArgosFragments
  {
    public List<DataArgosFragmentPoints> Fragments { get; private set; }

    public int Count => Fragments.Count;

    public DataArgosFragments()
    {
      this.Fragments = new List<DataArgosFragmentPoints>();
    }

    public void Add(DataArgosFragmentPoints fragment)
    {
      this.Fragments.Add(fragment);
    }
  }

  public class DataArgosFragmentPoints
  {
    public List<Point> MinimumPoints { get; private set; }

    public List<Point> MaximumPoints { get; private set; }

    /// <summary>
    /// Both lists are kept as given, without copying or null checks, and may differ in length.
    /// </summary>
    public DataArgosFragmentPoints(List<Point> minimumPoints, List<Point> maximumPoints)
    {
      this.MinimumPoints = minimumPoints;
      this.MaximumPoints = maximumPoints;
    }
  }
}
