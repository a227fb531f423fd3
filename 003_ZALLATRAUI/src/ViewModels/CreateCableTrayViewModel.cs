/*
 * Backs a cable tray creation dialog. It loads tray types from the shared context, builds the
 * distinct height and width sizes for the chosen type, and converts the offset between display and
 * internal units. Reactive subscriptions chain the updates: picking a type updates the logic and
 * rebuilds the size list, a new size list re-picks the selected size when needed, and a non-null
 * selected size is passed to the logic. Commands open the type windows, which call
 * UpdateCableTrayTypes back to reload, or ask the Revit logic to create the tray.
 */
using System;
using System.Linq;
using System.Reactive;
using ZALLATRA.Logic.Model;
using ZALLATRA.Logic.Model.RevitProxy;
using ZALLATRA.Logic.Utils;
using ZALLATRA.UI.MVVM;
using ZALLATRA.UI.Windows;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;
namespace ZALLATRA.UI.ViewModels;

public class CreateCableTrayViewModel : ViewModel
{
    [Reactive] public CableTrayTypeProxy[] CableTrayTypes { get; set; }

    [Reactive] public CableTrayTypeProxy SelectedCableTrayType { get; set; }
    [Reactive] public CableTraySize[] CableTraySizes { get; set; }
    [Reactive] public CableTraySize SelectedCableTraySize { get; set; }
    [Reactive] public string Offset { get; set; }
    public string LengthUnit { get; set; }

    private readonly Context _context;


    public CreateCableTrayViewModel(Context context)
    {
        CableTrayTypes = [];
        // _context must be set before UpdateCableTrayTypes runs below, because that method reads
        // it.
        _context = context;

        //загрузка типов и типоразмеров лотка из документа
        UpdateCableTrayTypes();

        var lengthDisplayUnit = _context.Settings.LengthDisplayUnit;
        // The stored offset is in internal units, so it is converted to the display unit before it
        // is shown as text.
        Offset = UnitConverter
            .ConvertFromInternalUnits(_context.Settings.Offset, lengthDisplayUnit)
            .ToStringInvariant();
        LengthUnit = DisplayUnitUtils.GetDisplayUnit(lengthDisplayUnit);

        //обновление типоразмеров при выборе типа лотка
        this.WhenAnyValue(x => x.SelectedCableTrayType)
            .Subscribe((cableTrayType) =>
            {
                //обновление выбранного типа кабельного лотка
                if (cableTrayType == null) return;
                _context.Logic.UpdateCableTrayType(cableTrayType);

                // Only trays whose Length equals the type's Length count, and Distinct merges
                // sizes that compare equal, so two trays sharing Height and Width give one entry;
                // if ProductCableTrayType is null the list becomes null.
                CableTraySizes = cableTrayType.ProductCableTrayType
                    ?.CableTrays.Where(c => c.Length == cableTrayType.Length)
                    .Select(c => new CableTraySize(c.Height, c.Width)).Distinct().ToArray();
            });

        //обновление выбранного типоразмера кабельного лотка
        this.WhenAnyValue(x => x.CableTraySizes)
            .Subscribe(cableTraySizes =>
            {
                // A selection that still exists in the new list is kept, otherwise the first size
                // (or null for an empty list) is taken; for a null list the Contains test yields
                // null rather than false, so an existing selection stays.
                if (SelectedCableTraySize == null || cableTraySizes?.Contains(SelectedCableTraySize) == false)
                    SelectedCableTraySize = cableTraySizes?.FirstOrDefault();
            });

        this.WhenAnyValue(x => x.SelectedCableTraySize)
            .Subscribe((cableTraySize) =>
            {
                if (cableTraySize == null) return;
                _context.Logic.UpdateSelectedCableTraySize(cableTraySize);
            });

        //обновление смещения
        this.WhenAnyValue(x => x.Offset)
            .Subscribe(value =>
            {
                var doubleValue = value.FirstDouble(0);
                var internalValue = UnitConverter.ConvertToInternalUnits(doubleValue, lengthDisplayUnit);
                // Writing the normalized text back fires this handler once more, but that pass
                // produces the same string, so the cycle stops.
                Offset = doubleValue.ToStringInvariant();
                _context.Logic.UpdateOffset(internalValue);
            });
    }


    /// <summary>
    /// A new Command is built on every read of the property; the window receives
    /// AddCableTrayTypeCallback to run after a type is added.
    /// </summary>
    public Command AddCableTrayTypes =>
        new Command(
            () => { new AddCableTrayTypeWindow(_context, AddCableTrayTypeCallback).ShowDialog(); });

    public Command EditConnectors => new Command(
        () =>
        {
            new CableTrayTypesWindow(_context, UpdateCableTrayTypes).ShowDialog();
        });

    public Command Create => new Command(() =>
    {
        _context.Logic.Revit.CreateCableTray();
    });

    /// <summary>
    /// Reloads the types, then opens the connector editor, whose own callback reloads them again
    /// after editing.
    /// </summary>
    private void AddCableTrayTypeCallback()
    {
        //Обновление данных из Revit документа
        UpdateCableTrayTypes();

        //вызов окна редактирования коннекторов
        new CableTrayTypesWindow(_context, UpdateCableTrayTypes).ShowDialog();
    }

    private void UpdateCableTrayTypes()
    {
        CableTrayTypes = _context.CableTrayTypes.OrderBy(x => x.Name).ToArray();
        // The selection remembered in the context wins, else the first type by name, or null when
        // there are none; setting it triggers the subscription that refreshes sizes.
        SelectedCableTrayType = _context.SelectedCableTrayType ?? CableTrayTypes.FirstOrDefault();

        //загрузка всех семейств арматуры на кабельные лотки и кабелепроводы
        _context.Logic.LoadAllFittingFamilies();
    }
}
