/*
 * Stores a window's rectangle and maximized flag, and keeps one such record for each of several
 * common windows. Each record starts with a default when the settings object is created.
 */
using Common.Config.Attributes;
using Common.Interfaces.Enums;
using Common.Interfaces.Setup;
using Seldavex.MvvmTools.Helpers.Interfaces;
using System.Windows;

namespace Common.Config.Suite
{
    public class WindowsPosition : IWindowsPosition
    {
        #region Public functions

        /// <summary>
        /// Location and size of a window.
        /// </summary>
        public Rect Position { get; set; }
        /// <summary>
        /// True if the window is maximized.
        /// </summary>
        public bool IsMaximized { get; set; }
        #endregion
    }

    /// <summary>
    /// Remembers the last size and position of some common windows.
    /// </summary>
    [SettingFlags(SettingFlags.UserSettings)]
    public class WindowsPositionSettings : RootSettings
    {
        #region Public Functions
        /// <summary>
        /// The main window starts maximized, with a restore rectangle of 1024x768 at (10,10).
        /// </summary>
        public WindowsPosition MainWindowPosition { get; set; } = new WindowsPosition() { IsMaximized = true, Position = new Rect(10, 10, 1024, 768) };
        public WindowsPosition LogWindowPosition { get; set; } = new WindowsPosition() { Position = new Rect(5, 5, 400, 600) };
        /// <summary>
        /// Rect(default) is a rectangle at (0,0) with zero width and height, so this and the
        /// following windows start with no stored size.
        /// </summary>
        public WindowsPosition JournalWindowPosition { get; set; } = new WindowsPosition() { Position = new Rect(default) };
        public WindowsPosition MonitorVideoWindowPosition { get; set; } = new WindowsPosition() { Position = new Rect(default) };
        public WindowsPosition PatientViewPosition { get; set; } = new WindowsPosition() { Position = new Rect(default) };
        public WindowsPosition VRAClientPosition { get; set; } = new WindowsPosition() { Position = new Rect(default) };
        #endregion
    }
}
