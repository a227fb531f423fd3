/*
 * Creates the ribbon through UIControlledApplication and, for each project-only tab, panel or
 * button, records a closure that sets its visibility. The current tab name and panel are kept in
 * fields that the next call reads, so a tab has to be created before its panels and a panel before
 * its buttons. The stored closures all run whenever RevitContext raises DocumentChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using ZALLATRA.Logic.Utils;
using ZALLATRA.Revit.Documents;
using ZALLATRA.Revit.Ribbon.Definitions;

namespace ZALLATRA.Revit.Ribbon
{
    /// <summary>
    /// Builds the add-in's ribbon: panels go to the last tab created, buttons to the last panel
    /// created. Items made for <see cref="RibbonVisible.Project"/> hide while a family document
    /// is active.
    /// </summary>
    public class RibbonFactory
    {
        private readonly UIControlledApplication _application;
        /// <summary>
        /// Only items marked RibbonVisible.Project are stored here, so document changes never touch
        /// items with any other visibility.
        /// </summary>
        private readonly List<Action<bool>> _projectItems = new();

        private string _tabName;
        private RibbonPanel _ribbonPanel;

        public RibbonFactory(UIControlledApplication application, RevitContext revitContext)
        {
            _application = application;
            revitContext.DocumentChanged += OnDocumentChanged;
        }

        public void CreateRibbonTab(string tabName, RibbonVisible visible)
        {
            _application.CreateRibbonTab(tabName);
            _tabName = tabName;

            // CreateRibbonTab returns nothing to keep, so the setter finds the tab by name in
            // Autodesk.Windows each time it runs; First throws if no tab has that name.
            AddVisible(visible, isVisible => Autodesk.Windows.ComponentManager.Ribbon.Tabs
                .First(x => x.Name == tabName).IsVisible = isVisible);
        }

        public void CreateRibbonPanel(string panelName, RibbonVisible visible)
        {
            var ribbonPanel = _application.CreateRibbonPanel(_tabName, panelName);
            _ribbonPanel = ribbonPanel;

            AddVisible(visible, isVisible => ribbonPanel.Visible = isVisible);
        }

        /// <summary>
        /// The button runs the definition's class from this assembly.
        /// </summary>
        public void AddPushButton(ExternalCommandDefinition definition, RibbonVisible visible)
        {
            var type = definition.GetType();
            // When the button is pressed, Revit creates the command from the assembly file by its
            // full type name, so this definition instance supplies only the text and images.
            var pushButton = (PushButton)_ribbonPanel.AddItem(new PushButtonData(type.Name, definition.Text, type.Assembly.Location, type.FullName));

            AddVisible(visible, isVisible => pushButton.Visible = isVisible);
            SetImages(pushButton, definition);
        }

        private static void SetImages(PushButton pushButton, ExternalCommandDefinition definition)
        {
            pushButton.LargeImage = BitmapUtils.ToBitmapImage(definition.LargeImage);
            pushButton.Image = BitmapUtils.ToBitmapImage(definition.Image);
        }

        private void AddVisible(RibbonVisible visible, Action<bool> setVisible)
        {
            if (visible == RibbonVisible.Project)
            {
                _projectItems.Add(setVisible);
            }
        }

        private void OnDocumentChanged(Document oldDocument, Document newDocument)
        {
            // Example: activating a family document hides every project item, and closing the last
            // document (newDocument null) shows them again.
            var isVisible = newDocument is null || !newDocument.IsFamilyDocument;

            _projectItems.ForEach(setVisible => setVisible(isVisible));
        }
    }
}
