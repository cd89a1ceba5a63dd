/*
 * Shows the running assembly's name and version in the about window, filled in once when the
 * window is built.
 */
using System.Reflection;
using System.Windows;

namespace TraderClock
{
    /// <summary>
    /// Interaction logic for AboutWin.xaml: the program's name and version.
    /// </summary>
    public partial class AboutWin : Window
    {
        public AboutWin()
        {
            // InitializeComponent must run first, because it creates the programName and version
            // controls from the XAML.
            InitializeComponent();
            // GetExecutingAssembly returns the assembly that holds this class.
            AssemblyName assemblyName = Assembly.GetExecutingAssembly().GetName();
            programName.Text = assemblyName.Name;
            version.Text = assemblyName.Version.ToString();
        }

        private void CloseClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
