/*
 * Holds the tinnitus test's threshold offset, an integer defaulting to 10, shown as a slider and
 * stored through the base SetProperty helper.
 */
using Common.Config.Attributes;

namespace Common.Config.TestSettings.Aud
{
    public class TinnitusSettings : Settings
    {
        private int m_thresholdOffset = 10;

        [Label("ThresholdOffset")]
        [View(ViewType.Slider, 0, 40, 1, 5, false)]
        public int ThresholdOffset
        {
            get => m_thresholdOffset;
            set => SetProperty(value, ref m_thresholdOffset);
        }
    }
}
