/*
 * Draws a desktop clock whose rings show trading sessions, and keeps them marked open or closed as
 * the day passes. At Loaded, markets are read from an XML DataSet and their hours converted to
 * local time. Each visible row becomes an Arc in _kZone and a MarketEntry in marketInfo, both
 * linked by the name "arc_" plus ArcName. A one-second timer marshals to the UI thread to move the
 * hands, play the hourly chime and recolor arcs as markets open or close. A tray icon, its menu,
 * theme and language switches, and the settings dialog all rebuild parts of that shared state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Media;
using System.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TraderClock.Properties;
using Microsoft.Win32;
using System.Reflection;
using System.Diagnostics;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Windows.Threading;
using System.Resources;
using System.Threading;
using System.Data;
using StyleManager;
using System.Windows.Forms;
using Application = System.Windows.Application;
using UserControl = System.Windows.Controls.UserControl;
using System.Timers;
using System.Management;






namespace TraderClock
{
    /// <summary>
    /// Interaction logic for ClockWindow.xaml
    /// </summary>
    public partial class ClockWindow : Window
    {
        /// <summary>
        /// Outline width passed to every market arc in buildClockUI.
        /// </summary>
        const double StrokeThickness = 0.6666;
        /// <summary>
        /// Ring thickness in pixels. buildClockUI steps each ring inward by 14, which is 2 more
        /// than this value, so rings do not overlap.
        /// </summary>
        const int itemMargin = 12;
        const int iHandWidth = 2;
        /// <summary>
        /// Inset of the outermost ring. With up to nine rings (counter 0 to 8), the insets run 25,
        /// 39, 53 and so on, down to 25 + 14 * 8 = 137.
        /// </summary>
        const int itemMargin_Start = 25;
        const int itemMargin_End = 9;
          
        
        //declare fields
        System.Windows.Forms.NotifyIcon notifyIcon;
        /// <summary>
        /// Hover popup that shows a market's details. It is created and loaded at Loaded, replaced
        /// after a theme switch or after the settings dialog closes, and hidden on mouse leave.
        /// </summary>
        MarketInfo _msgDialog;
        /// <summary>
        /// Holds the markets file. buildClockUI clears its rows and reads the file again on each
        /// rebuild.
        /// </summary>
        DataSet ds;
        /// <summary>
        /// System.Timers.Timer raises Elapsed on a thread-pool thread, which is why
        /// clockTimer_Elapsed goes through the Dispatcher before touching any element.
        /// </summary>
        private readonly System.Timers.Timer clockTimer = new System.Timers.Timer();
        /// <summary>
        /// Primary screen width in pixels. Arc_OnMouseMoveIn uses it to decide whether the popup
        /// fits to the right of the cursor.
        /// </summary>
        readonly double ActualWidthOfScreen;       //actual width of the screen
        /// <summary>
        /// Last hour, on the 12-hour "%h" scale of 1 to 12, for which the chime played. Because it
        /// starts at 0 and never matches any hour, the first top of the hour always chimes.
        /// </summary>
        int previous_hour = 0;
        /// <summary>
        /// Runtime state for one drawn market. OpenTime and CloseTime are the hours as written in
        /// the file, in the market's own zone, and the open and close checks compare against them.
        /// The Local times are those hours converted to this machine's zone.
        /// </summary>
        internal class MarketEntry
        {
            public string ArcName;
            public string MarketName;
            public string TimeZoneId;
            public DateTime OpenTime;
            public DateTime CloseTime;
            public DateTime LocalOpenTime;
            public DateTime LocalCloseTime;
            public bool IsOpen;
        }
        /// <summary>
        /// Keyed by the integer ArcName of each visible row. The monitor and recolor passes walk
        /// this dictionary and find each arc through its ArcName entry.
        /// </summary>
        private Dictionary<int, MarketEntry> marketInfo = new Dictionary<int, MarketEntry>();
        /// <summary>
        /// Theme dictionary names, passed along with the chosen theme to every setThemeDic call.
        /// </summary>
        private readonly string[] _groups;

        public ClockWindow()
        {
            InitializeComponent();
            // The timer is wired here but started only in the Loaded handler, after buildClockUI
            // has filled marketInfo.
            ds = new DataSet();
            ActualWidthOfScreen = Screen.PrimaryScreen.Bounds.Width;
            // Must be set before initClockStyle, which passes _groups to setThemeDic.
            _groups = new[] { "Theme_O.xaml", "Theme_Y.xaml" };
            clockTimer.Interval = 1000;
            clockTimer.Elapsed += clockTimer_Elapsed;
            initClockStyle();
            poitionClockWindow_Loaded();
        }

        void CheckUpdate()
        {
            string versionURL = @"https://updates.example/APPUpdate/VersionInfo_TC1.xml";
            XmlDocument doc = new XmlDocument();
            try
            {
                XmlReaderSettings readerSettings = new XmlReaderSettings();
                // Prohibit makes the reader throw on any DTD in the downloaded document. That
                // throw, like a network or missing-node failure, ends in the empty catch, and the
                // check does nothing.
                readerSettings.DtdProcessing = DtdProcessing.Prohibit;
                using (XmlReader reader = XmlReader.Create(versionURL, readerSettings))
                    doc.Load(reader);
                XmlNode node = doc.SelectSingleNode("UpdateInfo");
                string xmlVersion = node["VersionId"].InnerText;
                string xmlDownloadURL = node["DownloadURL"].InnerText;
                // using System.Version to parse and compare version
                Version serverVersion = new Version(xmlVersion);
                Version clientVersion = Assembly.GetExecutingAssembly().GetName().Version;
                // if current has lower version
                if (serverVersion.CompareTo(clientVersion) > 0)
                {
                    // show a window to inform
                    NewVersion window = new NewVersion(xmlDownloadURL);
                    window.ShowDialog();
                }
            }
            catch (Exception)
            {
            }
            // try/catch this block to avoid when VersionInfo.xml is unavailable
        }

        /// <summary>
        /// Clock Window opens at the position where it was closed.
        /// </summary>
        private void poitionClockWindow_Loaded()
        {
            try
            {
                // Restores the top-left corner only. Closing saves RestoreBounds here, and the
                // size comes from the window's own layout.
                Rect pointPosition = Settings.Default.ClockPosition;
                Top = pointPosition.Top;
                Left = pointPosition.Left;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Creates a NotifyIcon instance, add a ContextMenu, assign a Tooltip. When minimized, hide to tray.
        /// </summary>
        private void createNotifyIcon()
        {
            //initial NotifyIcon instance
            notifyIcon = new System.Windows.Forms.NotifyIcon();
            // WinForms strings are copied at build time, so this tooltip keeps the language that
            // was active when the icon was created.
            notifyIcon.Text = Application.Current.Resources["TipMessage_Hide"].ToString();
            notifyIcon.Icon = TraderClock.Properties.Resource.TraderClock;
            //set the tray icon to hide, which means it’s not visible.
            notifyIcon.Visible = false;

            //add mouse click event
            notifyIcon.MouseClick += new System.Windows.Forms.MouseEventHandler(NotifyIcon_OnMouseClick);

            //create Notifyicon context menu 
            System.Windows.Forms.MenuItem[] childen = getMyContextMenu();
            //assign the context menu to notifyIcon Object
            notifyIcon.ContextMenu = new System.Windows.Forms.ContextMenu(childen);

            // Subscribed here rather than in the constructor, so the minimize handler runs only
            // once notifyIcon exists.
            this.StateChanged += new EventHandler(MainWindow_StateChanged);

        }

        /// <summary>
        /// reset the Notifyicon Context Menu when Language Changed
        /// </summary>
        private void MyNotifyiconContextMenu_Reset()
        {
            // The menu captured its texts as plain strings, so a language change needs a whole new
            // menu to show the new resources.
            System.Windows.Forms.MenuItem[] childen = getMyContextMenu();
            notifyIcon.ContextMenu = new System.Windows.Forms.ContextMenu(childen);

        }

        /// <summary>
        /// Builds Clock style (two themes), Language (German, English), Settings, About and Exit,
        /// in that order. Every label is read from Application.Current.Resources at call time.
        /// </summary>
        private System.Windows.Forms.MenuItem[] getMyContextMenu()
        {
            //initial Menuitems
            System.Windows.Forms.MenuItem windowsMenuItem = new System.Windows.Forms.MenuItem(Application.Current.Resources["ContextMenu_Show"].ToString());
            windowsMenuItem.Click += new System.EventHandler(this.WindowStyleClick);

            System.Windows.Forms.MenuItem reverseMenuItem = new System.Windows.Forms.MenuItem(Application.Current.Resources["ContextMenu_Hide"].ToString());
            reverseMenuItem.Click += new System.EventHandler(this.ReverseStyleClick);

            System.Windows.Forms.MenuItem windowSubMenuItem = new System.Windows.Forms.MenuItem(Application.Current.Resources["ContextMenu_Clockstyle"].ToString(),
                new System.Windows.Forms.MenuItem[] { windowsMenuItem, reverseMenuItem });

            //initial language items
            System.Windows.Forms.MenuItem germanLanguageMenuItem = new System.Windows.Forms.MenuItem(Application.Current.Resources["ContextMenu_Language_DE"].ToString());
            germanLanguageMenuItem.Click += new System.EventHandler(this.GermanLanguageMenuItemClick);

            System.Windows.Forms.MenuItem englishLanguageMenuItem = new System.Windows.Forms.MenuItem(Application.Current.Resources["ContextMenu_Language_EN"].ToString());
            englishLanguageMenuItem.Click += new System.EventHandler(this.EnglishLanguageMenuItemClick);

            System.Windows.Forms.MenuItem languageSubMenuItem = new System.Windows.Forms.MenuItem(Application.Current.Resources["ContextMenu_Language"].ToString(),
                new System.Windows.Forms.MenuItem[] { germanLanguageMenuItem, englishLanguageMenuItem });

            //initial settingItem
            System.Windows.Forms.MenuItem settingMenuItem = new System.Windows.Forms.MenuItem(Application.Current.Resources["ContextMenu_Settings"].ToString());
            settingMenuItem.Click += new System.EventHandler(this.SettingClick);

            System.Windows.Forms.MenuItem aboutMenuItem = new System.Windows.Forms.MenuItem(Application.Current.Resources["ContextMenu_About"].ToString());
            aboutMenuItem.Click += new System.EventHandler(this.AboutClick);

            //initial exitItem
            System.Windows.Forms.MenuItem exitMenuItem = new System.Windows.Forms.MenuItem(Application.Current.Resources["ContextMenu_Exit"].ToString());
            exitMenuItem.Click += new System.EventHandler(this.ExitMenuItemClick);

            //assign menuitem to context menu
            return new System.Windows.Forms.MenuItem[] { windowSubMenuItem, languageSubMenuItem, settingMenuItem, aboutMenuItem, exitMenuItem };

        }

        private void AboutClick(object sender, EventArgs e)
        {
            showAboutWindow();
        }

        private void ExitMenuItemClick(object sender, EventArgs e)
        {
            // The tray icon stays until the window closes at shutdown, so a No leaves it reachable.
            confirmExit();
        }

        /// <summary> 
        /// when exit, show the confirm message box
        /// </summary>
        private static void confirmExit()
        {
            // The default button is No, so pressing Enter keeps the app running. Only Yes shuts
            // down.
            if (System.Windows.MessageBox.Show(Application.Current.Resources["ConfirmMsg_Close"].ToString(), Application.Current.Resources["ConfirmMsg"].ToString(), MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No) == MessageBoxResult.Yes)
                Application.Current.Shutdown();
        }

        private void MainWindow_StateChanged(object sender, EventArgs e)
        {
            // Minimizing swaps the window for the tray icon. Other state changes leave visibility
            // alone.
            if (WindowState == WindowState.Minimized)
            {
                Visibility = Visibility.Hidden;
                notifyIcon.Visible = true;
            }
        }
        private void NotifyIcon_OnMouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Left click toggles the window. Other buttons are left to the context menu.
            if (e.Button == System.Windows.Forms.MouseButtons.Left)
            {

                if (Visibility == Visibility.Visible)
                {
                    Visibility = Visibility.Hidden;
                }
                else
                {
                    // Restores the state before showing, so a window that was minimized comes back
                    // at its normal size. The tray icon stays visible afterwards.
                    WindowState = WindowState.Normal;
                    Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Response the form loaded event
        /// </summary>
        private void poitionClockWindow(object sender, RoutedEventArgs e)
        {
            // Order matters here. The language loads first because the tray menu and tooltip copy
            // resource strings when they are built. buildClockUI fills marketInfo before the timer
            // starts reading it.
            initialLanguage();
            createNotifyIcon();
            buildClockUI();
            clockTimer.Start();
            // Created eagerly so the theme and settings handlers, which call Close on it, have an
            // instance.
            _msgDialog = new MarketInfo();
            _msgDialog.LoadMarkets();
            CheckUpdate();
        }

        /// <summary>
        /// Response the mouse down and move event
        /// </summary>
        private void ClockWindow_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // DragMove needs the left button held, which this MouseLeftButtonDown handler
            // provides. It lets the window be dragged from anywhere on its surface.
            this.DragMove();
        }

        /// <summary>
        /// Each tick makes three synchronous Invoke calls in turn: the chime (when enabled), the
        /// hands, then the open and close check. A message box shown by the check keeps this pool
        /// thread waiting until it is dismissed.
        /// </summary>
        private void clockTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            //Hourly chime
            if (Settings.Default.HourlyChime)
                Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate { hourly_chime(); }));

            // response to messagehandler  
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate { show_hand(); }));
            Dispatcher.Invoke(DispatcherPriority.Normal, new Action(delegate { monitor_clockNotification(); }));
        }

        /// <summary>
        /// A failed read shows the error and returns normally, leaving dataIn without rows or
        /// tables. The callers then fail inside their own try blocks.
        /// </summary>
        private void readXmlData(DataSet dataIn, string fileName)
        {
            try
            {
                dataIn.ReadXml(fileName);
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Each StartTime and EndTime is parsed as a time on today's date in the row's zone and
        /// converted to the local zone. For example, 09:00 in a zone three hours behind local
        /// becomes 12:00. The first failure, such as an unknown zone id or a file that lacks the
        /// Converted columns, shows a message and stops converting the remaining rows.
        /// </summary>
        private void compute_dateTime(DataSet dataIn)
        {
            try
            {
                foreach (DataRow dataRow in dataIn.Tables[0].Rows)
                {
                    dataRow["ConvertedStartTime"] = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.Parse(dataRow["StartTime"].ToString()),
                        dataRow["Timezone"].ToString(),
                        TimeZoneInfo.Local.Id);
                    dataRow["ConvertedEndTime"] = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.Parse(dataRow["EndTime"].ToString()),
                        dataRow["Timezone"].ToString(),
                        TimeZoneInfo.Local.Id);
                }

            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }

        }

        /// <summary>
        /// Rebuilds the rings and marketInfo from scratch, so every IsOpen returns to false. The
        /// next tick then recolors open markets and can show their open message again.
        /// </summary>
        private void buildClockUI()
        {
            //Read lastest trading hours in XML Format
            ds.Clear();
            readXmlData(ds, Settings.Default.MarketsFile);
            compute_dateTime(ds);
            //end

            _kZone.Children.Clear();
            // Cleared together with the arcs, so the dictionary and the names registered in _kZone
            // describe the same set of markets.
            marketInfo.Clear();

            try
            {
                int matchCounter = 0;
                foreach (DataRow dataRow in ds.Tables[0].Rows)
                {
                    // Only visible rows count toward the limit, so the first nine visible markets
                    // are drawn and later ones are ignored.
                    if (matchCounter >= 9) break; //correct as outmost arc number
                    if (bool.Parse(dataRow["IsVisible"].ToString()))
                    {
                        //create a new arc
                        Microsoft.Expression.Shapes.Arc arc = new Microsoft.Expression.Shapes.Arc();

                        // The 6-letter "normal" prefix is what Arc_OnMouseMoveIn strips with
                        // Substring(6) to recover the numeric ArcName.
                        arc.Name = "normal" + dataRow["ArcName"];
                        arc.ArcThickness = itemMargin;
                        arc.ArcThicknessUnit = Microsoft.Expression.Media.UnitType.Pixel;
                        // A uniform margin shrinks the ring on every side. Each visible market
                        // therefore sits 14 pixels further in than the one before.
                        arc.Margin = new Thickness(itemMargin_Start + 14 * matchCounter);
                        arc.Stretch = System.Windows.Media.Stretch.None;
                        arc.StrokeThickness = StrokeThickness;


                        string str_startHour = DateTime.Parse(dataRow["ConvertedStartTime"].ToString()).ToString("HH:mm");
                        string str_endHour = DateTime.Parse(dataRow["ConvertedEndTime"].ToString()).ToString("HH:mm");
                        string[] startHour = str_startHour.Split(':');
                        string[] endHour = str_endHour.Split(':');
                        // Half a degree per minute puts 12 hours on one turn, matching show_hand.
                        // For example, 09:30 gives 0.5 * 570 = 285 and 17:30 gives 525, so the arc
                        // sweeps 240 degrees, or 8 hours.
                        arc.StartAngle = 0.5 * (int.Parse(startHour[0]) * 60 + int.Parse(startHour[1]));
                        arc.EndAngle = 0.5 * (int.Parse(endHour[0]) * 60 + int.Parse(endHour[1]));

                        //binding pen and brush
                        arc.Stroke = this.FindResource("marketStrok") as LinearGradientBrush;
                        arc.Fill = this.FindResource("innerGradientColor") as RadialGradientBrush;
                        
                        
                        //hook up arc Event, Mouse MoveIn, MouseMove and Leave Event
                        arc.MouseEnter += new System.Windows.Input.MouseEventHandler(Arc_OnMouseMoveIn);
                        arc.MouseMove += new System.Windows.Input.MouseEventHandler(Arc_OnMouseMove);
                        arc.MouseLeave += new System.Windows.Input.MouseEventHandler(Arc_OnMouseLeave);

                        //register arc
                        if (_kZone.FindName("arc_" + dataRow["ArcName"]) != null) _kZone.UnregisterName("arc_" + dataRow["ArcName"]);
                        _kZone.RegisterName("arc_" + dataRow["ArcName"], arc);

                        _kZone.Children.Add(arc);

                        //store market info for later access
                        MarketEntry currentMarketInfo = new MarketEntry();
                        currentMarketInfo.ArcName = "arc_" + dataRow["ArcName"];
                        currentMarketInfo.MarketName = dataRow["Market"].ToString();
                        currentMarketInfo.TimeZoneId = dataRow["Timezone"].ToString();
                        currentMarketInfo.OpenTime = DateTime.Parse(dataRow["StartTime"].ToString());
                        currentMarketInfo.CloseTime = DateTime.Parse(dataRow["EndTime"].ToString());
                        currentMarketInfo.LocalOpenTime = DateTime.Parse(dataRow["ConvertedStartTime"].ToString());
                        currentMarketInfo.LocalCloseTime = DateTime.Parse(dataRow["ConvertedEndTime"].ToString());
                        currentMarketInfo.IsOpen = false;
                        // Add throws on a repeated or non-numeric ArcName. The catch then shows
                        // the error, and the remaining rows are not drawn.
                        marketInfo.Add(int.Parse(dataRow["ArcName"].ToString()), currentMarketInfo);
                        matchCounter += 1;
                    }
                }
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.StackTrace + ex.Message);
            }
        }

        private void CloseMsgBox()
        {
            this._msgDialog.Hide();
        }

        private void Arc_OnMouseMoveIn(object sender, System.Windows.Input.MouseEventArgs e)
        {
            //initial the msg box if not
            if (_msgDialog == null)
                _msgDialog = new MarketInfo();
            //popup
            System.Windows.Point point1 = this.PointToScreen(System.Windows.Input.Mouse.GetPosition(this));
            // The popup goes right of the cursor when 312 pixels still fit on the screen, and
            // otherwise shifts 307 left. For example, on a 1920-wide screen at X = 1700, 2012 is
            // not below 1920, so Left becomes 1393.
            if (point1.X + 2 + 310 < ActualWidthOfScreen)
                _msgDialog.Left = point1.X;
            else
                _msgDialog.Left = point1.X - 307;
            // Places the popup 100 above the cursor when there is room, otherwise 3 below it.
            if (point1.Y - 120 > 0)
                _msgDialog.Top = point1.Y - 100;
            else
                _msgDialog.Top = point1.Y + 3;

            //always on top
            _msgDialog.Topmost = true;

            _msgDialog.Show();
            try
            {
                Microsoft.Expression.Shapes.Arc tempArc = sender as Microsoft.Expression.Shapes.Arc;
                // sender is the hovered arc. The text after "normal" is its ArcName, and that
                // number picks the market shown in the popup.
                _msgDialog.SelectMarket(int.Parse(tempArc.Name.Substring(6)));
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.Message);
            }


        }

        private void Arc_OnMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Reruns the enter logic on every move, so the popup follows the cursor.
            Arc_OnMouseMoveIn(sender, e);
        }

        private void Arc_OnMouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            CloseMsgBox();
        }

        /// <summary>
        /// click menu item time for window style
        /// </summary>
        private void WindowStyleClick(object sender, System.EventArgs e)
        {
            // Applies the theme, then repaints the arcs with the brushes found after the switch,
            // then replaces the popup. _msgDialog must already exist, which the Loaded handler
            // ensures.
            StyleManager.Language.setThemeDic("Theme_O.xaml", _groups);
            refreshArcColors();
            _msgDialog.Close();
            _msgDialog = new MarketInfo();
            _msgDialog.LoadMarkets();
        }

        /// <summary>
        /// click menu item time for reverse style
        /// </summary>
        private void ReverseStyleClick(object sender, System.EventArgs e)
        {
            StyleManager.Language.setThemeDic("Theme_Y.xaml", _groups);
            refreshArcColors();
            _msgDialog.Close();
            _msgDialog = new MarketInfo();
            _msgDialog.LoadMarkets();
        }

        private void initClockStyle()
        {
            // Values other than 0 or 1 apply no theme.
            if (Settings.Default.DefaultClockStyle == 0)
            {
                StyleManager.Language.setThemeDic("Theme_O.xaml", _groups);
                return;
            }
            if (Settings.Default.DefaultClockStyle == 1)
                StyleManager.Language.setThemeDic("Theme_Y.xaml", _groups);
        }

        private void SettingClick(object sender, System.EventArgs e)
        {
            var fileWin = new SettingWindow() { Owner = this };
            // The blur marks the clock as inactive while the modal settings window is open, and
            // fileWin_Closed removes it.
            Effect = new System.Windows.Media.Effects.BlurEffect();
            fileWin.Closed += new EventHandler(fileWin_Closed);
            fileWin.ShowDialog();
        }

        /// <summary>
        /// Rebuilds everything from the settings, including the markets file, then removes the blur
        /// set in SettingClick.
        /// </summary>
        void fileWin_Closed(object sender, EventArgs e)
        {
            _msgDialog.Close();
            _msgDialog = new MarketInfo();
            _msgDialog.LoadMarkets();
            buildClockUI();
            Effect = null;
        }

        private void HideToTray_Click(object sender, RoutedEventArgs e)
        {
            Visibility = Visibility.Hidden;
            notifyIcon.Visible = true;
            // The balloon is requested for 3000 ms, and its title and text are read from resources
            // at the moment it is shown.
            notifyIcon.ShowBalloonTip(3000, Application.Current.Resources["TipInformationTitle"].ToString(), Application.Current.Resources["TipMessage_Hide"].ToString(), System.Windows.Forms.ToolTipIcon.Info);
        }

        private void GermanLanguageMenuItemClick(object sender, System.EventArgs e)
        {
            Localization.LanguageLoader.LoadLanguage("language_de.xaml");
            // Resets the tray menu so its copied labels match the language just loaded.
            MyNotifyiconContextMenu_Reset();
        }

        private void EnglishLanguageMenuItemClick(object sender, System.EventArgs e)
        {
            Localization.LanguageLoader.LoadLanguage("language_en.xaml");
            MyNotifyiconContextMenu_Reset();
        }

        private void AboutMenu_Click(object sender, RoutedEventArgs e)
        {
            showAboutWindow();
        }

        private static void showAboutWindow()
        {
            AboutWin window = new AboutWin();
            window.Show();
        }
        /// <summary>
        /// Initializes the language from the settings at startup.
        /// </summary>
        private static void initialLanguage()
        {
            // Values other than 0 or 1 load no language file.
            switch (Settings.Default.DefaultLanguage)
            {
                case 0: Localization.LanguageLoader.LoadLanguage("language_en.xaml");
                    break;
                case 1: Localization.LanguageLoader.LoadLanguage("language_de.xaml");
                    break;
            }

        }
        
        /// <summary>
        /// Hourly check the time signal, playing hour bell by clock Windows 
        /// </summary>
        private void hourly_chime()
        {

            DateTime currentHour_DateTime = System.DateTime.Now;

            // Plays only when a tick lands inside second 00 of minute 00. previous_hour stops a
            // second tick within that same second from chiming again.
            if (currentHour_DateTime.ToString("mm:ss") == "00:00")
            {
                
                // "%h" is the 12-hour value, 1 to 12. Consecutive hours always differ, so each new
                // hour passes this test once.
                if (previous_hour != System.Convert.ToInt16(currentHour_DateTime.ToString("%h")))
                {
                    System.Media.SystemSounds.Exclamation.Play();
                    previous_hour = System.Convert.ToInt16(currentHour_DateTime.ToString("%h"));
                }
            }
        }


        /// <summary>
        /// Check whether there is market opening/closing
        /// </summary>
        private void monitor_clockNotification()
        {
            // Each market is judged by the current time in its own zone against OpenTime and
            // CloseTime, which are also in that zone. On a Saturday or Sunday in that zone the
            // entry is skipped entirely, so its IsOpen and colors stay as they were.
            foreach (var item in marketInfo)
            {
                DateTime currentTime = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.Now,
                    item.Value.TimeZoneId);

                //skip weekends
                if (currentTime.DayOfWeek != System.DayOfWeek.Sunday
                    && currentTime.DayOfWeek != System.DayOfWeek.Saturday)
                {
                    // Opening needs a time strictly between open and close and a market not yet
                    // flagged. This makes the recolor and the optional message happen once per
                    // opening.
                    if (currentTime.TimeOfDay > item.Value.OpenTime.TimeOfDay)
                        if (currentTime.TimeOfDay < item.Value.CloseTime.TimeOfDay)
                            if (!item.Value.IsOpen)
                            {
                                item.Value.IsOpen = true;
                                Microsoft.Expression.Shapes.Arc tempArc = (Microsoft.Expression.Shapes.Arc)(_kZone.FindName(item.Value.ArcName));
                                tempArc.Stroke = this.FindResource("marketOpenStrok") as LinearGradientBrush;
                                tempArc.Fill = this.FindResource("gradientColorOfOpenArc") as RadialGradientBrush;

                                if (Settings.Default.ShowMarketOpen)
                                    System.Windows.MessageBox.Show(item.Value.MarketName + " " + Application.Current.Resources["Show_OpenMsg"],
                                        Application.Current.Resources["ShowMsg_Title"].ToString(), MessageBoxButton.OK,
                                MessageBoxImage.Asterisk);
                            }
                    // At exactly the open or close time, and anywhere in between, the loop moves
                    // on. Only a time outside the range can close an open market.
                    if (currentTime.TimeOfDay >= item.Value.OpenTime.TimeOfDay)
                        if (currentTime.TimeOfDay <= item.Value.CloseTime.TimeOfDay)
                            continue;
                    // The flag makes the close recolor and message happen once, on the first tick
                    // after a market goes out of hours.
                    if (item.Value.IsOpen)
                    {
                        item.Value.IsOpen = false;
                        Microsoft.Expression.Shapes.Arc tempArc = (Microsoft.Expression.Shapes.Arc)(_kZone.FindName(item.Value.ArcName));
                        tempArc.Stroke = this.FindResource("marketStrokeOfCloseArc") as LinearGradientBrush;
                        tempArc.Fill = this.FindResource("gradientColorOfCloseArc") as RadialGradientBrush;

                        if (Settings.Default.ShowMarketClose)
                            System.Windows.MessageBox.Show(item.Value.MarketName + " " + Application.Current.Resources["Show_CloseMsg"],
                                Application.Current.Resources["ShowMsg_Title"].ToString(), MessageBoxButton.OK,
                                MessageBoxImage.Asterisk);
                    }
                }
            }

        }

        /// <summary>
        /// Repaint the arcs of open and closed markets
        /// </summary>
        private void refreshArcColors()
        {
            // Uses the same zone and weekday tests as monitor_clockNotification but leaves IsOpen
            // alone, only re-resolving the brushes. The null checks skip markets whose arcs are
            // not registered.
            foreach (var item in marketInfo)
            {
                DateTime currentTime = TimeZoneInfo.ConvertTimeBySystemTimeZoneId(DateTime.Now,
                    item.Value.TimeZoneId);

                if (currentTime.TimeOfDay > item.Value.OpenTime.TimeOfDay)
                    if (currentTime.TimeOfDay < item.Value.CloseTime.TimeOfDay
                        && currentTime.DayOfWeek != System.DayOfWeek.Sunday
                        && currentTime.DayOfWeek != System.DayOfWeek.Saturday)
                    {
                        Microsoft.Expression.Shapes.Arc openArc = (Microsoft.Expression.Shapes.Arc)(_kZone.FindName(item.Value.ArcName));
                        if (openArc != null)
                        {
                            openArc.Stroke = this.FindResource("marketOpenStrok") as LinearGradientBrush;
                            openArc.Fill = this.FindResource("gradientColorOfOpenArc") as RadialGradientBrush;
                        }
                    }
                // A weekend day fails this test, so on Saturday or Sunday the arc is painted
                // closed even inside trading hours.
                if (currentTime.TimeOfDay >= item.Value.OpenTime.TimeOfDay)
                    if (currentTime.TimeOfDay <= item.Value.CloseTime.TimeOfDay
                        && currentTime.DayOfWeek != System.DayOfWeek.Sunday
                        && currentTime.DayOfWeek != System.DayOfWeek.Saturday)
                        continue;
                Microsoft.Expression.Shapes.Arc closedArc = (Microsoft.Expression.Shapes.Arc)(_kZone.FindName(item.Value.ArcName));
                if (closedArc != null)
                {
                    closedArc.Stroke = this.FindResource("marketStrokeOfCloseArc") as LinearGradientBrush;
                    closedArc.Fill = this.FindResource("gradientColorOfCloseArc") as RadialGradientBrush;
                }
            }
        }


        private void show_hand()
        {
            // 30 degrees per hour plus 0.5 per minute. For example, 14:30 gives 420 + 15 = 435
            // degrees, which is the same dial position as 75.
            hour.Angle = System.DateTime.Now.Hour * 30 + System.DateTime.Now.Minute * 0.5;
            // 6 degrees per minute and per second gives one turn every 60 units.
            minute.Angle = System.DateTime.Now.Minute * 6;
            second.Angle = System.DateTime.Now.Second * 6;
        }

        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // RestoreBounds holds the normal-state bounds, so the saved position is correct even
            // when the window closes while minimized or hidden.
            Settings.Default.ClockPosition = RestoreBounds;
            Settings.Default.Save(); 
            clockTimer.Stop();
            // Disposing the icon removes it from the tray as the window closes.
            notifyIcon.Dispose();
        }

    }
}
