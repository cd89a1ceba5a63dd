using System.ComponentModel;
using System.Windows;

namespace TraderClock
{
    /// <summary>
    /// Interaction logic for App.xaml. The licence is checked before anything else starts.
    /// </summary>
    [LicenseProvider(typeof(Licensing.DecryptingLicenseProvider))]
    public partial class App : Application
    {
        public App()
        {
            LicenseManager.Validate(typeof(App), this);
        }
    }
}
