/*
 * Shows the user's settings and the market table. The constructor copies the saved settings into
 * the controls and binds the markets file to the grid. OkClick copies them back, saves the
 * settings and writes the markets to the user's own file. Because MarketsFile prefers that file
 * once it exists, later reads come from it, and this window never writes the default file.
 */
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using TraderClock.Properties;

namespace TraderClock
{
    /// <summary>
    /// Interaction logic for SettingWindow.xaml: the user's settings, and which markets the clock
    /// and the market pop-up show.
    /// </summary>
    public partial class SettingWindow : Window
    {
        private readonly DataSet markets = new DataSet();

        public SettingWindow()
        {
            InitializeComponent();
            hourlyChime.IsChecked = Settings.Default.HourlyChime;
            showMarketOpen.IsChecked = Settings.Default.ShowMarketOpen;
            showMarketClose.IsChecked = Settings.Default.ShowMarketClose;
            enableQuotes.IsChecked = Settings.Default.enableGoogleFinanceInquiries;
            language.SelectedIndex = Settings.Default.DefaultLanguage;
            clockStyle.SelectedIndex = Settings.Default.DefaultClockStyle;
            // Tables[0] in the next line needs the file to yield at least one table.
            markets.ReadXml(Settings.Default.MarketsFile);
            marketGrid.ItemsSource = markets.Tables[0].DefaultView;
        }

        /// <summary>
        /// Saves the settings, and the markets to the user's markets file.
        /// </summary>
        private void OkClick(object sender, RoutedEventArgs e)
        {
            // This commits the row still being edited, so its change is in the DataView before
            // WriteXml.
            marketGrid.CommitEdit(DataGridEditingUnit.Row, true);
            // IsChecked is a bool?, and comparing with true turns null into false.
            Settings.Default.HourlyChime = hourlyChime.IsChecked == true;
            Settings.Default.ShowMarketOpen = showMarketOpen.IsChecked == true;
            Settings.Default.ShowMarketClose = showMarketClose.IsChecked == true;
            Settings.Default.enableGoogleFinanceInquiries = enableQuotes.IsChecked == true;
            Settings.Default.DefaultLanguage = language.SelectedIndex;
            Settings.Default.DefaultClockStyle = clockStyle.SelectedIndex;
            Settings.Default.Save();
            // This makes the TraderClock folder on the first save. It does nothing when the folder
            // exists.
            Directory.CreateDirectory(Path.GetDirectoryName(Settings.Default.UserMarketsPath));
            markets.WriteXml(Settings.Default.UserMarketsPath);
            Close();
        }
    }
}
