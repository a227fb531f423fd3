// Stand-in for ReactiveUI.Fody.Helpers (ReactiveUI.Fody is not served): the attribute that the
// weaver in ../Weaver looks for.
using System;

namespace ReactiveUI.Fody.Helpers
{
    /// <summary>
    /// Marks an auto-property of a ReactiveObject whose setter the weaver makes raise PropertyChanged.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ReactiveAttribute : Attribute
    {
    }
}
