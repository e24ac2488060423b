using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi
{
  /// <summary>
  /// What is known of the opened database.
  /// </summary>
  public class DatabaseInfo
  {
    public DatabaseInfo(String fileName)
    {
      this.FileName = fileName;
    }

    /// <summary>
    /// Gets the file the database was opened from.
    /// </summary>
    public String FileName { get; private set; }
  }
}
