/*
 * Holds a KEMAR overlay toggle that starts on and a default curve unit limited to REART or REAR
 * and starting at REART; both setters go through the inherited SetProperty.
 */
using Common.Config.Attributes;
using Common.Interfaces.Enums;

namespace Common.Config.TestSettings.Rem.ReXr
{
    public class ReurSettings : Settings, IRemKemarOverlaySettings
    {
        private bool m_showKemar = true;

        private RemCurveType m_defaultRemCurveType = RemCurveType.REART;

        [Group(GroupNames.VIEW_GROUP)]
        [Label(nameof(Strings.ShowKemar_Desc))]
        public bool ShowKemar
        {
            get => m_showKemar;
            set => SetProperty(value, ref m_showKemar);
        }

        [Group(GroupNames.VIEW_GROUP)]
        [AvailableValuesList(RemCurveType.REART, RemCurveType.REAR)]
        [Label(nameof(Strings.DefaultUnit_Desc))]
        public RemCurveType DefaultRemCurveType
        {
            get => m_defaultRemCurveType;
            set => SetProperty(value, ref m_defaultRemCurveType);
        }
    }
}
