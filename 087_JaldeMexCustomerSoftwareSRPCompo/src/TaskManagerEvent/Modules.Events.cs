namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.TaskManagerEvent {
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using Microsoft.Practices.Prism.Events;

    /// <summary>
    /// Represents components added to the schematic, by their identifier.
    /// </summary>
    public class AddComponentEvent : CompositePresentationEvent<AddComponentEventArgs> { }

    public class AddComponentEventArgs {
        public Dictionary<Guid, object> AddedComponents { get; set; }
    }

    /// <summary>
    /// Represents components removed from the schematic, by their identifier and type.
    /// </summary>
    public class RemoveComponentEvent : CompositePresentationEvent<RemoveComponentEventArgs> { }

    public class RemoveComponentEventArgs {
        public Dictionary<Guid, Type> RemovedGuidsTypes { get; set; }
    }

    /// <summary>
    /// Represents the application closing.
    /// </summary>
    public class AppClosingEvent : CompositePresentationEvent<AppClosingEventArgs> { }

    public class AppClosingEventArgs { }

    /// <summary>
    /// Represents an exploitation mode added to, removed from or selected in the network.
    /// </summary>
    public class CompositeAddingExploitationModeEvent : CompositePresentationEvent<CompositeExploitationModeEventArgs> { }

    public class CompositeRemovingExploitationModeEvent : CompositePresentationEvent<CompositeExploitationModeEventArgs> { }

    public class CompositeSelectingExploitationModeEvent : CompositePresentationEvent<CompositeExploitationModeEventArgs> { }

    public class CompositeExploitationModeEventArgs {
        /// <summary>
        /// Identifier of the exploitation mode.
        /// </summary>
        public Guid ExploitationMode { get; set; }
    }

    /// <summary>
    /// Represents the selected exploitation mode changing.
    /// </summary>
    public class SelectedExploitationModeChangedEvent : CompositePresentationEvent<SelectedExploitationModeChangedEventArgs> { }

    public class SelectedExploitationModeChangedEventArgs {
        public Guid NewModeExploitationIdentifier { get; private set; }

        public Guid PreviousModeExploitationIdentifier { get; private set; }

        public SelectedExploitationModeChangedEventArgs(Guid newModeExploitationIdentifier, Guid previousModeExploitationIdentifier) {
            NewModeExploitationIdentifier = newModeExploitationIdentifier;
            PreviousModeExploitationIdentifier = previousModeExploitationIdentifier;
        }
    }

    /// <summary>
    /// Represents a dock splitter drag starting or ending.
    /// </summary>
    public class DockSplitterDragEvent : CompositePresentationEvent<DockSplitterDragEventArgs> { }

    public class DockSplitterDragEventArgs {
        public bool IsDragging { get; private set; }

        public DockSplitterDragEventArgs(bool isDragging) {
            IsDragging = isDragging;
        }
    }

    /// <summary>
    /// Represents the usage tracking being switched on or off.
    /// </summary>
    public class EnableTrackingEvent : CompositePresentationEvent<EnableTrackingEventArgs> { }

    public class EnableTrackingEventArgs {
        public bool EnableTracking { get; private set; }

        public EnableTrackingEventArgs(bool enableTracking) {
            EnableTracking = enableTracking;
        }
    }

    /// <summary>
    /// What the grid export to Excel is asked to write.
    /// </summary>
    public enum ExportToExcelGridResultEnum {
        Nothing,
        NoExportGridData,
        CurrentGridWithEntries,
        AllGridWithEntries,
        AllGridWithResults
    }

    /// <summary>
    /// Represents a request to export the grids to Excel.
    /// </summary>
    public class ExportToExcelGridResultEvent : CompositePresentationEvent<ExportToExcelGridResultEventArgs> { }

    public class ExportToExcelGridResultEventArgs {
        public ExportToExcelGridResultEnum TypeOfExport { get; private set; }

        public ExportToExcelGridResultEventArgs(ExportToExcelGridResultEnum typeOfExport) {
            TypeOfExport = typeOfExport;
        }
    }

    /// <summary>
    /// Represents a request to refresh a sub view ("SolutionView", "CurveView", ... or "All").
    /// </summary>
    public class ForceSubViewRefreshEvent : CompositePresentationEvent<ForceSubViewRefreshEventArgs> { }

    public class ForceSubViewRefreshEventArgs {
        public string SubViewId { get; set; }
    }

    /// <summary>
    /// The sub views of the electrical network view. The screen announces them as Tree, Gridview
    /// and ProtectionCurve; its listeners ask for the same views as PropertyGrid, Grid and Curve.
    /// </summary>
    public enum SubViewType {
        Tree,
        Solution,
        Gridview,
        ProtectionCurve,
        PropertyGrid = Tree,
        Grid = Gridview,
        Curve = ProtectionCurve
    }

    /// <summary>
    /// Represents the shown sub view changing.
    /// </summary>
    public class SubViewChangedEvent : CompositePresentationEvent<SubViewChangedEventArgs> { }

    public class SubViewChangedEventArgs {
        public SubViewType SubViewType { get; private set; }

        public SubViewChangedEventArgs(SubViewType subViewType) {
            SubViewType = subViewType;
        }
    }

    /// <summary>
    /// Represents a new preview of the selected functional block.
    /// </summary>
    public class FunctionnalBlockPreviewChangedEvent : CompositePresentationEvent<FunctionnalBlockPreviewChangedEventArgs> { }

    public class FunctionnalBlockPreviewChangedEventArgs {
        public Stream FunctionnalBlockPreviewStream { get; set; }
    }

    /// <summary>
    /// Represents a new general report.
    /// </summary>
    public class GeneralReportChangedEvent : CompositePresentationEvent<GeneralReportChangedEventArgs> { }

    public class GeneralReportChangedEventArgs {
        public Stream GeneralReportStream { get; set; }
    }

    /// <summary>
    /// Represents a request to generate the general report.
    /// </summary>
    public class GenerateGeneralReportEvent : CompositePresentationEvent<GenerateGeneralReportEventArgs> { }

    public class GenerateGeneralReportEventArgs { }

    /// <summary>
    /// Represents a request to open the installation of the selected circuit.
    /// </summary>
    public class OpenExistingInstallationEvent : CompositePresentationEvent<OpenExistingInstallationEventArgs> { }

    public class OpenExistingInstallationEventArgs {
        public object SelectedCircuit { get; private set; }

        public OpenExistingInstallationEventArgs(object selectedCircuit) {
            SelectedCircuit = selectedCircuit;
        }
    }

    /// <summary>
    /// Represents a request to run the calculation.
    /// </summary>
    public class RunCalculationEvent : CompositePresentationEvent<RunCalculationEventArgs> { }

    public class RunCalculationEventArgs { }

    /// <summary>
    /// Represents the calculation starting (IsCalculating) or ending, with its result.
    /// </summary>
    public class StartCalculationEvent : CompositePresentationEvent<StartCalculationEventArgs> { }

    public class StartCalculationEventArgs {
        public bool IsCalculating { get; set; }

        public bool HasSucceed { get; set; }

        public ObservableCollection<object> CalculatedComponents { get; set; }
    }

    /// <summary>
    /// Represents the discrimination message starting.
    /// </summary>
    public class StartDiscriminationMessageEvent : CompositePresentationEvent<StartDiscriminationMessageEventArgs> { }

    public class StartDiscriminationMessageEventArgs { }

    /// <summary>
    /// Represents the selection in the schematic changing, by identifier.
    /// </summary>
    public class ShematicSelectionChangedEvent : CompositePresentationEvent<ShematicSelectionChangedEventArgs> { }

    public class ShematicSelectionChangedEventArgs {
        public List<Guid> SelectedCircuits { get; set; }

        public List<Guid> SelectedSwitchBoards { get; set; }

        public List<Guid> SelectedComponents { get; set; }
    }

    /// <summary>
    /// Represents the validity of the calculated solution changing.
    /// </summary>
    public class SolutionValidityChangedEvent : CompositePresentationEvent<SolutionValidityChangedEventArgs> { }

    public class SolutionValidityChangedEventArgs {
        public bool Validity { get; set; }
    }

    /// <summary>
    /// Represents a switch between the entries and the results of the grids.
    /// </summary>
    public class SwitchEntryResultEvent : CompositePresentationEvent<SwitchEntryResultEventArgs> { }

    public class SwitchEntryResultEventArgs {
        public bool ShowEntries { get; private set; }

        public SwitchEntryResultEventArgs(bool showEntries) {
            ShowEntries = showEntries;
        }
    }

    /// <summary>
    /// Asks the protection curve view for an image of its curves, set into the args by the subscriber.
    /// </summary>
    public class GetProtectionCurveImageEvent : CompositePresentationEvent<GetProtectionCurveImageEventArgs> { }

    public class GetProtectionCurveImageEventArgs {
        public Stream ImageStream { get; set; }
    }

    /// <summary>
    /// Asks the protection curve view to zoom by ZoomFactor percent, or, with ZoomReset, to set its zoom to ZoomFactor.
    /// </summary>
    public class ZoomProtectionCurveEvent : CompositePresentationEvent<ZoomProtectionCurveEventArgs> { }

    public class ZoomProtectionCurveEventArgs {
        public double ZoomFactor { get; set; }

        public bool ZoomReset { get; set; }
    }
}
