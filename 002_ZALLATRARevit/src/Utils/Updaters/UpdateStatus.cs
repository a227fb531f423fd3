using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace ZALLATRA.Revit.Utils.Updaters
{
    /// <summary>
    /// The T elements that updaters have just changed, shared by them. Revit calls the updaters again,
    /// in the same transaction, for the changes they made: those calls skip these elements once, so
    /// the updaters do not react to their own changes.
    /// </summary>
    public class UpdateStatus<T> where T : Element
    {
        private readonly HashSet<ElementId> _updatedIds = new();

        /// <summary>
        /// Runs update with those of ids that are T elements and not just updated (not at all when
        /// none is left), and marks them as just updated.
        /// </summary>
        public void Update(Document document, IEnumerable<ElementId> ids, Action<ICollection<ElementId>> update)
        {
            var newIds = ids.Where(x => !_updatedIds.Remove(x) && document.GetElement(x) is T).ToList();

            if (newIds.Count == 0) return;

            update(newIds);

            newIds.ForEach(x => _updatedIds.Add(x));
        }
    }
}
