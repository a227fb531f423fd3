/*
 * Backs a dialog that picks or creates a cable tray type from catalog data in the context. The
 * constructor loads the type, class and material lists, then sets up two reactive subscriptions.
 * Choosing a type refreshes its image and offered lengths. Any change to type, length, material or
 * class rebuilds the composed name, looks for an existing cable tray type with that name, and sets
 * the OK caption to select or create.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reactive.Linq;
using ZALLATRA.Logic.Model;
using ZALLATRA.Logic.Model.RevitProxy;
using ZALLATRA.Logic.Resources;
using ZALLATRA.UI.MVVM;
using ReactiveUI;
using ReactiveUI.Fody.Helpers;

namespace ZALLATRA.UI.ViewModels
{
    public class AddCableTrayTypeViewModel : ViewModel
    {
        private readonly Context _context;

        public AddCableTrayTypeViewModel(Context context)
        {
            OkButtonCaption = UILocalization.Btn_Create;
            _context = context;
            Types = _context.Products.CableTrayTypes;
            Classes = _context.Products.Classes;
            Materials = _context.Products.Materials;
            this.WhenAnyValue(x => x.SelectedType)
                .Subscribe(x =>
                {
                    // Clearing the type leaves the image, lengths and chosen length as they were.
                    if (x == null)
                    {
                        return;
                    }

                    var selectedLength = SelectedLength;
                    Image = x.Image;
                    Lengths = x.CableTrays.Select(c => c.Length).Distinct().OrderBy(c => c).ToArray();
                    // Keeps the earlier length if the new type still offers it, or if none was
                    // chosen. Otherwise it picks the only length, or clears the choice. For
                    // example, offered {3000} with prior 2000 gives 3000, and offered {2000, 3000}
                    // with prior 1000 gives null.
                    SelectedLength = selectedLength is null || Lengths.Contains(selectedLength.Value)
                        ? selectedLength
                        : Lengths.Length == 1
                            ? Lengths[0]
                            : (int?)null;
                });
            // The name is built only when all four selections are set; otherwise it becomes null.
            this.WhenAnyValue(x => x.SelectedType, x => x.SelectedLength, x => x.SelectedMaterial, x => x.SelectedClass,
                              (type, length, material, @class) => type != null && length != null && material != null && @class != null)
                .Subscribe(x =>
                {
                    CableTrayTypeName = x
                                        ? CableTrayTypeProxy.GetName(SelectedType,
                                                                     SelectedMaterial,
                                                                     SelectedClass.GetValueOrDefault(),
                                                                     SelectedLength.GetValueOrDefault())
                                        : null;
                    // The flag is recomputed on every selection change, so the caption follows it
                    // at once.
                    IsCableTrayTypeExists = _context.CableTrayTypes.Any(c => c.Name == CableTrayTypeName);
                    OkButtonCaption = IsCableTrayTypeExists ? UILocalization.Btn_Select : UILocalization.Btn_Create;
                });
        }

        public ProductCableTrayType[] Types { get; }

        public int[] Classes { get; }

        public ProductMaterial[] Materials { get; set; }

        [Reactive]
        public ProductCableTrayType SelectedType { get; set; }

        [Reactive]
        public int[] Lengths { get; set; }

        [Reactive]
        public int? SelectedLength { get; set; }

        [Reactive]
        public ProductMaterial SelectedMaterial { get; set; }

        [Reactive]
        public int? SelectedClass { get; set; }

        [Reactive]
        public string CableTrayTypeName { get; set; }

        [Reactive]
        public string OkButtonCaption { get; set; }

        [Reactive]
        public Bitmap Image { get; set; }

        [Reactive]
        public bool IsCableTrayTypeExists { get; set; }
    }
}
