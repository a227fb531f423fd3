// Stand-in for the Revit 2024 API (host program, not available here): the application, the UI application and
// document, commands, external events, dialogs and picks.
//
// Hooks for a host or a test (not in Revit's API), all in this file:
//   new Application("2024")                     a Revit session; VersionNumber is what it is given
//   application.NewProjectDocument(UnitSystem.Metric)  (real API) a new project that becomes the active document
//   new UIControlledApplication(application)    what Revit hands to IExternalApplication.OnStartup; a new session:
//                                                it clears ComponentManager.Ribbon and the UpdaterRegistry; its
//                                                ViewActivated fires when a project is made or a view switched to
//   new UIApplication(application)              (real API) the running UI; ActiveUIDocument is over the active
//                                                document; ExternalEvent.Raise runs its handler at once with the
//                                                last UIApplication made (Denied when there is none)
//   new ExternalCommandData { Application = uiApplication }   what Revit passes to IExternalCommand.Execute
//   uiDocument.Selection.EnqueuePick(element[, point]), EnqueuePick(link, linkedElement[, point]), EnqueuePick(point)
//                                                scripted user picks, taken in order; picks a selection filter
//                                                refuses are skipped; an empty queue cancels like Esc (PendingPicks)
//   uiApplication.PostedCommands, uiDocument.PlacementRequests, TaskDialog.Shown     what the add-in posted or showed
//   uiControlledApplication.GetRibbonPanels(tab)[i].GetItems() (real API), ComponentManager.Ribbon.Tabs    the ribbon
//   RevitLinkInstance.Create(hostDocument, linkDocument, transform)                  a loaded link
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.UI.Selection;

namespace Autodesk.Revit.ApplicationServices
{
    public class Application
    {
        private int _projects;
        public Application(string versionNumber = "2024") => VersionNumber = versionNumber;
        public string VersionNumber { get; }
        public string VersionName => "Autodesk Revit " + VersionNumber;
        /// <summary>
        /// Here VersionBuild is built from VersionNumber. In Revit it is the build identifier of
        /// the installed program, not the version number with ".0" added.
        /// </summary>
        public string VersionBuild => VersionNumber + ".0";
        public string SharedParametersFilename { get; set; } = string.Empty;
        internal Document ActiveDocument { get; set; }
        internal List<UI.RevitCommandId> PostedCommands { get; } = new List<UI.RevitCommandId>();
        internal event EventHandler<UI.Events.ViewActivatedEventArgs> ViewActivated;

        internal void OnViewActivated(Document document, View previous)
        {
            var sender = UI.UIApplication.Current?.Application == this ? UI.UIApplication.Current : new UI.UIApplication(this);
            ViewActivated?.Invoke(sender, new UI.Events.ViewActivatedEventArgs(document, document.ActiveView, previous));
        }

        /// <summary>Null when no file is set or the file does not exist.</summary>
        public DefinitionFile OpenSharedParameterFile() =>
            string.IsNullOrEmpty(SharedParametersFilename) || !File.Exists(SharedParametersFilename) ? null : new DefinitionFile(SharedParametersFilename);

        /// <summary>
        /// unitSystem is ignored here, whereas Revit uses it to choose the new project's units.
        /// </summary>
        public Document NewProjectDocument(UnitSystem unitSystem)
        {
            ActiveDocument = Document.NewProject(this, "Project" + ++_projects);
            OnViewActivated(ActiveDocument, null);
            return ActiveDocument;
        }
    }

    public class ControlledApplication
    {
        private readonly Application _application;
        internal ControlledApplication(Application application) => _application = application;
        public string VersionNumber => _application.VersionNumber;
        public string VersionName => _application.VersionName;
        public string VersionBuild => _application.VersionBuild;
        public string SharedParametersFilename { get => _application.SharedParametersFilename; set => _application.SharedParametersFilename = value; }
    }
}

namespace Autodesk.Revit.DB
{
    public class ElementSet : System.Collections.IEnumerable
    {
        private readonly List<Element> _items = new List<Element>();
        public int Size => _items.Count;
        public bool IsEmpty => _items.Count == 0;
        public bool Insert(Element element)
        {
            if (_items.Contains(element)) return false;
            _items.Add(element);
            return true;
        }
        public bool Contains(Element element) => _items.Contains(element);
        public System.Collections.IEnumerator GetEnumerator() => _items.GetEnumerator();
    }

