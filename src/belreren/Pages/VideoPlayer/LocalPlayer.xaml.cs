/*
 * Code-behind for a WPF player page that loads a channel list from an Xtream account or an M3U
 * source into live, movie and series grids, and slides its side playlist panel in and out. On
 * Loaded, the reload handler picks a loader by account type; the loaders fill the grids through
 * FillPlaylist and report refusals or failures by setting NotificationMessage, whose setter runs a
 * storyboard and raises PropertyChanged. The shared config singleton holds PlaylistWidth and
 * IsDigitalClock, which the constructor reads and the resize, drag and clock handlers write back.
 * A one-second timer drives the digital clock; it is started on Loaded when the clock is enabled
 * and stopped by Return on Unloaded.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using libmpv.Extensions;
using belreren.Helpers;
using belreren.M3U.Xtream;
using belreren.Models.M3UModels;
using belreren.Playlist;

namespace belreren.Pages.VideoPlayer
{
    public partial class LocalPlayer : Page, INotifyPropertyChanged
    {
        /// <summary>
        /// Ticks only while started, refreshing the clock digits once a second.
        /// </summary>
        private readonly DispatcherTimer _clockTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
        /// <summary>
        /// All four animations last 300 ms, so the panel slide, fade and tab transitions stay in
        /// step.
        /// </summary>
        private readonly Duration _thicknessDuration = TimeSpan.FromMilliseconds(300);
        private readonly Duration _translateXDuration = TimeSpan.FromMilliseconds(300);
        private readonly Duration _translateYDuration = TimeSpan.FromMilliseconds(300);
        private readonly Duration _opacityDuration = TimeSpan.FromMilliseconds(300);
        /// <summary>
        /// Both storyboards are cloned before each Begin, so these cached instances are only
        /// templates and are never run themselves.
        /// </summary>
        private readonly Storyboard _sbOpacityDown;
        private readonly Storyboard _sbOpacityUpRightArrow;
        /// <summary>
        /// Looked up once, when the field is initialised, and reused each time the playlist is
        /// hidden.
        /// </summary>
        private readonly string _playerPlaylistOffString = GetString("PlayerPlaylistOff");
        /// <summary>
        /// Both indexes start at 0, so selecting the first tab while it is already current does not
        /// animate.
        /// </summary>
        private int _tabControlCurrIndex;
        private int _tabControlPrevIndex;
        /// <summary>
        /// True between mouse-down and mouse-up on a resize grip grid; GridResizeGrip_OnMouseMove
        /// only resizes the window while it is set.
        /// </summary>
        private bool _resizeInProcess;
        private string _notificationMessage;

        public LocalPlayer()
        {
            InitializeComponent();
            DataContext = this;
            // Read after InitializeComponent so the page's XAML resources are already loaded.
            _sbOpacityDown = this.GetStoryboardResource<Storyboard>("OpacityDown");
            _sbOpacityUpRightArrow = this.GetStoryboardResource<Storyboard>("OpacityUpRightArrow");
            // Restores the last panel width that the resize handlers saved to config.
            RightPanel.Width = MainWindow.ConfigMng.Instance.PlaylistWidth;
            _clockTimer.Tick += ClockTimer_Tick;
            if (MainWindow.ConfigMng.Instance.IsDigitalClock)
            {
                // Fills the digits at once so the clock shows the current time before the first
                // tick a second later.
                ClockTimer_Tick(null, null);
                DigClock.Opacity = 1;
                _clockTimer.Start();
            }

            // Reload runs on every Loaded, so returning to the page fetches the playlist again.
            Loaded += ReloadAccountButton_Click;
            // Restarts the timer that the Unloaded handler stopped through Return.
            Loaded += delegate { if (MainWindow.ConfigMng.Instance.IsDigitalClock) _clockTimer.Start(); };
            Unloaded += delegate { Return(); };
        }

        public AccountType AccountType => MainWindow.ConfigMng.Instance.AccountType;

        /// <summary>
        /// True while the playlist panel is shown; it starts true to match the panel's initial
        /// state and becomes false only when the hide fade completes.
        /// </summary>
        public bool TogglePlaylist { get; set; } = true;

        public bool IsUserInfoOpen { get; set; }

        /// <summary>
        /// The setter does not raise PropertyChanged itself; UpdateNotificationMessage does, and
        /// only for a non-empty message.
        /// </summary>
        public string NotificationMessage
        {
            get { return _notificationMessage; }
            set
            {
                _notificationMessage = value;
                UpdateNotificationMessage();
            }
        }

        private static string GetString(string name)
        {
            return ResourceStrings.GetResourceManager().GetString(name, ResourceStrings.GetResourceCulture());
        }

        private void ClockTimer_Tick(object sender, EventArgs e)
        {
            var now = DateTime.Now;
            DigClock.Hours = now.Hour;
            DigClock.Minutes = now.Minute;
            DigClock.Seconds = now.Second;
        }

        /// <summary>
        /// Hides the panel when it is shown; otherwise collapses the show-list arrow, makes the
        /// panel visible, fades it in and slides its margin from the negative right offset left by
        /// HidePlaylist_Click back to zero.
        /// </summary>
        private void ClickTogglePlaylist()
        {
            if (TogglePlaylist)
            {
                HidePlaylist_Click(null, null);
                return;
            }

            TogglePlaylist = true;
            BorderShowList.Visibility = Visibility.Collapsed;
            RightPanel.Visibility = Visibility.Visible;
            _sbOpacityUpRightArrow.Clone().Begin(RightPanel);
            RightPanel.BeginAnimation(MarginProperty, new ThicknessAnimation { To = new Thickness(0), Duration = _thicknessDuration });
        }

        private void Return()
        {
            _clockTimer.Stop();
        }

        /// <summary>
        /// A null response or user_info also fails the auth == 1 test and counts as refused. Any
        /// exception, from the API call, FillPlaylist or GetSeriesAsync, yields ReloadFailed, and
        /// grids filled before the failure keep their new data.
        /// </summary>
        private async Task Reload_Xtream()
        {
            var config = MainWindow.ConfigMng.Instance;
            try
            {
                var client = new XtreamClient(config.Url, config.Username, config.Password);
                var playerApi = await client.GetPlayerApiAsync();
                if (playerApi?.user_info?.auth != 1)
                {
                    NotificationMessage = GetString("AccountRefused");
                    return;
                }

                await FillPlaylist(client.PlaylistUrl);
                SeriesDataGrid.ItemsSource = await client.GetSeriesAsync();
            }
            catch
            {
                NotificationMessage = GetString("ReloadFailed");
            }
        }

        /// <summary>
        /// Also used for StalkerPortal accounts, reading the playlist from the configured Url.
        /// </summary>
        private async Task Reload_M3u()
        {
            try
            {
                await FillPlaylist(MainWindow.ConfigMng.Instance.Url);
            }
            catch
            {
                NotificationMessage = GetString("ReloadFailed");
            }
        }

        /// <summary>
        /// The live grid gets every channel, and the movie grid gets those whose URL contains
        /// "/movie/", so each movie appears in both grids.
        /// </summary>
        private async Task FillPlaylist(string pathOrUrl)
        {
            var channels = await M3UReader.ReadAsync(pathOrUrl);
            LiveDataGrid.ItemsSource = channels;
            VodDataGrid.ItemsSource = channels.Where(channel => channel.Url.Contains("/movie/")).ToList();
        }

        private void PlaylistButton_Click(object sender, RoutedEventArgs e)
        {
            ClickTogglePlaylist();
        }

        private void DigitalClockButton_Click(object sender, RoutedEventArgs e)
        {
            // Flips the persisted setting first; the branches below then act on the new value.
            MainWindow.ConfigMng.Instance.IsDigitalClock = !MainWindow.ConfigMng.Instance.IsDigitalClock;

            if (MainWindow.ConfigMng.Instance.IsDigitalClock)
            {
                // With the clock shown, the recording indicators move down 40 px (55 to 95 and 120
                // to 160) to clear it; hiding the clock moves them back up whether or not
                // recording is on.
                if (RecStart.IsChecked)
                {
                    RecordingPulse.Margin = new Thickness(0, 95, 30, 0);
                    RecRemaining.Margin = new Thickness(0, 160, 30, 0);
                }

                var dtm = DateTime.Now;
                // Starts hidden; the ShowDigitalClock storyboard begun below is applied to it.
                DigClock.Opacity = 0;
                DigClock.Hours = dtm.Hour;
                DigClock.Minutes = dtm.Minute;
                DigClock.Seconds = dtm.Second;
                _clockTimer.Start();
                this.GetStoryboardResource<Storyboard>("ShowDigitalClock").Clone().Begin(DigClock);
            }
            else
            {
                _clockTimer.Stop();
                this.GetStoryboardResource<Storyboard>("HideDigitalClock").Clone().Begin(DigClock);
                RecordingPulse.Margin = new Thickness(0, 55, 30, 0);
                RecRemaining.Margin = new Thickness(0, 120, 30, 0);
            }
        }

        /// <summary>
        /// Attached both to the reload button and to Loaded; account types other than the three
        /// listed do nothing.
        /// </summary>
        private async void ReloadAccountButton_Click(object sender, RoutedEventArgs e)
        {
            switch (AccountType)
            {
                case AccountType.Xtream:
                    await Reload_Xtream();
                    break;

                case AccountType.M3U:
                case AccountType.StalkerPortal:
                    await Reload_M3u();
                    break;
            }
        }

        private void HidePlaylist_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The fade and the margin slide run together. Only when the fade completes is the
                // panel collapsed and the flag cleared; the show-list arrow is faded and slid in
                // only if the bottom bar is visible.
                var sb = _sbOpacityDown.Clone();
                sb.Completed += delegate
                {
                    RightPanel.Visibility = Visibility.Collapsed;
                    TogglePlaylist = false;
                    if (BottomBar.Opacity > 0)
                    {
                        var sbShowList = _sbOpacityUpRightArrow.Clone();
                        BorderShowList.Visibility = Visibility.Visible;
                        sbShowList.Begin(BorderShowList);
                        var anim = new ThicknessAnimation
                        {
                            To = new Thickness(0, 0, 0, 0),
                            Duration = _thicknessDuration
                        };
                        BorderShowList.BeginAnimation(MarginProperty, anim);
                    }
                };
                sb.Begin(RightPanel);

                // Evaluates to minus the playlist width; e.g. width 300 gives 300 - 600 = -300, a
                // right margin that pushes the panel fully off the page edge.
                var to = MainWindow.ConfigMng.Instance.PlaylistWidth - MainWindow.ConfigMng.Instance.PlaylistWidth * 2;
                var showListAnim = new ThicknessAnimation { To = new Thickness(0, 0, to, 0), Duration = _thicknessDuration };
                RightPanel.BeginAnimation(MarginProperty, showListAnim);

                NotificationMessage = _playerPlaylistOffString;
                // Returns keyboard focus to the player page after the panel is dismissed.
                PlayerPage.Focus();
            }
            catch
            {
                // ignored
            }
        }

        private void PlaylistTabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            _tabControlCurrIndex = ((TabControl)sender).SelectedIndex;
            // Animates only on a real change of tab; an index beyond 3 just updates the previous
            // index.
            if (_tabControlPrevIndex != _tabControlCurrIndex)
            {
                switch (_tabControlCurrIndex)
                {
                    case 0:
                        AnimationTabItem(LiveDataGrid);
                        break;

                    case 1:
                        AnimationTabItem(VodDataGrid);
                        break;

                    case 2:
                        AnimationTabItem(SeriesDataGrid);
                        break;

                    case 3:
                        AnimationTabItem(FavoriteDataGrid);
                        break;
                }

                _tabControlPrevIndex = _tabControlCurrIndex;
            }
        }

        /// <summary>
        /// Slides the element in from 300 px to the right while fading it from 0 to 1 over 300 ms.
        /// The Y animation runs from 0 to 0, holding Y at zero. Each call installs a new
        /// TranslateTransform, replacing the element's current RenderTransform; a null element is
        /// skipped.
        /// </summary>
        private void AnimationTabItem(UIElement element)
        {
            if (element != null)
            {
                var translateXAnimation = new DoubleAnimation
                {
                    From = 300,
                    To = 0,
                    Duration = _translateXDuration,
                };

                var translateYAnimation = new DoubleAnimation
                {
                    From = 0,
                    To = 0,
                    Duration = _translateYDuration,
                };

                var opacityAnimation = new DoubleAnimation
                {
                    From = 0,
                    To = 1,
                    Duration = _opacityDuration
                };

                var translateTransform = new TranslateTransform();
                element.BeginAnimation(OpacityProperty, opacityAnimation);
                translateTransform.BeginAnimation(TranslateTransform.XProperty, translateXAnimation);
                translateTransform.BeginAnimation(TranslateTransform.YProperty, translateYAnimation);
                element.RenderTransform = translateTransform;
            }
        }

        private void LocalPlayer_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            var newWidth = e.NewSize.Width;

            // Below 770 px the play controls get a right margin of a tenth of the width, e.g. 600
            // gives 60. Buttons then collapse at falling thresholds: at 600 the timetable and
            // repeat buttons hide while mute, record and volume stay; the timetable button also
            // appears only for Xtream accounts.
            PlayStackPanel.Margin = newWidth < 770 ? new Thickness(0, 0, newWidth / 10, 10) : new Thickness(0, 0, 0, 10);
            TimeTableButton.Visibility = newWidth < 700 || AccountType != AccountType.Xtream ? Visibility.Collapsed : Visibility.Visible;
            RepeatButton.Visibility = newWidth < 640 ? Visibility.Collapsed : Visibility.Visible;
            RecButton.Visibility = newWidth < 555 ? Visibility.Collapsed : Visibility.Visible;
            EqualizerButton.Visibility = newWidth < 475 ? Visibility.Collapsed : Visibility.Visible;
            AlwaysTopIcon.Visibility = newWidth < 395 ? Visibility.Collapsed : Visibility.Visible;
            FullscreenButton.Visibility = newWidth < 305 ? Visibility.Collapsed : Visibility.Visible;
            MuteButton.Visibility = newWidth < 590 ? Visibility.Collapsed : Visibility.Visible;
            VolumeSlider.Visibility = newWidth < 495 ? Visibility.Collapsed : Visibility.Visible;

            // Keeps at least 100 px of page beside the panel, shrinking it and saving the clamped
            // width to config.
            if (RightPanel.Width > ActualWidth - 100)
            {
                var newSize = ActualWidth - 100;
                RightPanel.Width = newSize;
                MainWindow.ConfigMng.Instance.PlaylistWidth = newSize;
            }
        }

        private void LeftSizeGrip_OnDragDelta(object sender, System.Windows.Controls.Primitives.DragDeltaEventArgs e)
        {
            try
            {
                // The grip sits on the panel's left edge, so dragging left (a negative change)
                // widens it; e.g. width 300 and change -20 gives 320, clamped to the panel's
                // MinWidth and MaxWidth.
                var newWidth = Math.Min(Math.Max(RightPanel.MinWidth, RightPanel.ActualWidth - e.HorizontalChange), RightPanel.MaxWidth);

                // A drag that would leave less than 100 px of page is dropped entirely rather than
                // clamped.
                if (newWidth > ActualWidth - 100) return;
                RightPanel.Width = newWidth;
                MainWindow.ConfigMng.Instance.PlaylistWidth = newWidth;
            }
            catch
            {
                // ignored
            }
        }

        ~LocalPlayer()
        {
            Return();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        //Mouse resize grip capture
        private void GridResizeGrip_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Capturing the mouse keeps move and button-up events coming to the grip after the
            // pointer leaves it.
            if (sender is Grid grid)
            {
                _resizeInProcess = true;
                grid.CaptureMouse();
            }
        }

        private void GridResizeGrip_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (sender is Grid grid)
            {
                _resizeInProcess = false;
                grid.ReleaseMouseCapture();
            }
        }

        private void GridResizeGrip_OnMouseMove(object sender, MouseEventArgs e)
        {
            if (_resizeInProcess)
            {
                if (sender is Grid grid)
                {
                    // Sizes the main window so its right and bottom edges follow the pointer plus
                    // a 5 px margin; the window size is only set for pointer coordinates above
                    // zero.
                    var mouse = e.GetPosition(MainWindow.Instance);
                    var width = mouse.X;
                    var height = mouse.Y;
                    grid.CaptureMouse();
                    
                    width += 5;
                    if (width > 5)
                    {
                        MainWindow.Instance.Width = width;
                    }

                    height += 5;
                    if (height > 5)
                    {
                        MainWindow.Instance.Height = height;
                    }
                }
            }
        }

        /// <summary>
        /// An empty or null message just hides the notification at once, without a storyboard or
        /// change notification.
        /// </summary>
        private void UpdateNotificationMessage()
        {
            if (_notificationMessage.IsNullOrEmpty())
            {
                NotificationPlayerInfo.Opacity = 0;
                return;
            }

            // Picks the start or end location storyboard by the IsUserInfoOpen flag.
            if (IsUserInfoOpen)
                this.GetStoryboardResource<Storyboard>("LocationPlayerInfoStart").Begin(NotificationPlayerInfo);
            else
                this.GetStoryboardResource<Storyboard>("LocationPlayerInfoEnd").Begin(NotificationPlayerInfo);

            // Raised last so bound text updates after the storyboard has begun.
            RaisePropertyChanged("NotificationMessage");
        }
    }
}
