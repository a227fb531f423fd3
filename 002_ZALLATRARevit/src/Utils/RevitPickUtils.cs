using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace ZALLATRA.Revit.Utils
{
    public static class RevitPickUtils
    {
        /// <summary>
        /// Runs action again and again until the user presses Esc in one of its picks.
        /// </summary>
        public static void While(Action action)
        {
            try
            {
                while (true)
                {
                    action();
                }
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Picks an element of type T in this model; an element here has no transform (null).
        /// </summary>
        /// <returns>Whether an element was picked.</returns>
        public static bool Pick<T>(UIDocument uiDocument, string prompt, out T element, out Transform transform)
            where T : Element
        {
            var reference = uiDocument.Selection.PickObject(ObjectType.Element, new SelectionFilter<T>(), prompt);
            element = uiDocument.Document.GetElement(reference) as T;
            transform = null;
            return element != null;
        }

        /// <summary>
        /// Picks an element of type T inside the given linked model, with the link's transform.
        /// </summary>
        /// <returns>False when the pick is not a T of that link.</returns>
        public static bool PickInRevitLink<T>(UIDocument uiDocument, string prompt, RevitLinkInstance revitLinkInstance,
            out T element, out Transform transform) where T : Element
        {
            var reference = uiDocument.Selection.PickObject(ObjectType.LinkedElement, prompt);
            element = reference.ElementId == revitLinkInstance.Id
                ? revitLinkInstance.GetLinkDocument()?.GetElement(reference.LinkedElementId) as T
                : null;
            transform = element != null ? revitLinkInstance.GetTotalTransform() : null;
            return element != null;
        }
    }
}
