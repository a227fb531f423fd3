/*
 * Context holds one session's state: paths, settings, a ContextLogic bound to the Revit logic,
 * products, families, cable tray types with the current selection, and levels. The base
 * constructor builds the settings, then the logic, and applies both cultures. Clone shares the
 * paths, settings, products and families, clones the logic and each cable tray type, and copies
 * the arrays. The nested subclasses differ in loading: CableTrays loads synchronously, Quantities
 * loads in the background, and Setting loads nothing. IsLoaded and OnLoaded mark the end of a
 * load.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Globalization;

using ZALLATRA.Logic.Application;
using ZALLATRA.Logic.Model.RevitProxy;

namespace ZALLATRA.Logic.Model
{
    public class Context
    {
        public event EventHandler OnLoaded;

        public List<CableTrayTypeProxy> CableTrayTypes { get; set; } = new List<CableTrayTypeProxy>();

        protected Context(AppPaths appPaths, IRevitLogic revitLogic)
        {
            AppPaths = appPaths;
            Settings = new AppSettings(appPaths);
            Logic = new ContextLogic(this, revitLogic, Settings);
            // Both cultures are built from names stored in settings, so an unknown name makes
            // CultureInfo throw and the constructor fails.
            Logic.UpdateProjectCulture(new CultureInfo(Settings.ProjectCulture));
            Logic.UpdateUICulture(new CultureInfo(Settings.UICulture));
        }
        private Context(Context prototype)
        {
            AppPaths = prototype.AppPaths;
            Settings = prototype.Settings;
            Logic = prototype.Logic.Clone();
            Products = prototype.Products;
            ProductQuantities = prototype.ProductQuantities?.ToArray();
            Families = prototype.Families;
            CableTrayTypes = prototype.CableTrayTypes.Select(x => x.Clone()).ToList();
            // The selection is found again by Name in the cloned list, so it points at a copy and
            // not at the prototype's object. It is null if no copy matches, and the first match
            // wins on duplicate names.
            SelectedCableTrayType = prototype.SelectedCableTrayType != null ? CableTrayTypes.FirstOrDefault(x => x.Name == prototype.SelectedCableTrayType.Name) : null;
            SelectedCableTraySize = prototype.SelectedCableTraySize;
            Levels = prototype.Levels?.ToArray();
            // These two lines run after every field is copied, so the cloned logic and its Revit
            // part refer to this copy.
            Logic.Context = this;
            Logic.Revit.Context = this;
        }

        public AppPaths AppPaths { get; }
        public ContextLogic Logic { get; }
        public Products Products { get; private set; }
        public ProductQuantity[] ProductQuantities { get; private set; }
        public AppSettings Settings { get; }
        public List<FamilyProxy> Families { get; set; }
        public CableTraySize SelectedCableTraySize { get; set; }
        public CableTrayTypeProxy SelectedCableTrayType { get; set; }
        public LevelProxy[] Levels { get; set; }
        public bool IsLoaded { get; protected set; }

        public Context Clone() => new Context(this);
        /// <summary>
        /// Unlike Clone, the list is new but its items and the selected type are the prototype's
        /// own objects.
        /// </summary>
        public void PullProperties(Context prototype)
        {
            CableTrayTypes = prototype.CableTrayTypes.ToList();
            SelectedCableTrayType = prototype.SelectedCableTrayType;
            SelectedCableTraySize = prototype.SelectedCableTraySize;
        }

        public sealed class CableTrays : Context
        {
            public CableTrays(AppPaths appPaths, Products products, IRevitLogic revitLogic)
                : base(appPaths, revitLogic)
            {
                Products = products;
                // Load runs before the constructor returns, so no outside handler is attached when
                // OnLoaded fires here. Callers must check IsLoaded instead.
                Load();
            }

            public void Load()
            {
                // Families are read after the tray types, and their status is updated on that same
                // list.
                Logic.Revit.LoadCableTrayTypesFromProject();
                Families = Logic.GetAllFamilies();
                Logic.Revit.UpdateFamiliesStatus(Families);

                IsLoaded = true;
                OnLoaded?.Invoke(this, EventArgs.Empty);
            }
        }
        public sealed class Quantities : Context
        {
            public Quantities(AppPaths appPaths, IRevitLogic revitLogic, RuntimeSettings runtimeSettings = null)
                : base(appPaths, revitLogic)
            {
                RuntimeSettings = runtimeSettings ?? new RuntimeSettings();
                // The constructor returns before Levels and ProductQuantities are set, and
                // OnLoaded is raised on a thread-pool thread. A failed load is reported through Logger.
                Task.Run(Load).ContinueWith(x => Logger.Error(x.Exception.GetBaseException()), TaskContinuationOptions.OnlyOnFaulted);
            }

            /// <summary>
            /// The services' runtime settings, which the Revit logic reads too: the level chosen in
            /// SelectLevelWindow goes to LastLevelId.
            /// </summary>
            public RuntimeSettings RuntimeSettings { get; }

            public async Task Load()
            {
                // Levels are awaited before quantities, so the two reads never overlap.
                Levels = await Logic.Revit.GetLevels();
                ProductQuantities = await Logic.Revit.GetProductQuantities();

                // If either await throws, IsLoaded stays false and OnLoaded is not raised.
                IsLoaded = true;
                OnLoaded?.Invoke(this, EventArgs.Empty);
            }
        }
        public sealed class Setting : Context
        {
            /// <summary>
            /// Nothing is loaded, so IsLoaded stays false.
            /// </summary>
            public Setting(AppPaths appPaths, IRevitLogic revitLogic) : base(appPaths, revitLogic) { }
        }
    }
}
