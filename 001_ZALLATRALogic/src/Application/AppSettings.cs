/*
 * Holds the user's settings with built-in defaults and persists them as JSON at the path given by
 * AppPaths. The constructor that takes AppPaths loads at once, and Load overwrites the defaults
 * property by property from the file; Save writes the whole object back. Load and Save both read
 * _appPaths, which only that constructor sets.
 */
using System;
using Kivikko.Json;
using ZALLATRA.Logic.Model;
using ZALLATRA.Logic.Model.RevitProxy;
using ZALLATRA.Logic.Utils;
// ReSharper disable MemberCanBePrivate.Global
// ReSharper disable PropertyCanBeMadeInitOnly.Global

#nullable enable
namespace ZALLATRA.Logic.Application;

public class AppSettings
{
    public string ProjectCulture { get; set; } = "ru";
    public string UICulture { get; set; } = "ru-RU";
    public int Class { get; set; } = 4;
    public string Material { get; set; } = AppConstants.Data.Material.M;
    public DisplayUnitTypeProxy LengthDisplayUnit { get; set; } = DisplayUnitTypeProxy.DUT_MILLIMETERS;
    public CeilingElevationCalculation CeilingElevationCalculation { get; set; } = CeilingElevationCalculation.Calculate;
    public MountingMode MountingMode { get; set; } = MountingMode.Ceiling;
    public bool MoveToHost { get; set; } = true;
    /// <summary>
    /// Lengths are kept in internal units: 1000 mm for Interval, 3000 mm for Offset and 4000 mm for
    /// CeilingElevation, each converted through UnitConverter.
    /// </summary>
    public double Interval { get; set; } = UnitConverter.MillimetersToInternal(1000);
    public int LevelsCount { get; set; } = 1;
    public double Offset { get; set; } = UnitConverter.MillimetersToInternal(3000);
    public double CeilingElevation { get; set; } = UnitConverter.MillimetersToInternal(4000);
    public bool IsAutoSetLevels { get; set; } = true;
    public bool IsGroupByLevels { get; set; } = true;
    public bool IsReserveQuantity { get; set; } = true;
    public bool IsSplitBySheets { get; set; } = true;
    public bool IsUpdatersEnabled { get; set; } = true;

    private readonly AppPaths _appPaths = null!;

    /// <summary>
    /// Leaves every property at its initializer and reads no file.
    /// </summary>
    public AppSettings() { }

    public AppSettings(AppPaths appPaths)
    {
        _appPaths = appPaths;
        
        Load();
    }

    public Placement Placement { get; set; } = Placement.Array;

    public string? CeilingFamilyName { get; set; }
    public string? CeilingFloorFamilyName { get; set; }
    public string? FloorFamilyName { get; set; }
    public string? WallFamilyName { get; set; }
    public string? WallFlatwiseFamilyName { get; set; }

    public void Load()
    {
        // When TryLoad fails, Load returns early and every current value, including the defaults,
        // stays as it was.
        if (!JsonUtils.TryLoad(_appPaths.AppSettings, out AppSettings appSettings))
            return;

        // Two-letter codes are widened to full culture names: "ru" becomes "ru-RU" and "en"
        // becomes "en-US"; any other value passes through unchanged. ProjectCulture gets no such
        // mapping.
        UICulture = appSettings.UICulture switch
        {
            "ru" => "ru-RU",
            "en" => "en-US",
            _ => appSettings.UICulture
        };

        // Every property is copied one by one, so a new setting needs a line here as well, or it
        // keeps its default after loading even though Save writes it out.
        ProjectCulture = appSettings.ProjectCulture;
        LengthDisplayUnit = appSettings.LengthDisplayUnit;
        CeilingElevationCalculation = appSettings.CeilingElevationCalculation;
        Class = appSettings.Class;
        LevelsCount = appSettings.LevelsCount;
        Material = appSettings.Material;
        MountingMode = appSettings.MountingMode;
        Placement = appSettings.Placement;
        MoveToHost = appSettings.MoveToHost;
        Interval = appSettings.Interval;
        Offset = appSettings.Offset;
        CeilingElevation = appSettings.CeilingElevation;
        CeilingFamilyName = appSettings.CeilingFamilyName;
        CeilingFloorFamilyName = appSettings.CeilingFloorFamilyName;
        FloorFamilyName = appSettings.FloorFamilyName;
        WallFamilyName = appSettings.WallFamilyName;
        WallFlatwiseFamilyName = appSettings.WallFlatwiseFamilyName;
        IsAutoSetLevels = appSettings.IsAutoSetLevels;
        IsGroupByLevels = appSettings.IsGroupByLevels;
        IsReserveQuantity = appSettings.IsReserveQuantity;
        IsSplitBySheets = appSettings.IsSplitBySheets;
        IsUpdatersEnabled = appSettings.IsUpdatersEnabled;
    }

    public void Save() => JsonUtils.Save(_appPaths.AppSettings, this, false);
}
