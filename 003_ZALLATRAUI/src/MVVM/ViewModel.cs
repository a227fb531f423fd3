/*
 * Common base for view models, inheriting ReactiveUI's ReactiveObject and adding nothing.
 */
using ReactiveUI;

namespace ZALLATRA.UI.MVVM
{
    public class ViewModel : ReactiveObject
    {
        public ViewModel()
        {

        }
    }
}
