/*
 * Keeps the mounting-system settings panel in sync with the application logic. The constructor
 * first loads the stored settings into reactive properties, then subscribes to most of them, so
 * every later edit is validated or normalized and pushed into the logic layer. A per-mode
 * dictionary remembers which family was chosen for each mounting mode, so switching modes restores
 * the earlier choice. The commands open the family-loading window, create mounts or delete them.
 * The window reports back through UpdateLoadedFamilies, which raises a flag so the mounting-mode
 * subscription does not reload the family list a second time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using ZALLATRA.Logic.Application;
using ZALLATRA.Logic.Model;
using ZALLATRA.Logic.Model.RevitProxy;
using ZALLATRA.Logic.Resources;
using ZALLATRA.Logic.Utils;
using ZALLATRA.UI.MVVM;
using ZALLATRA.UI.Windows;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace ZALLATRA.UI.ViewModels
{
	public class MountingSystemViewModel : ViewModel
	{
		private readonly Context _context;

		/// <summary>
		/// Holds the last family name chosen for each mounting mode. It is filled from the logic in
		/// the constructor and overwritten on every SelectedFamily change; the stored name is null
		/// when no family is selected.
		/// </summary>
		private readonly Dictionary<MountingMode, string> _mountingModeFamilies = new Dictionary<MountingMode, string>();

		public int[] Classes { get; } = { 2, 3, 4 };

		/// <summary>
		/// The options 1 to 4 match the upper bound that the levels-count subscription enforces
		/// when the family is not an N-levels family.
		/// </summary>
		public int[] LevelsCounts { get; } = { 1, 2, 3, 4 };

		public string[] Materials { get; } = { "M", "N", "L" };

		public CeilingElevationCalculation[] CeilingHeightCalculations { get; } =
			{ CeilingElevationCalculation.Calculate, CeilingElevationCalculation.Default };

		public MountingMode[] MountingModes { get; } =
			{ MountingMode.Ceiling, MountingMode.CeilingFloor, MountingMode.Floor, MountingMode.Wall, MountingMode.WallFlatwise };

		public Placement[] Placements { get; } = { Placement.Array, Placement.Single };

		public Action<Window> SetOwner { get; set; }

		[Reactive]
		public int SelectedClass { get; set; }

		[Reactive]
		public string SelectedMaterial { get; set; }

		[Reactive]
		public bool IsAutoSetLevels { get; set; }

		[Reactive]
		public bool IsNLevelsFamily { get; set; }

		[Reactive]
		public bool IsFlatwiseFamily { get; set; }

		[Reactive]
		public int SelectedLevelsCount { get; set; }

		[Reactive]
		public string SetLevelsDescription { get; set; }

		[Reactive]
		public CeilingElevationCalculation SelectedCeilingElevationCalculation { get; set; }

		[Reactive]
		public MountingMode SelectedMountingMode { get; set; }

		[Reactive]
		public Placement SelectedPlacement { get; set; }

		[Reactive]
		public FamilyProxy[] Families { get; set; }

		[Reactive]
		public FamilyProxy SelectedFamily { get; set; }

		[Reactive]
		public string CeilingHeight { get; set; }

		[Reactive]
		public string Interval { get; set; }

		[Reactive]
		public bool MoveToHost { get; set; }

		[Reactive]
		public bool IsCeiling { get; set; }

		public string LengthUnit { get; set; }

		/// <summary>
		/// Is true only while UpdateLoadedFamilies runs, so the mode subscription leaves the
		/// Families list to that method and its chosen name.
		/// </summary>
		private bool _isUpdatingLoadedFamilies;

		public MountingSystemViewModel(Context context)
		{
			_context = context;

			// This must run before the subscriptions below, because WhenAnyValue emits the current
			// value as soon as it is subscribed, and the mode handler reads this dictionary on
			// that first emission.
			foreach (var mountingMode in MountingModes)
				_mountingModeFamilies.Add(mountingMode, _context.Logic.GetSelectedFamilyName(mountingMode));

			IsAutoSetLevels = _context.Settings.IsAutoSetLevels;
			MoveToHost = _context.Settings.MoveToHost;
			SelectedClass = _context.Settings.Class;
			SelectedLevelsCount = _context.Settings.LevelsCount;
			SelectedMaterial = _context.Settings.Material;
			SelectedMountingMode = _context.Settings.MountingMode;
			SelectedPlacement = _context.Settings.Placement;
			SelectedCeilingElevationCalculation = _context.Settings.CeilingElevationCalculation;

			// The unit is captured once here, and the CeilingHeight and Interval handlers convert
			// with this same value.
			var lengthDisplayUnit = _context.Settings.LengthDisplayUnit;
			CeilingHeight = UnitConverter.ConvertFromInternalUnits(_context.Settings.CeilingElevation, lengthDisplayUnit).ToStringInvariant();
			Interval = UnitConverter.ConvertFromInternalUnits(_context.Settings.Interval, lengthDisplayUnit).ToStringInvariant();
			LengthUnit = _context.Settings.LengthDisplayUnit.GetDisplayUnit();

			UpdateSetLevelsDescription(IsAutoSetLevels);

			this.WhenAnyValue(x => x.SelectedClass)
				.Subscribe(value => _context.Logic.UpdateClass(value));

			this.WhenAnyValue(x => x.SelectedLevelsCount)
				.Subscribe(value =>
				{
					// Out-of-range values are corrected rather than forwarded. For example, 0
					// becomes 1, and 6 becomes 4 for a non-N-levels family. The corrected value
					// fires this handler again and then reaches UpdateLevelsCount through the
					// default branch.
					switch (value)
					{
						case var _ when value < 1:
							SelectedLevelsCount = 1;
							break;
						case var _ when value > 4 && !IsNLevelsFamily:
							SelectedLevelsCount = 4;
							break;
						default:
							_context.Logic.UpdateLevelsCount(value);
							break;
					}
				});

			this.WhenAnyValue(x => x.SelectedMaterial)
				.Subscribe(value => _context.Logic.UpdateMaterial(value));

			this.WhenAnyValue(x => x.SelectedMountingMode)
				.Subscribe(mountingMode =>
				{
					IsFlatwiseFamily = SelectedMountingMode == MountingMode.WallFlatwise;

					IsCeiling = SelectedMountingMode switch
					{
						MountingMode.CeilingFloor => true,
						MountingMode.Ceiling => true,
						_ => false,
					};

					// IsFlatwiseFamily and IsCeiling are still updated above during a
					// window-driven update, but the family reload is left to UpdateLoadedFamilies.
					if (_isUpdatingLoadedFamilies)
						return;

					// For a mode with no stored name, this yields null. The selection then falls
					// back to the first loaded family, or to null if the mode has no loaded
					// families.
					_mountingModeFamilies.TryGetValue(mountingMode, out var selectedFamilyName);
					Families = _context.Logic.GetMountingFamilies(mountingMode).Where(x => x.IsLoaded).ToArray();
					SelectedFamily = Families.FirstOrDefault(x => x.Name == selectedFamilyName)
						?? Families.FirstOrDefault();
				});

			this.WhenAnyValue(x => x.SelectedFamily)
				.Subscribe(value =>
				{
					_mountingModeFamilies[SelectedMountingMode] = value?.Name;
					var familyName = value?.Name.ToLower();
					// The lower-cased name is matched by substring, so the match ignores case.
					// Whitespace or null names never count as N-levels.
					IsNLevelsFamily = !string.IsNullOrWhiteSpace(familyName) && (familyName.Contains("nlevel") || familyName.Contains("nуровней"));
					// Switching from an N-levels family to another family trims a count above 4,
					// for example 7 to 4.
					if (!IsNLevelsFamily && SelectedLevelsCount > 4)
						SelectedLevelsCount = 4;
				});

			this.WhenAnyValue(x => x.IsAutoSetLevels).Subscribe(value =>
			{
				_context.Logic.UpdateIsAutoSetLevels(value);
				UpdateSetLevelsDescription(value);
			});

			this.WhenAnyValue(x => x.SelectedCeilingElevationCalculation).Subscribe(value =>
				_context.Logic.UpdateCeilingElevationCalculation(value));

			this.WhenAnyValue(x => x.CeilingHeight).Subscribe(value =>
			{
				// The entered text is parsed, and the parsed number is written back in invariant
				// form. That write fires this handler once more with text that is already
				// normalized, and the value then stays the same.
				var ceilingHeight = value.FirstDouble(0);
				var internalCeilingHeight = UnitConverter.ConvertToInternalUnits(ceilingHeight, lengthDisplayUnit);
				CeilingHeight = ceilingHeight.ToStringInvariant();
				_context.Logic.UpdateCeilingHeight(internalCeilingHeight);
			});

			this.WhenAnyValue(x => x.Interval).Subscribe(value =>
			{
				var interval = value.FirstDouble(0);
				var internalInterval = UnitConverter.ConvertToInternalUnits(interval, lengthDisplayUnit);
				Interval = interval.ToStringInvariant();
				_context.Logic.UpdateInterval(internalInterval);
			});

			this.WhenAnyValue(x => x.MoveToHost).Subscribe(value => _context.Logic.UpdateMoveToHost(value));

			this.WhenAnyValue(x => x.SelectedPlacement).Subscribe(value =>
				_context.Logic.UpdatePlacement(value));
		}

		/// <summary>
		/// Each read builds a new Command. Show opens the window without blocking, so
		/// UpdateLoadedFamilies runs later, when the window calls it back.
		/// </summary>
		public Command LoadFamilies =>
			new Command(() =>
			{
				_context.Logic.Revit.CancelCurrentCommand();
				var window = new LoadFamiliesWindow(_context, SelectedMountingMode, SelectedFamily?.Name, UpdateLoadedFamilies);
				SetOwner?.Invoke(window);
				window.Show();
			});

		public Command Create =>
			new Command(() =>
			{
				// The mode and family reach the logic only here, just before the mount is created,
				// not from the property subscriptions.
				_context.Logic.UpdateMountingMode(SelectedMountingMode);
				_context.Logic.UpdateMountingFamily(SelectedMountingMode, SelectedFamily);
				_context.Logic.Revit.CreateMount();
			});

		public Command Delete =>
			new Command(() =>
			{
				_context.Logic.Revit.DeleteMounts();
			});

		private void UpdateLoadedFamilies(MountingMode mountingMode, string selectedFamilyName)
		{
			try
			{
				_isUpdatingLoadedFamilies = true;

				if (SelectedMountingMode != mountingMode)
				{
					// MountingMode.All leaves the mode open, so it is inferred from the family
					// name. The checks run top to bottom and the first match wins; a name that
					// matches none leaves the mode unchanged.
					if (mountingMode == MountingMode.All)
					{
						if (selectedFamilyName is not null)
						{
							if (selectedFamilyName.Contains(AppConstants.CeilingFloorEn) || selectedFamilyName.Contains(AppConstants.CeilingFloorRu))
								SelectedMountingMode = MountingMode.CeilingFloor;

							else if (selectedFamilyName.Contains(AppConstants.CeilingEn) || selectedFamilyName.Contains(AppConstants.CeilingRu))
								SelectedMountingMode = MountingMode.Ceiling;

							else if (selectedFamilyName.Contains(AppConstants.FloorEn) || selectedFamilyName.Contains(AppConstants.FloorRu))
								SelectedMountingMode = MountingMode.Floor;

							else if (selectedFamilyName.Contains(AppConstants.WallFlatwiseEn) || selectedFamilyName.Contains(AppConstants.WallFlatwiseRu))
								SelectedMountingMode = MountingMode.WallFlatwise;

							else if (selectedFamilyName.Contains(AppConstants.WallEn) || selectedFamilyName.Contains(AppConstants.WallRu))
								SelectedMountingMode = MountingMode.Wall;
						}
					}
					else
					{
						SelectedMountingMode = mountingMode;
					}
				}

				// The list is reloaded for the final mode, preferring the family the window named
				// and falling back to the first loaded one.
				Families = _context.Logic.GetMountingFamilies(SelectedMountingMode).Where(x => x.IsLoaded).ToArray();
				SelectedFamily = Families.FirstOrDefault(x => x.Name == selectedFamilyName) ?? Families.FirstOrDefault();
			}
			finally
			{
				// The finally block clears the flag even if a step above throws, so later mode
				// changes reload families again.
				_isUpdatingLoadedFamilies = false;
			}
		}

		private void UpdateSetLevelsDescription(bool isAutoSetLevels) =>
			SetLevelsDescription = isAutoSetLevels
				? UILocalization.Label_LevelsSetAuto
				: UILocalization.Label_LevelsSetManual;
	}
}
