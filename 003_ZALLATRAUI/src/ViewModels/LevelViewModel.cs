/*
 * Wraps a level as a checkable row that starts checked and reports each later IsChecked change
 * through IsCheckedChanged.
 */
using System;
using ZALLATRA.Logic.Model.RevitProxy;
using ZALLATRA.UI.MVVM;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace ZALLATRA.UI.ViewModels;

public class LevelViewModel : ViewModel
{
    public event EventHandler<bool> IsCheckedChanged;

    public LevelViewModel(LevelProxy level)
    {
        IsChecked = true;
        Level = level;

        // WhenAnyValue emits the current value at once, but no handler is attached yet inside the
        // constructor, so the initial true is not reported.
        this.WhenAnyValue(x => x.IsChecked)
            .Subscribe(isChecked =>
            {
                IsCheckedChanged?.Invoke(this, isChecked);
            });
    }


    public LevelProxy Level { get; set; }

    [Reactive] public bool IsChecked { get; set; }
}
