using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace ZALLATRA.Revit.Utils.Updaters
{
    /// <summary>
    /// The T elements that updaters are changing right now, shared by them, so that the changes an
    /// update makes do not start another update of the same elements.
    /// </summary>
    public class UpdateStatus<T> where T : Element
    {
        private readonly HashSet<ElementId> _updatingIds = new();

        /// <summary>
        /// Runs update with those of ids that are T elements and not being updated already (not at
        /// all when none is left), and marks them as being updated while it runs.
        /// </summary>
        public void Update(Document document, IEnumerable<ElementId> ids, Action<ICollection<ElementId>> update)
        {
            var newIds = ids.Where(x => !_updatingIds.Contains(x) && document.GetElement(x) is T).ToList();

            if (newIds.Count == 0) return;

            newIds.ForEach(x => _updatingIds.Add(x));

            try
            {
                update(newIds);
            }
            finally
            {
                newIds.ForEach(x => _updatingIds.Remove(x));
            }
        }
    }
}
