namespace JaldeMex.Tests.SRPModulesMyEcodial
{
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using JaldeMex.CustomerSoftware.SRP.GUI.Controller;
    using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleCalculAlarme.Data;
    using JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View;
    using JaldeMex.CustomerSoftware.SRP.Modules.Tools.EcodialUserSettings;
    using Xunit;

    /// <summary>
    /// The alarms' cascading and discrimination toggles filter the list of the calculation's messages.
    /// </summary>
    [Collection("RegulationArea")]
    public class CalculAlarme039Tests
    {
        /// <summary>An alarm of the list; its constructor reads its texts through the WPF view, so only its type is set.</summary>
        private static LocalizedMessageData Alarm(MessageType type)
        {
            var alarm = (LocalizedMessageData)RuntimeHelpers.GetUninitializedObject(typeof(LocalizedMessageData));
            typeof(LocalizedMessageData).GetProperty("InternalMessageType").SetValue(alarm, type);
            return alarm;
        }

        [Fact]
        public void TheTogglesHideTheDiscriminationAndCascadingAlarmsTheKernelTypesSo()
        {
            var events = new Microsoft.Practices.Composite.Events.EventAggregator();
            Session.CreateGuiController(events, null);
            var presenter = new SE_WPF_ModuleCalculAlarmePresenter(events);
            // Its list handler reads the WPF view's texts: detached, so no later message reaches it here.
            Session.GuiController.ErrorsCollectionType1.CollectionChanged -= (NotifyCollectionChangedEventHandler)typeof(SE_WPF_ModuleCalculAlarmePresenter)
                .GetMethod("ErrorMessages_CollectionChanged", BindingFlags.Instance | BindingFlags.NonPublic).CreateDelegate(typeof(NotifyCollectionChangedEventHandler), presenter);
            bool discrimination = EcodialUserSettings.Instance.Alarms.IsDiscrimination, cascading = EcodialUserSettings.Instance.Alarms.IsCascading;
            try
            {
                // 063's selectivity checks send Selectivity, 067's cascading (filiation) warnings Cascading.
                LocalizedMessageData sizing = Alarm(MessageType.Warning), selectivity = Alarm(MessageType.Selectivity), filiation = Alarm(MessageType.Cascading);
                presenter.ErrorMessageDatas1 = new ObservableCollection<LocalizedMessageData> { sizing, selectivity, filiation };

                presenter.DescriminationToggleStatus = true;
                presenter.FilterMessageCommand.Execute(null);
                Assert.Equal(new[] { sizing, filiation }, presenter.ErrorMessageDatas);
                presenter.CascadingToggleStatus = true;
                presenter.FilterMessageCommand.Execute(null);
                Assert.Equal(new[] { sizing }, presenter.ErrorMessageDatas);
                presenter.DescriminationToggleStatus = false;
                presenter.FilterMessageCommand.Execute(null);
                Assert.Equal(new[] { sizing, selectivity }, presenter.ErrorMessageDatas);
            }
            finally
            {
                EcodialUserSettings.Instance.Alarms.IsDiscrimination = discrimination;
                EcodialUserSettings.Instance.Alarms.IsCascading = cascading;
            }
        }
    }
}
