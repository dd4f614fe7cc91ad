/*
 * Per-user settings for the GSI module that group speech-material, HLS and MHA objects, each
 * stored nested inside this object's file.
 */
using Common.Config.Attributes;
using Common.Config.TestSettings.Simulators.Hls;
using Common.Config.TestSettings.Simulators.Mha;
using Common.Config.TestSettings.Common;
using Common.Interfaces.Enums;
using Common.Interfaces.Setup;

namespace Common.Config.TestSettings.Simulators
{
    [UserSpecific]
    [SettingFlags(ModuleId.GSI, SettingFlags.HasModule)]
    public class SimSettings : RootSettings
    {
        private SpeechMaterialSettings m_speechMaterialSettings;
        private HlsSettings m_hlsSettings;
        private MhaSettings m_mhaSettings;

        [DoNotShow]
        public SpeechMaterialSettings SpeechMaterialSettings
        {
            // The getters create an object on first read, so they never return null; during
            // loading, Replace assigns a newly deserialized object through the setter instead.
            get => m_speechMaterialSettings ?? (m_speechMaterialSettings = new SpeechMaterialSettings());
            set => m_speechMaterialSettings = value;
        }
        public HlsSettings HlsSettings
        {
            get => m_hlsSettings ?? (m_hlsSettings = new HlsSettings());
            set => m_hlsSettings = value;
        }

        public MhaSettings MhaSettings { get => m_mhaSettings ?? (m_mhaSettings = new MhaSettings()); set => m_mhaSettings = value; }

    }

}
