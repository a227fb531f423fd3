using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace ZALLATRA.Revit.Documents
{
    /// <summary>
    /// Revit's active application and document, refreshed each time Revit hands the add-in a
    /// UIApplication (a command or an external event).
    /// </summary>
    public class RevitContext
    {
        public RevitContext(UIControlledApplication application)
        {
            Version = int.Parse(application.ControlledApplication.VersionNumber);
        }

        /// <summary>
        /// Raised when the active document is another one than before.
        /// </summary>
        public event DocumentChanged DocumentChanged;

        public UIApplication UIApplication { get; private set; }
        public UIDocument UIDocument => UIApplication?.ActiveUIDocument;
        public Document Document => UIDocument?.Document;
        public Selection Selection => UIDocument?.Selection;

        /// <summary>
        /// Revit's version number, e.g. 2024.
        /// </summary>
        public int Version { get; }

        public void Update(UIApplication application)
        {
            var oldDocument = Document;

            UIApplication = application;

            if (!Equals(oldDocument, Document))
            {
                DocumentChanged?.Invoke(oldDocument, Document);
            }
        }
    }
}
