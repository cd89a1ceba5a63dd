using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Navigation;

namespace TraderClock
{
    /// <summary>
    /// Interaction logic for NewVersion.xaml: tells of a newer version and links to its download.
    /// </summary>
    public partial class NewVersion : Window
    {
        public NewVersion(string downloadURL)
        {
            InitializeComponent();
            downloadLink.NavigateUri = new Uri(downloadURL);
            downloadText.Text = downloadURL;
        }

        /// <summary>
        /// Opens the download in the browser.
        /// </summary>
        private void DownloadLinkRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            Process.Start(e.Uri.AbsoluteUri);
            Close();
        }

        private void CloseClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
