using Common.Config.Attributes;
using Common.Interfaces.Enums;
using Common.Interfaces.Setup;
using System.Collections.Generic;
using System.Windows;

namespace Common.Config.Suite
{
    /// <summary>
    /// Printing settings.
    /// </summary>
    [AccessLevel(AccessLevel.Administrator)]
    [SettingFlags(SettingFlags.PrintServices)]
    public class PrintSettings : RootSettings
    {
        #region Private Fields

        /// <summary>
        /// Default zoom factor of the report editor, 0.75.
        /// </summary>
        private double m_editorZoom = 0.75;

        private string m_globalDefaultPrintTemplate;

        /// <summary>
        /// Null until set; ShowPageNumbers passes the null through.
        /// </summary>
        private bool? m_showPageNumbers;

        private string m_defaultPaperType;

        /// <summary>
        /// Default grid size of the report editor, 5.
        /// </summary>
        private int m_editorGrid = 5;

        /// <summary>
        /// Null until set; no default margin is given here.
        /// </summary>
        private Thickness? m_editorPageMargin;

        /// <summary>
        /// Backs BoldMacros, whose property carries its own AccessLevel attribute (Developer)
        /// besides the class's (Administrator).
        /// </summary>
        private bool m_boldMacros;
        #endregion

        #region Public Properties
        /// <summary>
        /// Path, and file name, of template to use when printing if no ModuleDefaultPrintTemplates object
        /// is defined for the module being used.
        /// </summary>
        public string GlobalDefaultPrintTemplate { get { return m_globalDefaultPrintTemplate; } set { SetProperty(value, ref m_globalDefaultPrintTemplate); } }

        /// <summary>
        /// True to print the page number of a print job, false to leave it off.
        /// </summary>
        public bool? ShowPageNumbers { get { return m_showPageNumbers; } set { SetProperty(value, ref m_showPageNumbers); } }

        /// <summary>
        /// Zoom factor of the report editor window.
        /// </summary>
        [DoNotShow]
        public double EditorWindowZoom { get { return m_editorZoom; } set { SetProperty(value, ref m_editorZoom); } }

        /// <summary>
        /// Page Margin in the report editor window.
        /// </summary>
        [DoNotShow]
        public Thickness? EditorPageMargin { get { return m_editorPageMargin; } set { SetProperty(value, ref m_editorPageMargin); } }

        /// <summary>
        /// The default paper type to use in report editor window.
        /// </summary>
        [DoNotShow]
        public string DefaultPaperType { get { return m_defaultPaperType; } set { SetProperty(value, ref m_defaultPaperType); } }

        /// <summary>
        /// Report editor grid size.
        /// </summary>
        [DoNotShow]
        public int EditorGrid { get { return m_editorGrid; } set { SetProperty(value, ref m_editorGrid); } }

        /// <summary>
        /// True to print bold macros, false to print not.
        /// </summary>
        [AccessLevel(AccessLevel.Developer, false)]
        public bool BoldMacros { get { return m_boldMacros; } set { SetProperty(value, ref m_boldMacros); } }
        #endregion

        #region Public Variables
        /// <summary>
        /// Paths, and file names, of templates to use when printing, one for each available ModuleId.
        /// </summary>
        public Dictionary<ModuleId, string> ModuleDefaultPrintTemplates { get; set; } = new Dictionary<ModuleId, string>();

        /// <summary>
        /// Stores the report editor position. Don't modify.
        /// </summary>
        [DoNotShow]
        public WindowsPosition EditorWindowPosition { get; set; } = new WindowsPosition() { Position = new Rect(340, 15, 900, 970) };
        #endregion
    }
}
