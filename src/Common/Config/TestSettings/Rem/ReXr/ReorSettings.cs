/*
 * Holds the default curve unit, limited to REART or REAR and starting at REART, and a REUR overlay
 * toggle that starts on; both setters use the inherited SetProperty.
 */
using Common.Config.Attributes;
using Common.Interfaces.Enums;

namespace Common.Config.TestSettings.Rem.ReXr
{
    public class ReorSettings : Settings, IRemReurOverlaySettings
    {
        private RemCurveType m_defaultRemCurveType = RemCurveType.REART;
        private bool m_showReur = true;

        [Group(GroupNames.VIEW_GROUP)]
        [AvailableValuesList(RemCurveType.REART, RemCurveType.REAR)]
        [Label(nameof(Strings.DefaultUnit_Desc))]
        public RemCurveType DefaultRemCurveType
        {
            get => m_defaultRemCurveType;
            set => SetProperty(value, ref m_defaultRemCurveType);

        }

        [Group(GroupNames.VIEW_GROUP)]
        [Label(nameof(Strings.ShowReur_Desc))]
        public bool ShowReur
        {
            get => m_showReur;
            set => SetProperty(value, ref m_showReur);
        }
    }
}
