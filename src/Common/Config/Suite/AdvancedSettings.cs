/*
 * Declares the general and GUI options in the advanced settings group. Each property stores its
 * value in a backing field and assigns through the inherited SetProperty, and the attributes
 * describe how the settings editor groups, labels and restricts each option.
 */
using Common.Config.Attributes;
using Common.Interfaces.Enums;

namespace Common.Config.Suite
{
    /// <summary>
    /// The class-level AccessLevel attribute repeats the ReadOnlyEngineer level that each property
    /// also declares individually.
    /// </summary>
    [AccessLevel(AccessLevel.ReadOnlyEngineer, true)]
    public class AdvancedSettings : Settings
    {
        /// <summary>
        /// Defaults to a 10-second backup interval; per the label, a value of 0 turns recovery
        /// backups off.
        /// </summary>
        private int m_recoveryTimeSeconds = 10;
        private bool m_checkForUpdates = true;

        #region Properties

        /// <summary>
        /// Time in seconds between backup files
        /// </summary>
        [Group("General")]
        [Label("Recovery Time (seconds, 0 to disable)")]
        [AccessLevel(AccessLevel.ReadOnlyEngineer, true)]
        [View(Attributes.ViewType.Slider, 0, 60, 1)]
        public int RecoveryBackupTimeSeconds { get => m_recoveryTimeSeconds; set => SetProperty(value, ref m_recoveryTimeSeconds); }

        /// <summary>
        /// Whether to check for updates
        /// </summary>
        [Group("General")]
        [Label("Check for Updates")]
        [AccessLevel(AccessLevel.ReadOnlyEngineer, true)]
        public bool CheckForUpdates { get => m_checkForUpdates; set => SetProperty(value, ref m_checkForUpdates); }

        /// <summary>
        /// Consumes the mouse click event that initiated a selected object
        /// </summary>
        [Group("GUI")]
        [Label("Consume Mouse Click on Plot Selection")]
        [AccessLevel(AccessLevel.ReadOnlyEngineer, true)]
        public bool ConsumePlotSelectionMouseClick
        {
            get => m_consumeSelectionMouseClick;
            set => SetProperty(value, ref m_consumeSelectionMouseClick);
        }
        /// <summary>
        /// Declared after its property and never initialised, so plot-selection clicks are not
        /// consumed unless the setting is switched on.
        /// </summary>
        private bool m_consumeSelectionMouseClick;

        #endregion
    }
}
