/*
 * Holds two string settings, LastSpeechMaterialName and LastPlaylistName. Both are null until set,
 * and each is stored through the base SetProperty helper like the other settings.
 */
namespace Common.Config.TestSettings.Common
{
    public class SpeechMaterialSettings : Settings
    {
        public string LastSpeechMaterialName
        {
            get => m_lastSpeechMaterialName;
            set => SetProperty(value, ref m_lastSpeechMaterialName);
        }
        public string LastPlaylistName
        {
            get => m_lastPlaylistName;
            set => SetProperty(value, ref m_lastPlaylistName);
        }
        private string m_lastSpeechMaterialName;
        private string m_lastPlaylistName;
    }
}
