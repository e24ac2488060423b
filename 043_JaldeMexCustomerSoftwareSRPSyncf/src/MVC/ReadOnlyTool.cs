using System;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.MVC
{
    /// <summary>
    /// A ReadOnlyTool ReadOnly.
    /// </summary>
    public interface IReadOnlyTool
    {
        /// <summary>
        /// SET the value indicating if Tool reveal readonly properties
        /// </summary>
        /// <value>true is readonly</value>
        bool IsReadOnly { get; set; }

    }

    /// <summary>
    /// Prototype to call Measurestring
    /// </summary>
    /// <param name="textToMeasure">string to measure</param>
    /// <param name="font">font when drawing string</param>
    /// <returns>size of string</returns>
    public delegate SizeF MeasureString(string textToMeasure, Font font);

    /// <summary>
    /// Prototype to call a method returning sortedDictionnary mutual soucre.
    /// </summary>
    /// <returns>sortedDic</returns>
    [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
    public delegate Collection<SortedDictionary<float, Guid>> GetMutualSourceToLink();

    /// <summary>
    /// Prototype to call a method returning Guid
    /// </summary>
    /// <param name="inboxComponenIdentifier">one guid.</param>
    /// <returns>list guid</returns>
    public delegate List<Guid> GetSwitchboardGuidComponentList(Guid inboxComponenIdentifier);
}
