/*
 * A family symbol with its own loaded flag and owning family.
 */
namespace ZALLATRA.Logic.Model.RevitProxy
{
    public class FamilySymbolProxy : ElementProxy
    {
        public bool IsLoaded { get; set; }

        public FamilyProxy Family { get; set; }
    }
}
