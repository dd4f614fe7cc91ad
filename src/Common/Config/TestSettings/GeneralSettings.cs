/*
 * Per-user view options stored with the other user-specific settings, under a ".json" name when
 * the user has no decryptor. The right ear is selected by default and both switches are on by
 * default.
 */
using Common.Config.Attributes;
using Common.Interfaces.Enums;
using Common.Interfaces.Setup;

namespace Common.Config.TestSettings
{
    [UserSpecific]
    [SettingFlags(SettingFlags.PostProcessResults)]
    public class GeneralSettings : RootSettings
    {
        /// <summary>
        /// Field initializers are the defaults kept when neither the default file nor the saved
        /// file sets a property, because PopulateObject touches only the keys present.
        /// </summary>
        private bool m_switchDualGraphs = true;
        private Earside m_defaultEarside = Earside.Right;
        private bool m_helpTopmost = true;
        [Group("View_Group")]
        [AvailableValuesList(Earside.Left, Earside.Right)]
        [Label("DefaultEarside_Desc")]
        public Earside DefaultEarside
        {
            get => m_defaultEarside;
            set => SetProperty(value, ref m_defaultEarside);
        }

        [Group("View_Group")]
        [Label("SwitchDualGraphs_Desc")]
        public bool SwitchDualGraphs
        {
            get => m_switchDualGraphs;
            set => SetProperty(value, ref m_switchDualGraphs);
        }

        [Group("View_Group")]
        [Label("HelpTopmost_Desc")]
        public bool HelpTopmost
        {
            get => m_helpTopmost;
            set => SetProperty(value, ref m_helpTopmost);
        }

    }
}
