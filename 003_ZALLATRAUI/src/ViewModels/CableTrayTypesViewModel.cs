/*
 * Lets the user choose the fitting families (cross, elbows, tee, transition, union) for each cable
 * tray type. When the selected type changes, each candidate list is reloaded from Context.Logic
 * and each selection is set from the type's stored value or a default. Every change to a selection
 * is then written back onto the selected type through reflection, using the type's property of the
 * same name. As a result, a default picked during the reload is also stored on the type.
 * UpdateCableTrayTypes fills the type list at the end of the constructor and again through the
 * add-type dialog.
 */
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
    public class CableTrayTypesViewModel : ViewModel
    {
        /// <summary>
        /// Lowercase text looked for in lowercased elbow family names; a match becomes the elbow
        /// default when the type has no stored family.
        /// </summary>
        private const string Welding = "сварка";
        /// <summary>
        /// Cached so UpdateCableTrayTypeProperty can look up properties by name without calling
        /// typeof each time.
        /// </summary>
        private readonly Type _cableTrayTypeProxyType = typeof(CableTrayTypeProxy);

        public CableTrayTypesViewModel(Context context)
        {
            Context = context;

            // WhenAnyValue also emits the current value on subscribe, and that value is still null
            // here, so the guard below is needed.
            this.WhenAnyValue(x => x.SelectedCableTrayType)
                .Subscribe(_ =>
                {
                    if (SelectedCableTrayType is null)
                    {
                        return;
                    }

                    // The lists must be loaded before the selections below, because the fallbacks
                    // read from them.
                    CrossFamilies = Context.Logic.GetCrossFamilies(SelectedCableTrayType);
                    ElbowFamilies = Context.Logic.GetElbowFamilies(SelectedCableTrayType);
                    ElbowInFamilies = Context.Logic.GetElbowInFamilies(SelectedCableTrayType);
                    ElbowOutFamilies = Context.Logic.GetElbowOutFamilies(SelectedCableTrayType);
                    TeeFamilies = Context.Logic.GetTeeFamilies(SelectedCableTrayType);
                    TransitionFamilies = Context.Logic.GetTransitionFamilies(SelectedCableTrayType);
                    UnionFamilies = Context.Logic.GetUnionFamilies(SelectedCableTrayType);

                    // The stored value wins; otherwise the first candidate is used, and an empty
                    // list leaves the selection null.
                    SelectedCrossFamily = SelectedCableTrayType.Cross ?? CrossFamilies.FirstOrDefault();
                    // For example, if there is no stored Elbow and the families are "A" and "B
                    // Сварка", the first candidate is skipped and "B Сварка" is chosen because its
                    // lowercased name contains Welding.
                    SelectedElbowFamily = SelectedCableTrayType.Elbow ??
                                          ElbowFamilies.FirstOrDefault(x => x.Name.ToLower().Contains(Welding)) ??
                                          ElbowFamilies.FirstOrDefault();
                    SelectedElbowInFamily = SelectedCableTrayType.ElbowIn ??
                                            ElbowInFamilies.FirstOrDefault(x => x.Name.ToLower().Contains(Welding)) ??
                                            ElbowInFamilies.FirstOrDefault();
                    SelectedElbowOutFamily = SelectedCableTrayType.ElbowOut ??
                                             ElbowOutFamilies.FirstOrDefault(x => x.Name.ToLower().Contains(Welding)) ??
                                             ElbowOutFamilies.FirstOrDefault();
                    SelectedTeeFamily = SelectedCableTrayType.Tee ?? TeeFamilies.FirstOrDefault();
                    SelectedTransitionFamily = SelectedCableTrayType.Transition ?? TransitionFamilies.FirstOrDefault();
                    SelectedUnionFamily = SelectedCableTrayType.Union ?? UnionFamilies.FirstOrDefault();
                });

            // Each of these seven subscriptions fires once at construction while no type is
            // selected, which the write-back ignores. After that, it fires whenever a selection
            // changes, including the assignments made by the type subscription.
            this.WhenAnyValue(x => x.SelectedCrossFamily)
                .Subscribe(x => UpdateCableTrayTypeProperty(nameof(CableTrayTypeProxy.Cross), x));

            this.WhenAnyValue(x => x.SelectedElbowFamily)
                .Subscribe(x => UpdateCableTrayTypeProperty(nameof(CableTrayTypeProxy.Elbow), x));

            this.WhenAnyValue(x => x.SelectedElbowInFamily)
                .Subscribe(x => UpdateCableTrayTypeProperty(nameof(CableTrayTypeProxy.ElbowIn), x));

            this.WhenAnyValue(x => x.SelectedElbowOutFamily)
                .Subscribe(x => UpdateCableTrayTypeProperty(nameof(CableTrayTypeProxy.ElbowOut), x));

            this.WhenAnyValue(x => x.SelectedTeeFamily)
                .Subscribe(x => UpdateCableTrayTypeProperty(nameof(CableTrayTypeProxy.Tee), x));

            this.WhenAnyValue(x => x.SelectedTransitionFamily)
                .Subscribe(x => UpdateCableTrayTypeProperty(nameof(CableTrayTypeProxy.Transition), x));

            this.WhenAnyValue(x => x.SelectedUnionFamily)
                .Subscribe(x => UpdateCableTrayTypeProperty(nameof(CableTrayTypeProxy.Union), x));

            UpdateCableTrayTypes();
        }

        /// <summary>
        /// The property is found by name on each call. An unknown name makes GetProperty return
        /// null, so nothing is set, and nothing is set either when no type is selected.
        /// </summary>
        private void UpdateCableTrayTypeProperty(string propertyName, object value)
        {
            if (SelectedCableTrayType is not null)
            {
                _cableTrayTypeProxyType.GetProperty(propertyName)?.SetValue(SelectedCableTrayType, value);
            }
        }

        public Context Context { get; }
        [Reactive] public CableTrayTypeProxy[] CableTrayTypes { get; set; }
        [Reactive] public CableTrayTypeProxy SelectedCableTrayType { get; set; }
        [Reactive] public FamilyProxy[] CrossFamilies { get; set; }
        [Reactive] public FamilyProxy[] ElbowFamilies { get; set; }
        [Reactive] public FamilyProxy[] ElbowInFamilies { get; set; }
        [Reactive] public FamilyProxy[] ElbowOutFamilies { get; set; }
        [Reactive] public FamilyProxy[] TeeFamilies { get; set; }
        [Reactive] public FamilyProxy[] TransitionFamilies { get; set; }
        [Reactive] public FamilyProxy[] UnionFamilies { get; set; }
        [Reactive] public FamilyProxy SelectedCrossFamily { get; set; }
        [Reactive] public FamilyProxy SelectedElbowFamily { get; set; }
        [Reactive] public FamilyProxy SelectedElbowInFamily { get; set; }
        [Reactive] public FamilyProxy SelectedElbowOutFamily { get; set; }
        [Reactive] public FamilyProxy SelectedTeeFamily { get; set; }
        [Reactive] public FamilyProxy SelectedTransitionFamily { get; set; }
        [Reactive] public FamilyProxy SelectedUnionFamily { get; set; }

        /// <summary>
        /// Each read builds a new Command. It opens the add window modally and hands it
        /// UpdateCableTrayTypes, so the window can refresh this list.
        /// </summary>
        public Command AddCableTrayType
        {
            get
            {
                void Execute()
                {
                    var window = new AddCableTrayTypeWindow(Context, UpdateCableTrayTypes);
                    window.ShowDialog();
                }

                return new Command(Execute);
            }
        }

        private void UpdateCableTrayTypes()
        {
            // The types are sorted by name into a new array, which replaces the bound list.
            CableTrayTypes = Context.CableTrayTypes.OrderBy(x => x.Name).ToArray();
            // The selection is taken from Context rather than kept from this view model. Setting
            // it triggers the family reload in the constructor's subscription.
            SelectedCableTrayType = Context.SelectedCableTrayType;
        }
    }
}
