/*
 * Code behind the main window: it holds the app-wide config manager and the current window, and
 * saves the config when the window closes.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using belreren.Helpers;

namespace belreren
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Created once, for config.json in the application's base directory, when the type is
        /// first used.
        /// </summary>
        public static ConfigMng ConfigMng { get; } = new ConfigMng(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "config.json"));

        public static MainWindow Instance { get; private set; }

        public MainWindow()
        {
            // Set before InitializeComponent, so Instance already points here while the XAML
            // loads.
            Instance = this;
            InitializeComponent();
        }

        private void MainWindow_OnClosing(object sender, CancelEventArgs e)
        {
            ConfigMng.Save();
        }
    }
}
