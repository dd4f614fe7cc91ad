/*
 * Holds the options for one test: a default level picked from 80, 85 or 90, a run count from 1 to
 * 5 in steps of 1, and two view toggles for the threshold and UCL curves. Each setter passes the
 * new value to the inherited SetProperty. The attributes give the settings view the group, label
 * and control type for each property.
 */
using Common.Config.Attributes;
using Common.Interfaces.Enums;

namespace Common.Config.TestSettings.Rem.Mpo
{
    public class MpoSettings : Settings, IRemThresholdOverlaySettings
    {
        /// <summary>
        /// Starts false, so the threshold curve is hidden until the user turns it on, while
        /// m_showUcl below starts true.
        /// </summary>
        bool m_showHearingThreshold;

        private int m_defaultLevel = 90;
        private int m_runCount = 2;
        bool m_showUcl = true;

        [Group(GroupNames.MPO_GROUP)]
        [Label(nameof(Strings.DefaultLevel_Desc))]
        [AvailableValuesList(80, 85, 90)]
        [View(ViewType.ListRadioButton)]
        public int DefaultLevel
        {
            get => m_defaultLevel;
            set => SetProperty(value, ref m_defaultLevel);
        }

        [Group(GroupNames.MPO_GROUP)]
        [Label(nameof(Strings.RunCount_Desc))]
        [AvailableValuesRange(1,5,1)]
        [View(ViewType.ListRadioButton)]
        public int RunCount
        {
            get => m_runCount;
            set => SetProperty(value, ref m_runCount);
        }

        [Group(GroupNames.VIEW_GROUP)]
        [Label(nameof(Strings.ShowThresholdLevel_Desc))]
        public bool ShowThreshold
        {
            // The public name ShowThreshold is backed by m_showHearingThreshold, so the property
            // name and the field name differ.
            get => m_showHearingThreshold;
            set => SetProperty(value, ref m_showHearingThreshold);
        }
        
        [Group(GroupNames.VIEW_GROUP)]
        [Label(nameof(Strings.ShowUcl_Desc))]
        public bool ShowUcl
        {
            get => m_showUcl;
            set => SetProperty(value, ref m_showUcl);
        }
    }
}
