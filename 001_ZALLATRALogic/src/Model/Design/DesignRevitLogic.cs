/*
 * Stands in for IRevitLogic with fixed results and no side effects. Commands and updates do
 * nothing, loads report success and the schedule list is empty. Levels and product quantities come
 * from samples held in memory. Clone returns a new instance, and Context can be set but not read
 * from outside.
 */
using System.Threading.Tasks;
using ZALLATRA.Logic.Model.RevitProxy;

namespace ZALLATRA.Logic.Model.Design
{
    public class DesignRevitLogic : IRevitLogic
    {
        public IRevitLogic Clone()
        {
            return new DesignRevitLogic();
        }

        public Context Context { private get; set; }
        public void CancelCurrentCommand()
        {
        }

        public void CreateCableTray()
        {
        }

        public void CreateCableTrayType(CableTrayTypeProxy cableTrayTypeProxy)
        {
        }

        public void CreateMount()
        {
        }

        public void DeleteMounts()
        {
        }

        public void CreateSchedule()
        {
        }

        public void OpenSchedule(long scheduleId)
        {
        }

        public Task<ScheduleProxy[]> GetSchedules()
        {
            // An empty array rather than null, so callers can enumerate the result directly.
            return Task.FromResult(System.Array.Empty<ScheduleProxy>());
        }

        public void RefreshUpdatersState()
        {
        }

        public string GetDocumentPath()
        {
            // ExportToExcelLogic passes this value to GetSaveFilePath as the document path.
            return "Quantities";
        }

        public void LoadCableTrayTypesFromProject()
        {
        }

        public Task<bool> LoadFamily(FamilyProxy familyProxy)
        {
            // Reports success without loading anything.
            return Task.FromResult(true);
        }

        public Task LoadFittingFamilies(CableTrayTypeProxy cableTrayType)
        {
            return Task.CompletedTask;
        }

        public void SelectCableTrayType(CableTrayTypeProxy cableTrayType)
        {
        }

        public void UpdateCableTrayType(CableTrayTypeProxy cableTrayType)
        {
        }

        public void UpdateFamiliesStatus(System.Collections.Generic.List<FamilyProxy> families)
        {
        }

        public Task<LevelProxy[]> GetLevels()
        {
            // Four sample levels listed in ascending elevation; the export sorts by Elevation
            // anyway.
            return Task.FromResult(new[]
            {
                new LevelProxy(1, "Level 1", 0),
                new LevelProxy(2, "Level 2", 6000),
                new LevelProxy(3, "Level 3", 10000),
                new LevelProxy(4, "Level 4", 14000)
            });
        }

        public Task<ProductQuantity[]> GetProductQuantities()
        {
            // The samples pass through ProductQuantity.Regroup before being returned. The two
            // CT001 entries share part number and description, and the fourth constructor argument
            // values 1 and 2 match the ids of the first two sample levels.
            return Task.FromResult(ProductQuantity.Regroup(new ProductQuantity[]
            {
                new ProductQuantity(ProductType.CableTray, new ProductItem
                {
                    PartNr = "CT001",
                    Description = "Cable Tray 50x300",
                    Unit = "m",
                    Weight = 1.5,
                }, 3000, 1, new double[] { 900, 1000, 5000 }),
                new ProductQuantity(ProductType.CableTray, new ProductItem
                {
                    PartNr = "CT001",
                    Description = "Cable Tray 50x300",
                    Unit = "m",
                    Weight = 1.5,
                }, 3000, 2, new double[] { 1900, 2000, 500 }),
                new ProductQuantity(ProductType.Fitting, new ProductItem
                {
                    PartNr = "F001",
                    Description = "Tee 50x300",
                    Unit = "pcs",
                    Weight = 0.5,
                }, 3000, 2, new double[] { 5 }),
                new ProductQuantity(ProductType.CableTray, new ProductItem
                {
                    PartNr = "CT002",
                    Description = "Cable Tray 100x300",
                    Unit = "m",
                    Weight = 2.5,
                }, 3000, 2, new double[] { 2900, 1600, 5500 }),
            }));
        }
    }
}
