// Stand-in for the Revit 2024 API (host program, not available here): the ribbon as Revit's UI API and AdWindows
// (Autodesk.Windows) show it. Tabs, panels and buttons are recorded; nothing is drawn. Picture and brush members
// keep their values in object fields, so the types load where WPF is missing.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;
using Autodesk.Revit.DB;

namespace Autodesk.Revit.UI
{
    public class RibbonPanel
    {
        private readonly Windows.RibbonPanelSource _source;
        private readonly List<RibbonItem> _items = new List<RibbonItem>();
        internal RibbonPanel(string name, Windows.RibbonPanelSource source) { Name = name; Title = name; _source = source; }
        public string Name { get; }
        public string Title { get; set; }
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public IList<RibbonItem> GetItems() => _items.ToList();
        public RibbonItem AddItem(RibbonItemData itemData)
        {
            if (_items.Any(x => x.Name == itemData.Name)) throw new ArgumentException($"The item '{itemData.Name}' already exists.");
            // Only push buttons work here. Other item data, such as pulldown or split button data,
            // fails this cast with an InvalidCastException, while Revit adds those kinds of items
            // as well.
            var data = (PushButtonData)itemData;
            var button = new PushButton(data);
            _items.Add(button);
            _source.Items.Add(new Windows.RibbonButton { Id = _source.Id + "%" + data.Name, Name = data.Name, Text = data.Text });
            return button;
        }
        /// <summary>
        /// This records nothing, while Revit adds a separator between the panel's items.
        /// </summary>
        public void AddSeparator() { }
    }

    public abstract class RibbonItemData
    {
        internal RibbonItemData(string name) => Name = name;
        public string Name { get; set; }
        public string ToolTip { get; set; }
        public string LongDescription { get; set; }
    }

    public class ButtonData : RibbonItemData
    {
        private object _image, _largeImage;
        internal ButtonData(string name, string text) : base(name) => Text = text;
        public string Text { get; set; }
        public ImageSource Image { get => (ImageSource)_image; set => _image = value; }
        public ImageSource LargeImage { get => (ImageSource)_largeImage; set => _largeImage = value; }
        internal object RawImage => _image;
        internal object RawLargeImage => _largeImage;
    }

    public class PushButtonData : ButtonData
    {
        public PushButtonData(string name, string text, string assemblyName, string className) : base(name, text)
        {
            AssemblyName = assemblyName; ClassName = className;
        }
        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
        public string AvailabilityClassName { get; set; }
    }

    public class RibbonItem
    {
        internal RibbonItem(string name) => Name = name;
        public string Name { get; }
        public string ItemText { get; set; }
        public string ToolTip { get; set; }
        public string LongDescription { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
    }

    public class RibbonButton : RibbonItem
    {
        private object _image, _largeImage;
        internal RibbonButton(ButtonData data) : base(data.Name)
        {
            ItemText = data.Text; ToolTip = data.ToolTip; LongDescription = data.LongDescription;
            _image = data.RawImage; _largeImage = data.RawLargeImage;
        }
        public ImageSource Image { get => (ImageSource)_image; set => _image = value; }
        public ImageSource LargeImage { get => (ImageSource)_largeImage; set => _largeImage = value; }
    }

    public class PushButton : RibbonButton
    {
        internal PushButton(PushButtonData data) : base(data)
        {
            AssemblyName = data.AssemblyName; ClassName = data.ClassName; AvailabilityClassName = data.AvailabilityClassName;
        }
        public string AssemblyName { get; set; }
        public string ClassName { get; set; }
        public string AvailabilityClassName { get; set; }
    }
}

namespace Autodesk.Windows
{
    public static class ComponentManager
    {
        public static RibbonControl Ribbon { get; internal set; } = new RibbonControl();
    }

    public class RibbonControl
    {
        public ObservableCollection<RibbonTab> Tabs { get; } = new ObservableCollection<RibbonTab>();
        public RibbonTab FindTab(string id) => Tabs.FirstOrDefault(x => x.Id == id);
    }

    public class RibbonTab
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public bool IsVisible { get; set; } = true;
        public ObservableCollection<RibbonPanel> Panels { get; } = new ObservableCollection<RibbonPanel>();
    }

    public class RibbonPanel
    {
        private object _background;
        public RibbonPanelSource Source { get; set; }
        public bool IsVisible { get; set; } = true;
        public Brush CustomPanelBackground { get => (Brush)_background; set => _background = value; }
    }

    public class RibbonPanelSource
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Title { get; set; }
        public ObservableCollection<RibbonItem> Items { get; } = new ObservableCollection<RibbonItem>();
    }

    public class RibbonItem
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string Text { get; set; }
        public double Height { get; set; }
        public double Width { get; set; }
        public bool IsVisible { get; set; } = true;
        public bool IsEnabled { get; set; } = true;
    }

    public class RibbonLabel : RibbonItem { }

    public class RibbonButton : RibbonItem { }
}
