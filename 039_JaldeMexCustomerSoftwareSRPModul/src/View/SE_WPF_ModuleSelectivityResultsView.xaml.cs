using System.Windows;
using System.Windows.Controls;
using Microsoft.Practices.Composite.Events;
using Unity;
using JaldeMex.CustomerSoftware.SRP.Infrastructure.CommonTools;
using System.ComponentModel.Composition;
using Microsoft.Practices.Composite.Wpf.Commands;
using JaldeMex.CustomerSoftware.SRP.Modules.Schema.Data;
using System.ComponentModel.DataAnnotations;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
	/// <summary>
	/// Status of the selectivity indicator
	/// </summary>
    public enum SelectivityIconStatusType
    {
        /// <summary>
        /// Hide seectivity indicator
        /// </summary>
        Hidden,

        /// <summary>
        /// Total selectivity
        /// </summary>
        Total,

        /// <summary>
        /// No selectivity at all
        /// </summary>
        None,

        /// <summary>
        /// Non-applicable
        /// </summary>
        NonApplicable
     }
}
