/*
 * Lists mounting families for loading. All families are wrapped once, narrowed by mounting mode
 * through keywords in their names, then by search words, while a remembered family name survives
 * filter changes. Mode and search text changes both run FilterFamilies, and the _isFiltering flag
 * keeps selections made by filtering from overwriting the remembered name. Loading a family awaits
 * the logic and stores the result on its row.
 */
using System;
using System.Linq;
using ZALLATRA.Logic.Application;
using ZALLATRA.Logic.Model;
using ZALLATRA.Logic.Model.RevitProxy;
using ZALLATRA.Logic.Utils;
using ZALLATRA.UI.MVVM;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace ZALLATRA.UI.ViewModels;

public class LoadFamiliesViewModel : ViewModel
{
    private readonly Context _context;
    private readonly FamilyViewModel[] _allFamilies;
    private FamilyViewModel[] _mountingModeFamilies;
    /// <summary>
    /// Updated only by selections made outside FilterFamilies, so it keeps the user's choice while
    /// filters hide or show that family.
    /// </summary>
    private string _selectedFamilyName;
    private bool _isFiltering;

    public MountingMode[] MountingModes { get; } =
    {
        MountingMode.All, MountingMode.Ceiling, MountingMode.CeilingFloor,
        MountingMode.Floor, MountingMode.Wall, MountingMode.WallFlatwise
    };

    public LoadFamiliesViewModel(Context context, MountingMode selectedMountingMode, string selectedFamilyName)
    {
        _context = context;
        _selectedFamilyName = selectedFamilyName;
        _allFamilies = _context.Logic.GetMountingFamilies().Select(x => new FamilyViewModel(x)).ToArray();
        
        // This subscription must come before the SearchText one: WhenAnyValue fires immediately,
        // so _mountingModeFamilies is filled from the default mode before the first FilterFamilies
        // call reads it.
        this.WhenAnyValue(x => x.SelectedMountingMode)
            .Subscribe((mountingMode) =>
            {
                _context.Logic.UpdateMountingMode(mountingMode);
                _mountingModeFamilies = GetFamilies(mountingMode);
                FilterFamilies();
            });
        this.WhenAnyValue(x => x.SearchText)
            .Subscribe(OnSearchTextChanged);
        this.WhenAnyValue(x => x.SelectedFamily)
            .Subscribe(selectedFamily =>
            {
                if (selectedFamily == null || _isFiltering)
                    return;

                _selectedFamilyName = selectedFamily.Family.Name;
            });

        // If the passed mode equals the default one already handled, no change fires and the
        // earlier filtering stands.
        SelectedMountingMode = selectedMountingMode;

        SelectedFamily = Families?.FirstOrDefault(x => x.Family.Name == _selectedFamilyName);
    }

    private void OnSearchTextChanged(string c)
    {
        FilterFamilies();
    }


    [Reactive] public FamilyViewModel[] Families { get; set; }

    [Reactive] public FamilyViewModel SelectedFamily { get; set; }
    [Reactive] public MountingMode SelectedMountingMode { get; set; }

    [Reactive] public string SearchText { get; set; }


    public Command<FamilyViewModel> LoadFamily => new Command<FamilyViewModel>(LoadFamilyAction);

    private async void LoadFamilyAction(FamilyViewModel familyViewModel)
    {
        var isLoaded = await _context.Logic.LoadFamily(familyViewModel.Family);
        // The row is marked with whatever the logic reports, so a failed load leaves or sets it as
        // not loaded.
        familyViewModel.IsLoaded = isLoaded;
    }
    
    
    private FamilyViewModel[] GetFamilies(MountingMode mountingMode)
    {
        // English and Russian keywords are checked as separate pairs. Names holding both the
        // ceiling and floor words are dropped from Ceiling and Floor, and names with the flatwise
        // word are dropped from Wall. The fallback branch returns _allFamilies itself rather than
        // a copy.
        return mountingMode switch
        {
            MountingMode.All => _allFamilies.ToArray(),
            MountingMode.Ceiling => _allFamilies
                .Where(x => (x.Family.Name.Contains(AppConstants.CeilingEn) && !x.Family.Name.Contains(AppConstants.FloorEn))
                            || (x.Family.Name.Contains(AppConstants.CeilingRu) && !x.Family.Name.Contains(AppConstants.FloorRu)))
                .ToArray(),
            MountingMode.CeilingFloor => _allFamilies
                .Where(x => x.Family.Name.Contains(AppConstants.CeilingFloorEn) || x.Family.Name.Contains(AppConstants.CeilingFloorRu))
                .ToArray(),
            MountingMode.Floor => _allFamilies
                .Where(x => (x.Family.Name.Contains(AppConstants.FloorEn) && !x.Family.Name.Contains(AppConstants.CeilingEn))
                            || (x.Family.Name.Contains(AppConstants.FloorRu) && !x.Family.Name.Contains(AppConstants.CeilingRu)))
                .ToArray(),
            MountingMode.Wall => _allFamilies
                .Where(x => (x.Family.Name.Contains(AppConstants.WallEn) && !x.Family.Name.Contains(AppConstants.WallFlatwiseEn))
                            || (x.Family.Name.Contains(AppConstants.WallRu) && !x.Family.Name.Contains(AppConstants.WallFlatwiseRu)))
                .ToArray(),
            MountingMode.WallFlatwise => _allFamilies
                .Where(x => (x.Family.Name.Contains(AppConstants.WallFlatwiseEn) || x.Family.Name.Contains(AppConstants.WallFlatwiseRu)))
                .ToArray(),
            _ => _allFamilies,
        };
    }


    private void FilterFamilies()
    {
        try
        {
            _isFiltering = true;

            // With a blank search the whole mode list is shown and the remembered name reselected,
            // which gives null when that family is not in this mode.
            if (string.IsNullOrWhiteSpace(SearchText))
            {
                Families = _mountingModeFamilies;
                SelectedFamily = Families?.FirstOrDefault(x => x.Family.Name == _selectedFamilyName);
            }
            else
            {
                // Both sides are lowered, so matching ignores case, and every word must occur in
                // any order; for example the words "wall" and "tray" both match a name containing
                // "Tray" and "Wall".
                var searchWords = SearchUtils.SearchWords(SearchText).Select(x => x.ToLower()).ToArray();
                var selectedFamilyName = SelectedFamily?.Family.Name;
                Families = _mountingModeFamilies
                    .Where(x => searchWords.All(w => x.Family.Name.ToLower().Contains(w))).ToArray();
                // The family selected before this search wins if still present, otherwise the
                // remembered name is tried.
                SelectedFamily = Families?.FirstOrDefault(x => x.Family.Name == selectedFamilyName) ??
                                 Families?.FirstOrDefault(x => x.Family.Name == _selectedFamilyName);
            }
        }
        finally
        {
            // Cleared in finally so an exception during filtering cannot leave later user
            // selections ignored.
            _isFiltering = false;
        }
    }
}

/// <summary>
/// Row for one family; IsLoaded is copied from the proxy once and later changed only by
/// LoadFamilyAction.
/// </summary>
public class FamilyViewModel : ViewModel
{
    public FamilyViewModel(FamilyProxy family)
    {
        Family = family;
        IsLoaded = Family.IsLoaded;
    }

    public FamilyProxy Family { get; set; }


    [Reactive] public bool IsLoaded { get; set; }
}
