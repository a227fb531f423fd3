/*
 * Family with a loaded flag, a part type, its symbols and a preview bitmap; FamilySymbolProxy
 * points back to its family through Family.
 */
using System.Collections.Generic;
using System.Drawing;

namespace ZALLATRA.Logic.Model.RevitProxy
{
    public class FamilyProxy : ElementProxy
    {
        public bool IsLoaded { get; set; }

        public PartTypeProxy PartType { get; set; }

        public List<FamilySymbolProxy> FamilySymbols { get; set; }

        public Bitmap Image { get; set; }
    }
}
