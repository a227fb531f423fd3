/*
 * Delegate for handlers that receive the previous and the new Revit document.
 */
using Autodesk.Revit.DB;

namespace ZALLATRA.Revit
{
    public delegate void DocumentChanged(Document oldDocument, Document newDocument);
}
