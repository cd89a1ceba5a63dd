/*
 * Shows an analog clock and up to three quotes for one market at a time. LoadMarkets reads market
 * rows from the XML file named in settings into a DataSet and builds one quote-query URL per
 * market flagged for display. SelectMarket then looks up that market's time zone, starts a
 * one-second timer that turns the clock hands, and fills the quote rows from a cache keyed by
 * mktID. The cache is fetched again when it is older than the update interval. LoadMarkets has to
 * run before SelectMarket, and all quote work is skipped while enableGoogleFinanceInquiries is
 * off.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Timers;
using System.Web;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using TraderClock.Properties;

namespace TraderClock
{
    /// <summary>
    /// Interaction logic for MarketInfo.xaml
    /// </summary>
    public partial class MarketInfo
    {
        /// <summary>
        /// The timer is hooked up here but only started by SelectMarket. Stopping it on Closed
        /// keeps ticks from reaching a window that has been shut.
        /// </summary>
        public MarketInfo()
        {
            InitializeComponent();
            _clockTimer.Elapsed += _clockTimer_Elapsed;
            Closed += delegate { _clockTimer.Stop(); };
        }
        /// <summary>
        /// The market table must be read before the URLs are built, because LoadMarketUrls walks
        /// its first table.
        /// </summary>
        public void LoadMarkets()
        {
            _importFromFile(_mktTable, Settings.Default.MarketsFile);

            LoadMarketUrls();
        }
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a pool thread, so UpdateTimes is marshalled to the
        /// UI thread, where the rotation transforms may be touched.
        /// </summary>
        void _clockTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            this.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (Action)UpdateTimes);
        }
        /// <summary>
        /// A read error is shown and swallowed, so a missing or bad file leaves the DataSet with no
        /// tables instead of throwing to the caller.
        /// </summary>
        private void _importFromFile(DataSet data,string path)
        {
            try
            {
                data.ReadXml(path);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void LoadMarketUrls()
        {
            if (Settings.Default.enableGoogleFinanceInquiries == false) return;
            // With no table loaded there is nothing to index, and Tables[0] below would throw.
            if (_mktTable.Tables.Count == 0) return;

            // showOnMarketInfo must hold text that bool.Parse accepts ("true"/"false", any case).
            // Rows that are not flagged get no URL, so a later fetch for them fails its dictionary
            // lookup and shows the error.
            foreach (DataRow row in _mktTable.Tables[0].Rows.OfType<DataRow>().Where(row => bool.Parse(row["showOnMarketInfo"].ToString())))
            {
                // mktID is the dictionary key, so a duplicate id makes the Add below throw.
                int mktID = int.Parse(row["mktID"].ToString());

                var paramList = new List<string>();
                string finalParam = "";

                // Symbols are taken in the order yahooID, nasdaqID, nyseID, and empty columns are
                // skipped.
                if (row["yahooID"].ToString().Length > 0) paramList.Add(row["yahooID"].ToString());
                if (row["nasdaqID"].ToString().Length > 0) paramList.Add(row["nasdaqID"].ToString());
                if (row["nyseID"].ToString().Length > 0) paramList.Add(row["nyseID"].ToString());

                // Example: yahooID "X", nasdaqID empty, nyseID "Y" gives GoogleApiUrl + "q=X&q=Y".
                // A row with all three empty falls back to the fixed query in the else branch.
                if (paramList.Count > 0)
                {
                    for (int i = 0; i < paramList.Count; i++)
                    {
                        finalParam += i == 0 ? (GoogleApiUrl + "q=" + paramList[i]) : ("&q=" + paramList[i]);
                    }
                }
                else finalParam = GoogleApiUrl + "q=^xys";

                _gfUrls.Add(mktID, finalParam);
            }
        }

        #region update functions

        /// <summary>
        /// Does nothing at all when inquiries are off, so neither the clock timer nor the title is
        /// touched.
        /// </summary>
        internal void SelectMarket(int mktID)
        {
            if (Settings.Default.enableGoogleFinanceInquiries)
            {
                _curMktID = mktID;

                // Select returns matching rows; indexing [0] throws if the id is not in the table.
                DataRow curMktRow = _mktTable.Tables[0].Select("mktID=" + _curMktID)[0];

                // FindSystemTimeZoneById throws for an id that is not known on this machine.
                toTimeZone = TimeZoneInfo.FindSystemTimeZoneById(curMktRow["timezoneID"].ToString());

                // toTimeZone is set before the timer starts, because UpdateTimes reads it on every
                // tick.
                _clockTimer.Start();

                // Example: data fetched at 10:00:00 and the market selected again at 10:00:45
                // gives a 10:01:00 deadline that is still ahead, so the cached quotes are shown
                // without a new fetch.
                if (_updatedTime.ContainsKey(mktID))
                    if (_updatedTime[mktID].AddSeconds(_updateInterval).CompareTo(DateTime.Now) > 0)
                    {
                        DisplayAllStockInfo(mktID);
                        return;
                    }
                _resetStockInfo();
                DisplayAllStockInfo(mktID);
            }
        }
        
        /// <summary>
        /// Fetches the market in _curMktID, so SelectMarket must set that field first.
        /// </summary>
        private void _resetStockInfo()
        {
            if (Settings.Default.enableGoogleFinanceInquiries == false) return;
            int mktID = _curMktID;

            try
            {
                // Loading from a URL string performs a blocking HTTP request on the calling UI
                // thread.
                XDocument resultedXmlData = XDocument.Load(_gfUrls[mktID]);

                if (_xdocs.ContainsKey(mktID))
                    _xdocs[mktID] = resultedXmlData;
                else
                    _xdocs.Add(mktID, resultedXmlData);

                // The timestamp feeds the freshness check in SelectMarket.
                if (_updatedTime.ContainsKey(mktID))
                    _updatedTime[mktID] = DateTime.Now;
                else
                    _updatedTime.Add(mktID, DateTime.Now);

                // One chart image is created per finance element, at the same index, so that
                // the ShowStockInfo methods can pair them by sequence number. The charts are made
                // anew at every fetch, because an initialized image can't take a new source and the
                // new quotes may be more than before.
                var newImages = new BitmapImage[_xdocs[mktID].Root.Elements("finance").Count()];
                for (int i = 0; i < _xdocs[mktID].Root.Elements("finance").Count(); i++)
                {
                    var finance = _xdocs[mktID].Root.Elements("finance").ElementAt(i);
                    var image = new BitmapImage();
                    image.BeginInit();
                    image.UriSource = new Uri("http://www.google.com/finance/getchart?q=" + HttpUtility.UrlEncode(finance.Element("symbol").Attribute("data").Value) + "&p=2d");
                    image.EndInit();
                    newImages[i] = image;
                }
                // The indexer adds the entry or replaces the previous array for the market.
                _stockImages[mktID] = newImages;
            }
            catch(Exception ex)
            {
                // On failure the previous cache for this market, if any, is left in place and is
                // what DisplayAllStockInfo then shows.
                MessageBox.Show(ex.Message);
            }
        }
        private void DisplayAllStockInfo(int mktID)
        {
            if (Settings.Default.enableGoogleFinanceInquiries == false) return;
            // A market that has never been fetched successfully shows nothing, and the old rows
            // stay on screen.
            if (!_xdocs.ContainsKey(mktID) || !_stockImages.ContainsKey(mktID)) return;
            XDocument resultedXmlData = _xdocs[mktID];
            DataRow curMktRow = _mktTable.Tables[0].Select("mktID=" + _curMktID)[0];

            marketTitle.Content = curMktRow["name"];

            // Rows are blanked first so that a market with fewer quotes does not keep the previous
            // market's names, values, changes and charts.
            ClearStockInfo();

            XElement root = resultedXmlData.Root;

            // The top row always shows the last finance element and lower rows show earlier ones.
            // Example: with 3 elements, index 2 goes to the first row, 1 to the second and 0 to
            // the third.
            if (root != null)
                switch (root.Elements("finance").Count())
                {
                    case(0):                        
                        break;
                    case (1):
                        {
                            this.ShowStockInfo(resultedXmlData, mktID, 0);
                            break;
                        }
                    case (2):
                        {
                            ShowStockInfo(resultedXmlData, mktID, 1);
                            ShowStockInfoTier2(resultedXmlData, mktID, 0);
                            break;
                        }
                    case (3):
                        {
                            ShowStockInfo(resultedXmlData, mktID, 2);
                            ShowStockInfoTier2(resultedXmlData, mktID, 1);
                            ShowStockInfoTier3(resultedXmlData, mktID, 0);
                            break;
                        }
                }
        }
        /// <summary>
        /// The empty _dummyImage stands in for a chart, so a row left without a quote shows no
        /// chart.
        /// </summary>
        private void ClearStockInfo()
        {
            firstName.Content = "";
            secondName.Content = "";
            thirdName.Content = "";
            firstValue.Content = "";
            secondValue.Content = "";
            thirdValue.Content = "";
            firstChange.Content = "";
            secondChange.Content = "";
            thirdChange.Content = "";
            firstFlag.Source = _dummyImage;
            secondFlag.Source = _dummyImage;
            thirdFlag.Source = _dummyImage;
        }
        /// <summary>
        /// Fills the top row from the finance element at sequenceNumber and colors it by the sign
        /// of its change value. The chart comes from the image array built at the same index.
        /// </summary>
        private void ShowStockInfo(XDocument resultedXmlData, Int32 mktID, Int32 sequenceNumber)
        {
            if (Settings.Default.enableGoogleFinanceInquiries == false) return;
            firstName.Content = resultedXmlData.Root.Elements("finance").ElementAt(sequenceNumber).Element("title").Attribute("data").Value;
            firstValue.Content = resultedXmlData.Root.Elements("finance").ElementAt(sequenceNumber).Element("price").Attribute("data").Value;
            firstChange.Content = resultedXmlData.Root.Elements("finance").ElementAt(sequenceNumber).Element("change_pct").Attribute("data").Value + "%";
            firstFlag.Source = _stockImages[mktID][sequenceNumber];
            // The neutral colors are set first on every call, so a row reused for a flat or
            // unknown quote does not keep the previous quote's up or down colors.
            firstChange.Foreground = (Brush)Application.Current.Resources["00_YELLOW"];
            firstValue.Foreground = (Brush)Application.Current.Resources["00_WHITE"];

            // An empty change value leaves the neutral colors.
            if (resultedXmlData.Root.Elements("finance").ElementAt(sequenceNumber).Element("change").Attribute("data").Value.Length == 0) return;

            // double.Parse uses the current culture, so the feed's decimal format must match it.
            if (double.Parse(resultedXmlData.Root.Elements("finance").ElementAt(sequenceNumber).Element("change").Attribute("data").Value) > 0)
            {
                firstChange.Foreground = (Brush)Application.Current.Resources["14_LIGHT_GREEN"];
                firstValue.Foreground = (Brush)Application.Current.Resources["06_LIGHT_YELLOW"];
                return;
            }
            // A change of exactly zero keeps the neutral colors.
            if (double.Parse(resultedXmlData.Root.Elements("finance").ElementAt(sequenceNumber).Element("change").Attribute("data").Value) < 0)
            {
                firstChange.Foreground = (Brush)Application.Current.Resources["08_RED"];
                firstValue.Foreground = (Brush)Application.Current.Resources["02_LIGHT_STEEL"];
            }
        }
        /// <summary>
        /// Same as ShowStockInfo, but fills the second row.
        /// </summary>
        private void ShowStockInfoTier2(XDocument resultedXmlData, Int32 mktID, Int32 sequenceNumber)
        {
            if (Settings.Default.enableGoogleFinanceInquiries == false) return;
            secondName.Content = resultedXmlData.Root.Elements("finance").ElementAt(sequenceNumber).Element("title").Attribute("data").Value;
            secondValue.Content = resultedXmlData.Root.Elements("finance").ElementAt(sequenceNumber).Element("price").Attribute("data").Value;
            secondChange.Content = resultedXmlData.Root.Elements("finance").ElementAt(sequenceNumber).Element("change_pct").Attribute("data").Value + "%";
            secondFlag.Source = _stockImages[mktID][sequenceNumber];
            secondChange.Foreground = (Brush)Application.Current.Resources["00_YELLOW"];
            secondValue.Foreground = (Brush)Application.Current.Resources["00_WHITE"];

            if (resultedXmlData.Root.Elements("finance").ElementAt(sequenceNumber).Element("change").Attribute("data").Value.Length == 0) return;

            if (double.Parse(resultedXmlData.Root.Elements("finance").ElementAt(sequenceNumber).Element("change").Attribute("data").Value) > 0)
            {
                secondChange.Foreground = (Brush)Application.Current.Resources["14_LIGHT_GREEN"];
                secondValue.Foreground = (Brush)Application.Current.Resources["06_LIGHT_YELLOW"];
                return;
            }
            if (double.Parse(resultedXmlData.Root.Elements("finance").ElementAt(sequenceNumber).Element("change").Attribute("data").Value) < 0)
            {
                secondChange.Foreground = (Brush)Application.Current.Resources["08_RED"];
                secondValue.Foreground = (Brush)Application.Current.Resources["02_LIGHT_STEEL"];
            }
        }
        /// <summary>
        /// Same as ShowStockInfo, but fills the third row.
        /// </summary>
        private void ShowStockInfoTier3(XDocument resultedXmlData, Int32 mktID, Int32 sequenceNumber)
        {
            if (Settings.Default.enableGoogleFinanceInquiries == false) return;
            thirdName.Content = resultedXmlData.Root.Elements("finance").ElementAt(sequenceNumber).Element("title").Attribute("data").Value;
            thirdValue.Content = resultedXmlData.Root.Elements("finance").ElementAt(sequenceNumber).Element("price").Attribute("data").Value;
            thirdChange.Content = resultedXmlData.Root.Elements("finance").ElementAt(sequenceNumber).Element("change_pct").Attribute("data").Value + "%";
            thirdFlag.Source = _stockImages[mktID][sequenceNumber];
            thirdChange.Foreground = (Brush)Application.Current.Resources["00_YELLOW"];
            thirdValue.Foreground = (Brush)Application.Current.Resources["00_WHITE"];

            if (resultedXmlData.Root.Elements("finance").ElementAt(sequenceNumber).Element("change").Attribute("data").Value.Length == 0) return;

            if (double.Parse(resultedXmlData.Root.Elements("finance").ElementAt(sequenceNumber).Element("change").Attribute("data").Value) > 0)
            {
                thirdChange.Foreground = (Brush)Application.Current.Resources["14_LIGHT_GREEN"];
                thirdValue.Foreground = (Brush)Application.Current.Resources["06_LIGHT_YELLOW"];
                return;
            }
            if (double.Parse(resultedXmlData.Root.Elements("finance").ElementAt(sequenceNumber).Element("change").Attribute("data").Value) < 0)
            {
                thirdChange.Foreground = (Brush)Application.Current.Resources["08_RED"];
                thirdValue.Foreground = (Brush)Application.Current.Resources["02_LIGHT_STEEL"];
            }
        }	
        #endregion

        #region const definition
        private const string GoogleApiUrl = "http://www.google.com/ig/api?";
        #endregion

        #region data member delcaration
        /// <summary>
        /// Query URL per mktID, built once by LoadMarketUrls.
        /// </summary>
        private Dictionary<int, string> _gfUrls = new Dictionary<int, string>();
        /// <summary>
        /// Last fetched quote document per mktID.
        /// </summary>
        private Dictionary<int, XDocument> _xdocs = new Dictionary<int, XDocument>();
        /// <summary>
        /// Local time of the last successful quote fetch per mktID.
        /// </summary>
        private Dictionary<int, DateTime> _updatedTime = new Dictionary<int, DateTime>();
        /// <summary>
        /// Chart images per mktID, index-aligned with the finance elements of the cached document.
        /// </summary>
        private Dictionary<int, BitmapImage[]> _stockImages = new Dictionary<int, BitmapImage[]>();
        private BitmapImage _dummyImage = new BitmapImage();
        private DataSet _mktTable = new DataSet();
        /// <summary>
        /// Seconds a cached fetch stays fresh before SelectMarket fetches again.
        /// </summary>
        private double _updateInterval = 60;
        /// <summary>
        /// Interval in milliseconds, so the clock hands move once a second.
        /// </summary>
        private Timer _clockTimer = new Timer(1000);
        private int _curMktID ;
        private TimeZoneInfo toTimeZone;
        #endregion

        #region helper function
        /// <summary>
        /// Example: 14:40 in the target zone gives an hour angle of 14*30 + 40*0.5 = 440 degrees,
        /// which draws the same as 80 degrees, and a minute angle of 40*6 = 240 degrees.
        /// </summary>
        void UpdateTimes()
        {
            hourHandRotation.Angle = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.Now, toTimeZone.Id).Hour * 30 +
                             TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.Now, toTimeZone.Id).Minute * .5;
            minuteHandRotation.Angle = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.Now, toTimeZone.Id).Minute * 6;
        }

        #endregion
    }
}
