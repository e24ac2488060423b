using System.Windows;
using System.Windows.Controls;
using CustomerSoftware.SRP.Modules.MyEcodial.PropertiesBrowser.Presenter;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Infrastructure;
using Microsoft.Practices.Composite.Events;
using Microsoft.Practices.Unity;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Common.Presenter;
using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.Infrastructure.Services;
using JaldeMex.CustomerSoftware.SRP.Infrastructure.CommonTools;
using JaldeMex.CustomerSoftware.Kernel.Controller.Services;
using System.ComponentModel.Composition;
using Microsoft.Practices.Composite.Wpf.Commands;
using JaldeMex.Kernel.ElectricalEquipment.Neutral;
using JaldeMex.CustomerSoftware.SRP.Modules.Schema.Data;
using JaldeMex.Kernel.ElectricalEquipment.MotorStarters;
using JaldeMex.Kernel.ElectricalEquipment.Capacitors;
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
