using System.Windows;

namespace ZALLATRA.UI {
    
    
    /// <summary>
    /// App
    /// </summary>
    public partial class App : Application {
    }
}
