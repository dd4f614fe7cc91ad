/*
 * Settings for the VORTEX module. They are not marked UserSpecific, so one file in the common
 * settings folder serves every user. The two device entries are created on first read, and the
 * quality values start at 92 and -1 unless the JSON sets them.
 */
using Common.Config.Attributes;
using Common.Interfaces.Enums;
using Common.Interfaces.Setup;


namespace Common.Config.TestSettings.Vo
{
    [SettingFlags(ModuleId.VORTEX, SettingFlags.HasModule)]
    public class VoSettings : RootSettings
    {
        private VoDeviceSetting m_mainSetting;
        private VoDeviceSetting m_secondarySetting;
        private bool m_showVideoCapture;
        private int m_jpegQuality = 92;
        private int m_videoQuality = -1;
        /// <summary>
        /// A null loaded or assigned here is replaced by a new empty device on the next read.
        /// </summary>
        public VoDeviceSetting MainSetting { get => m_mainSetting ?? (m_mainSetting = new VoDeviceSetting()); set => SetProperty(value, ref m_mainSetting); }
        public VoDeviceSetting SecondarySetting { get => m_secondarySetting ?? (m_secondarySetting = new VoDeviceSetting()); set => SetProperty(value, ref m_secondarySetting); }

        /// <summary>
        /// Settings.GetAccessLevel reads AccessLevelAttribute from the class, not from properties
        /// such as this one.
        /// </summary>
        [AccessLevel(AccessLevel.Admin, false)]
        [Label("ShowVideoCapture_Desc")]
        public bool ShowVideoCapture
        {
            get => m_showVideoCapture;
            set => SetProperty(value, ref m_showVideoCapture);
        }

        [AvailableValuesRange(50, 100, 1)]
        [AccessLevel(AccessLevel.Admin, false)]
        public int JpeqQuality
        {
            get => m_jpegQuality;
            set => SetProperty(value, ref m_jpegQuality);
        }
        [AvailableValuesList(-1, 0, 1, 2, 3, 75, 80, 85, 90)]
        [View(ViewType.ComboBox)]
        [AccessLevel(AccessLevel.Tech, false)]
        public int VideoQuality { get => m_videoQuality; set => SetProperty(value, ref m_videoQuality); }

    }

}