    /// <summary>What a pick returns: an element, or an element inside a link (ElementId is then the link instance).</summary>
    public class Reference
    {
        public Reference(Element element) => ElementId = element.Id;
        public ElementId ElementId { get; }
        public ElementId LinkedElementId { get; internal set; } = ElementId.InvalidElementId;
        public XYZ GlobalPoint { get; internal set; }
    }

    public partial class RevitLinkInstance
    {
        /// <summary>Hook: places linkDocument in hostDocument by the transform (needs an open transaction).</summary>
        public static RevitLinkInstance Create(Document hostDocument, Document linkDocument, Transform transform)
        {
            hostDocument.RequireModifiable();
            var link = new RevitLinkInstance(hostDocument) { LinkDocument = linkDocument };
            link.S["xf"] = new Transform(transform);
            link.S["name"] = linkDocument.Title;
            return hostDocument.Add(link);
        }
    }
}

namespace Autodesk.Revit.UI
{
    public enum Result { Failed = -1, Succeeded = 0, Cancelled = 1 }
    public enum ExternalEventRequest { Accepted = 0, Pending = 1, Denied = 2, TimedOut = 3 }
    public enum TaskDialogResult { None = 0, Ok = 1, Cancel = 2, Retry = 4, Yes = 6, No = 7, Close = 8 }
    public enum PostableCommand { CreateSimilar = 32796 }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public interface IExternalCommandAvailability
    {
        bool IsCommandAvailable(UIApplication applicationData, CategorySet selectedCategories);
    }

    public class ExternalCommandData
    {
        public UIApplication Application { get; set; }
        public IDictionary<string, string> JournalData { get; set; } = new Dictionary<string, string>();
        public View View { get; set; }
    }

    public class UIControlledApplication
    {
        private const string AddInsTab = "Add-Ins";
        private readonly Application _application;
        private readonly Dictionary<string, List<RibbonPanel>> _tabs = new Dictionary<string, List<RibbonPanel>> { [AddInsTab] = new List<RibbonPanel>() };

        /// <summary>Hook: a new session (clears ComponentManager.Ribbon and the UpdaterRegistry).</summary>
        public UIControlledApplication(Application application)
        {
            _application = application;
            ControlledApplication = new ControlledApplication(application);
            Windows.ComponentManager.Ribbon = new Windows.RibbonControl();
            UpdaterRegistry.Reset();
        }

        public ControlledApplication ControlledApplication { get; }
        /// <summary>Raised with the UIApplication as sender when a project is made or a view is switched to.</summary>
        public event EventHandler<ViewActivatedEventArgs> ViewActivated
        {
            add => _application.ViewActivated += value;
            remove => _application.ViewActivated -= value;
        }
        /// <summary>
        /// This is one fixed id for every session. In Revit, ActiveAddInId is the id of the add-in
        /// that is running, as set in its manifest.
        /// </summary>
        public AddInId ActiveAddInId { get; } = new AddInId(new Guid("5c3bb2f1-6c4b-4a56-9d3a-2f0c1e6f8a10"));

        public void CreateRibbonTab(string tabName)
        {
            if (_tabs.ContainsKey(tabName)) throw new ArgumentException($"The tab '{tabName}' already exists.");
            _tabs[tabName] = new List<RibbonPanel>();
            Windows.ComponentManager.Ribbon.Tabs.Add(new Windows.RibbonTab { Id = tabName, Name = tabName, Title = tabName });
        }

        public RibbonPanel CreateRibbonPanel(string panelName) => CreateRibbonPanel(AddInsTab, panelName);
        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            if (!_tabs.TryGetValue(tabName, out var panels)) throw new ArgumentException($"The tab '{tabName}' does not exist.");
            if (panels.Any(x => x.Name == panelName)) throw new ArgumentException($"The panel '{panelName}' already exists.");
            var tab = Windows.ComponentManager.Ribbon.FindTab(tabName);
            if (tab == null) Windows.ComponentManager.Ribbon.Tabs.Add(tab = new Windows.RibbonTab { Id = tabName, Name = tabName, Title = tabName });
            var source = new Windows.RibbonPanelSource { Id = $"CustomCtrl_%{tabName}%{panelName}", Name = panelName, Title = panelName };
            tab.Panels.Add(new Windows.RibbonPanel { Source = source });
            var panel = new RibbonPanel(panelName, source);
            panels.Add(panel);
            return panel;
        }

