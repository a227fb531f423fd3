namespace ZALLATRA.UI.Utils
{
    /// <summary>
    /// The UI a window belongs to; handed to ResourceDictionaryUtils when the window loads its dictionaries.
    /// </summary>
    public class UIContext
    {
    }
}
