using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using ZALLATRA.Revit.Logic.RevitVersions;
using ZALLATRA.Revit.Resources;

namespace ZALLATRA.Revit.Documents
{
    public static class DocumentExtension
    {
        /// <summary>
        /// Runs action in a new transaction, or in the open one when the document is already
        /// modifiable (the transaction passed is then null). An exception leaves the using, which
        /// rolls the new transaction back, and goes on to the caller.
        /// </summary>
        /// <param name="applyWarnings">Warnings are accepted (deleted) on commit instead of being shown.</param>
        /// <returns>Committed; RolledBack when Revit undid the changes on commit; Started when run in the open transaction.</returns>
        public static TransactionStatus Transaction(this Document document, Action<Transaction> action, string name = null, bool applyWarnings = false)
        {
            Run(document, transaction =>
            {
                action(transaction);
                return true;
            }, name, applyWarnings, out var status);

            return status;
        }

        /// <inheritdoc cref="Transaction(Document, Action{Autodesk.Revit.DB.Transaction}, string, bool)"/>
        /// <returns>What func returns.</returns>
        public static T Transaction<T>(this Document document, Func<Transaction, T> func, string name = null, bool applyWarnings = false) =>
            Run(document, func, name, applyWarnings, out _);

        private static T Run<T>(Document document, Func<Transaction, T> func, string name, bool applyWarnings, out TransactionStatus status)
        {
            if (document.IsModifiable)
            {
                status = TransactionStatus.Started;
                return func(null);
            }

            using var transaction = new Transaction(document, name ?? TransactionNames.Change);

            transaction.Start();

            if (applyWarnings)
            {
                transaction.SetFailureHandlingOptions(transaction
                    .GetFailureHandlingOptions()
                    .SetFailuresPreprocessor(new WarningsPreprocessor()));
            }

            var result = func(transaction);
            status = transaction.Commit();

            return result;
        }

        /// <summary>
        /// Runs action in a transaction group assimilated into one undo step, or directly when the
        /// document is already modifiable. An exception rolls the group back on leaving the using.
        /// </summary>
        public static void TransactionGroup(this Document document, Action<TransactionGroup> action, string name = null) =>
            document.TransactionGroup(group =>
            {
                action(group);
                return true;
            }, name);

        /// <inheritdoc cref="TransactionGroup(Document, Action{Autodesk.Revit.DB.TransactionGroup}, string)"/>
        public static T TransactionGroup<T>(this Document document, Func<TransactionGroup, T> func, string name = null)
        {
            if (document.IsModifiable)
            {
                return func(null);
            }

            using var group = new TransactionGroup(document, name ?? TransactionNames.Change);

            group.Start();

            var result = func(group);
            group.Assimilate();

            return result;
        }

        public static IEnumerable<T> GetElementsOfClass<T>(this Document document) where T : Element =>
            new FilteredElementCollector(document).OfClass(typeof(T)).Cast<T>().ToList();

        public static IEnumerable<T> GetElementsOfClassIsElementType<T>(this Document document) where T : Element =>
            new FilteredElementCollector(document).OfClass(typeof(T)).WhereElementIsElementType().Cast<T>().ToList();

        public static IEnumerable<T> GetElementsOfClassIsNotElementType<T>(this Document document) where T : Element =>
            new FilteredElementCollector(document).OfClass(typeof(T)).WhereElementIsNotElementType().Cast<T>().ToList();

        /// <returns>Null when the element is missing or is not a T.</returns>
        public static T GetElementAs<T>(this Document document, ElementId id) where T : Element =>
            document.GetElement(id) as T;

        /// <inheritdoc cref="GetElementAs{T}(Document, ElementId)"/>
        public static T GetElementAs<T>(this Document document, long id) where T : Element =>
            document.GetElementAs<T>(RevitVersionResolver.NewElementId(id));

        public static Element GetElement(this Document document, long id) =>
            document.GetElement(RevitVersionResolver.NewElementId(id));

        public static ICollection<ElementId> DeleteById(this Document document, long id) =>
            document.Delete(RevitVersionResolver.NewElementId(id));

        /// <returns>Null when no family of that name is loaded.</returns>
        public static Family GetFamilyByName(this Document document, string name) =>
            document.GetElementsOfClass<Family>().FirstOrDefault(x => x.Name == name);

        public static IEnumerable<FamilySymbol> GetFamilySymbols(this Family family) =>
            family.GetFamilySymbolIds().Select(id => family.Document.GetElementAs<FamilySymbol>(id));

        /// <summary>
        /// Opens the family for editing and closes it again, saving it when edit returns true.
        /// </summary>
        public static bool EditFamily(this Family family, Func<Document, bool> edit)
        {
            var familyDocument = family.Document.EditFamily(family);
            var save = false;

            try
            {
                save = edit(familyDocument);
            }
            finally
            {
                familyDocument.Close(save);
            }

            return save;
        }

        public static long GetValue(this ElementId elementId) => RevitVersionResolver.GetValue(elementId);

        /// <summary>
        /// Deletes the warnings of a transaction, so committing it shows no warning dialog.
        /// </summary>
        private class WarningsPreprocessor : IFailuresPreprocessor
        {
            public FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor)
            {
                failuresAccessor.DeleteAllWarnings();
                return FailureProcessingResult.Continue;
            }
        }
    }
}
