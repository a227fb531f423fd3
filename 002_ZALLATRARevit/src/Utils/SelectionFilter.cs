using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace ZALLATRA.Revit.Utils
{
    /// <summary>
    /// Lets the user pick only elements of type T.
    /// </summary>
    public class SelectionFilter<T> : ISelectionFilter where T : Element
    {
        public bool AllowElement(Element elem) => elem is T;

        public bool AllowReference(Reference reference, XYZ position) => true;
    }

    /// <summary>
    /// Lets the user pick only elements of type T1, T2 or T3.
    /// </summary>
    public class SelectionFilter<T1, T2, T3> : ISelectionFilter where T1 : Element where T2 : Element where T3 : Element
    {
        public bool AllowElement(Element elem) => elem is T1 or T2 or T3;

        public bool AllowReference(Reference reference, XYZ position) => true;
    }
}
