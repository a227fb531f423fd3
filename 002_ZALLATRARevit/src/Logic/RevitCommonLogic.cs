/*
 * Switches Revit's active view to a view chosen by element id, doing the work inside
 * RevitTask.RunAsync and reporting success as a bool.
 */
using Autodesk.Revit.DB;
using ZALLATRA.Revit.Async;
using ZALLATRA.Revit.Documents;
using System.Threading.Tasks;

namespace ZALLATRA.Revit.Logic
{
    public class RevitCommonLogic
    {
        private readonly RevitContext _revitContext;

        public RevitCommonLogic(RevitContext revitContext)
        {
            _revitContext = revitContext;
        }

        public async Task<bool> OpenView(long viewId)
        {
            return await RevitTask.RunAsync(() =>
            {
                // A negative id or an element that is not a View returns false without touching
                // the active view.
                if (viewId < 0 || !(_revitContext.Document.GetElement(viewId) is View view))
                    return false;

                _revitContext.UIDocument.ActiveView = view;
                return true;
            });
        }
    }
}