        public List<RibbonPanel> GetRibbonPanels() => GetRibbonPanels(AddInsTab);
        public List<RibbonPanel> GetRibbonPanels(string tabName) =>
            _tabs.TryGetValue(tabName, out var panels) ? panels.ToList() : throw new ArgumentException($"The tab '{tabName}' does not exist.");
    }

    public class UIApplication
    {
        internal static UIApplication Current { get; private set; }
        public UIApplication(Application application)
        {
            Application = application;
            Current = this;
        }
        public Application Application { get; }
        public UIDocument ActiveUIDocument => Application.ActiveDocument is { IsValidObject: true } document ? new UIDocument(document) : null;
        /// <summary>
        /// Always true here, for any command. Revit answers false when the given command cannot be
        /// posted.
        /// </summary>
        public bool CanPostCommand(RevitCommandId commandId) => true;
        public void PostCommand(RevitCommandId commandId) => Application.PostedCommands.Add(commandId);
        /// <summary>Hook: the commands posted in this session, in order (none of them runs here).</summary>
        public IList<RevitCommandId> PostedCommands => Application.PostedCommands;
    }

    public class UIDocument
    {
        public UIDocument(Document document) => Document = document;
        public Document Document { get; }
        public Selection.Selection Selection => Document.Selection ??= new global::Autodesk.Revit.UI.Selection.Selection(Document);
        /// <summary>Switching views is no model change, so it needs no transaction.</summary>
        public View ActiveView
        {
            get => Document.ActiveView;
            set
            {
                var previous = ActiveView;
                Document.S["activeView"] = value.Id;
                if (previous != value) Document.Application.OnViewActivated(Document, previous);
            }
        }
        /// <summary>
        /// Here this is the same as ActiveView. In Revit, when a view that is not graphical (such
        /// as the project browser) is active, ActiveGraphicalView gives the last graphical view
        /// instead.
        /// </summary>
        public View ActiveGraphicalView => ActiveView;
        /// <summary>
        /// This does nothing here, whereas Revit redraws the active view.
        /// </summary>
        public void RefreshActiveView() { }
        public void PostRequestForElementTypePlacement(ElementType elementType) => PlacementRequests.Add(elementType);
        /// <summary>Hook: the types whose placement was requested, in order.</summary>
        public IList<ElementType> PlacementRequests => Selection.PlacementRequests;
    }

    public class RevitCommandId
    {
        private RevitCommandId(int id, string name) { Id = id; Name = name; }
        public int Id { get; }
        public string Name { get; }
        public static RevitCommandId LookupPostableCommandId(PostableCommand postableCommand) =>
            new RevitCommandId((int)postableCommand, "ID_" + postableCommand.ToString().ToUpperInvariant());
        public static RevitCommandId LookupCommandId(string name) =>
            Enum.GetValues(typeof(PostableCommand)).Cast<PostableCommand>().Select(LookupPostableCommandId).FirstOrDefault(x => x.Name == name);
        public override bool Equals(object obj) => obj is RevitCommandId other && other.Id == Id;
        public override int GetHashCode() => Id;
    }

    public interface IExternalEventHandler
    {
        void Execute(UIApplication app);
        string GetName();
    }

    /// <summary>No idle loop here: Raise runs the handler at once (one handler at a time, like Revit's API thread);
    /// an exception from the handler is reported as Revit does, in a dialog (TaskDialog.Shown).</summary>
    public class ExternalEvent : IDisposable
    {
        private static readonly object Sync = new object();
        private IExternalEventHandler _handler;
        private ExternalEvent(IExternalEventHandler handler) => _handler = handler;
        public static ExternalEvent Create(IExternalEventHandler handler) => new ExternalEvent(handler);
        public bool IsPending => false;
        public ExternalEventRequest Raise()
        {
            var application = UIApplication.Current;
            if (_handler == null || application == null) return ExternalEventRequest.Denied;
            lock (Sync)
            {
                try
                {
                    _handler.Execute(application);
                }
                catch (Exception e)
                {
                    TaskDialog.Show(_handler.GetName(), e.ToString());
                }
            }
            return ExternalEventRequest.Accepted;
        }
        public void Dispose() => _handler = null;
    }

    public class TaskDialog
    {
        /// <summary>Hook: the dialogs shown, in order (nothing is displayed here).</summary>
        public static IList<(string Title, string Message)> Shown { get; } = new List<(string, string)>();
        public static TaskDialogResult Show(string title, string mainInstruction)
        {
            Shown.Add((title, mainInstruction));
            return TaskDialogResult.Close;
        }
    }
}

