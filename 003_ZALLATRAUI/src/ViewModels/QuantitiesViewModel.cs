using System;
using System.Linq;
using ZALLATRA.Logic.Model;
using ZALLATRA.Logic.Model.RevitProxy;
using ZALLATRA.UI.MVVM;
using ZALLATRA.UI.Windows;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace ZALLATRA.UI.ViewModels
{
    public class QuantitiesViewModel : ViewModel
    {
        private readonly Context.Quantities _context;
        private readonly Action _close;

        public QuantitiesViewModel(Context.Quantities context, Action close)
        {
            _context = context;
            _close = close;

            IsGroupByLevels = _context.Settings.IsGroupByLevels;
            IsReserveQuantity = _context.Settings.IsReserveQuantity;
            IsSplitBySheets = _context.Settings.IsSplitBySheets;

            this.WhenAnyValue(x => x.IsGroupByLevels).Subscribe(value => _context.Logic.UpdateIsGroupByLevels(value));
            this.WhenAnyValue(x => x.IsReserveQuantity).Subscribe(value => _context.Logic.UpdateIsReserveQuantity(value));
            this.WhenAnyValue(x => x.IsSplitBySheets).Subscribe(value => _context.Logic.UpdateIsSplitBySheets(value));

            // The context loads on a pool thread and may have finished before this subscription.
            _context.OnLoaded += (_, _) => OnLoaded();
            if (_context.ProductQuantities != null)
            {
                OnLoaded();
            }

            UpdateSchedules();
        }

        [Reactive] public LevelViewModel[] Levels { get; set; }

        /// <summary>
        /// The model's product quantities found on the checked levels.
        /// </summary>
        [Reactive] public ProductQuantity[] ProductQuantities { get; set; }

        [Reactive] public bool IsGroupByLevels { get; set; }

        [Reactive] public bool IsReserveQuantity { get; set; }

        [Reactive] public bool IsSplitBySheets { get; set; }

        [Reactive] public ScheduleProxy[] Schedules { get; set; }

        [Reactive] public ScheduleProxy SelectedSchedule { get; set; }

        public LevelProxy[] CheckedLevels => Levels?.Where(x => x.IsChecked).Select(x => x.Level).ToArray();

        /// <summary>
        /// Exports the checked items over the checked levels.
        /// </summary>
        public Command Export => new Command(() => _context.Logic.ExportToExcel.Export(ProductQuantities, CheckedLevels));

        public Command CreateSchedule => new Command(() =>
        {
            _context.Logic.Revit.CreateSchedule();
            UpdateSchedules();
        });

        public Command OpenSchedule => new Command(() =>
        {
            _context.Logic.Revit.OpenSchedule(SelectedSchedule.Id);
            _close?.Invoke();
        }, () => SelectedSchedule != null);

        /// <summary>
        /// The chosen level is where new cable trays go (RevitLogic takes RuntimeSettings.LastLevelId
        /// as the active level).
        /// </summary>
        public Command SelectLevel => new Command(() =>
            new SelectLevelWindow(_context, level => _context.RuntimeSettings.LastLevelId = level.Id).ShowDialog());

        private void OnLoaded()
        {
            Levels = _context.Levels.Select(x => new LevelViewModel(x)).ToArray();
            foreach (var level in Levels)
            {
                level.IsCheckedChanged += (_, _) => UpdateProductQuantities();
            }

            UpdateProductQuantities();
        }

        private void UpdateProductQuantities()
        {
            var levelIds = CheckedLevels.Select(x => x.Id).ToArray();
            ProductQuantities = _context.ProductQuantities
                .Where(x => x.LevelProductQuantities.Keys.Any(levelIds.Contains))
                .ToArray();
        }

        private async void UpdateSchedules()
        {
            Schedules = await _context.Logic.Revit.GetSchedules();
        }
    }
}