namespace Autodesk.Revit.UI.Events
{
    public class ViewActivatedEventArgs : EventArgs
    {
        internal ViewActivatedEventArgs(Document document, View current, View previous)
        {
            Document = document; CurrentActiveView = current; PreviousActiveView = previous;
        }
        public Document Document { get; }
        public View CurrentActiveView { get; }
        public View PreviousActiveView { get; }
    }
}

namespace Autodesk.Revit.UI.Selection
{
    public enum ObjectType { Nothing = 0, Element = 1, PointOnElement = 2, Edge = 3, Face = 4, LinkedElement = 5 }

    public interface ISelectionFilter
    {
        bool AllowElement(Element elem);
        bool AllowReference(Reference reference, XYZ position);
    }

    public class Selection
    {
        private sealed record Pick(Element Element, RevitLinkInstance Link, XYZ Point);
        private readonly Document _document;
        private readonly Queue<object> _picks = new Queue<object>();
        private List<ElementId> _ids = new List<ElementId>();
        internal Selection(Document document) => _document = document;
        internal List<ElementType> PlacementRequests { get; } = new List<ElementType>();

        public ICollection<ElementId> GetElementIds() => _ids.Where(x => _document.GetElement(x) != null).ToList();
        public void SetElementIds(ICollection<ElementId> elementIds) => _ids = elementIds.ToList();

        public void EnqueuePick(Element element, XYZ globalPoint = null) => _picks.Enqueue(new Pick(element, null, globalPoint));
        public void EnqueuePick(RevitLinkInstance link, Element linkedElement, XYZ globalPoint = null) => _picks.Enqueue(new Pick(linkedElement, link, globalPoint));
        public void EnqueuePick(XYZ point) => _picks.Enqueue(point);
        /// <summary>Hook: scripted picks not yet taken.</summary>
        public int PendingPicks => _picks.Count;

        public Reference PickObject(ObjectType objectType) => PickObject(objectType, null, string.Empty);
        public Reference PickObject(ObjectType objectType, string statusPrompt) => PickObject(objectType, null, statusPrompt);
        public Reference PickObject(ObjectType objectType, ISelectionFilter selectionFilter) => PickObject(objectType, selectionFilter, string.Empty);
        /// <summary>
        /// Edge, Face and PointOnElement picks give a reference to the whole element here, whereas
        /// Revit returns a reference to the picked face, edge or point. statusPrompt is never
        /// shown, unlike Revit, which displays it in the status bar.
        /// </summary>
        public Reference PickObject(ObjectType objectType, ISelectionFilter selectionFilter, string statusPrompt)
        {
            while (true)
            {
                if (Next() is not Pick pick) throw new System.InvalidOperationException("A point was scripted where an object pick was expected.");
                var linked = objectType == ObjectType.LinkedElement;
                if (linked && pick.Link == null) continue;
                var host = linked ? pick.Link : pick.Link ?? pick.Element;
                var transform = pick.Link?.GetTotalTransform() ?? Transform.Identity;
                var reference = new Reference(host)
                {
                    LinkedElementId = linked ? pick.Element.Id : ElementId.InvalidElementId,
                    GlobalPoint = pick.Point ?? transform.OfPoint(PointOn(pick.Element)),
                };
                if (selectionFilter != null && (!selectionFilter.AllowElement(host) ||
                                                objectType != ObjectType.Element && !selectionFilter.AllowReference(reference, reference.GlobalPoint)))
                    continue;
                return reference;
            }
        }

        public XYZ PickPoint() => PickPoint(string.Empty);
        public XYZ PickPoint(string statusPrompt) =>
            Next() as XYZ ?? throw new System.InvalidOperationException("An object was scripted where a point pick was expected.");

        private object Next() => _picks.Count > 0 ? _picks.Dequeue() : throw new Exceptions.OperationCanceledException("The user aborted the pick operation.");

        private static XYZ PointOn(Element element) => element.Location switch
        {
            LocationPoint point => point.Point,
            LocationCurve curve => curve.Curve.Evaluate(0.5, true),
            _ => XYZ.Zero,
        };
    }
}
