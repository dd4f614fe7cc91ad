/*
 * Holds the view toggles, default curve unit and target levels for this test, and repairs the
 * target level list after JSON loading. The setters go through the inherited SetProperty.
 * OnDeserialized runs after the serializer has filled the fields, so it sees whatever the stored
 * file held, including a null or partly zero list.
 */
using Common.Config.Attributes;
using Common.Config.TestSettings.Common;
using Common.Interfaces.Enums;
using Seldavex.MvvmTools.Collections;
using Seldavex.MvvmTools.Collections.Interfaces;
using Newtonsoft.Json;

namespace Common.Config.TestSettings.Rem.ReXr
{
    public class RearSettings : Settings, IRemTargetOverlaySettings, IRemThresholdOverlaySettings, IRemMpoOverlaySettings
    {
        /// <summary>
        /// Targets, threshold and UCL start visible; MPO and the current-level target start hidden.
        /// </summary>
        bool m_showTargets = true;
        bool m_showHearingThreshold = true;
        bool m_showUcl = true;
        bool m_showMpo;
        bool m_showTargetForCurrentLevel;

        RemCurveType m_defaultRemCurveType = RemCurveType.REART;
        /// <summary>
        /// Defaults to 50, 65 and 80; it is nullable because a loaded file can leave it null, which
        /// OnDeserialized then repairs.
        /// </summary>
        IObservableCollection<int>? m_targetLevels = new ObservableCollection<int> { 50, 65, 80 };

        [Group(GroupNames.VIEW_GROUP)]
        [Label(nameof(Strings.ShowTarget_Desc))]
        public bool ShowTargets
        {
            get => m_showTargets;
            set => SetProperty(value, ref m_showTargets);
        }

        [Group(GroupNames.VIEW_GROUP)]
        [Label(nameof(Strings.ShowThresholdLevel_Desc))]
        public bool ShowThreshold
        {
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

        [Group(GroupNames.VIEW_GROUP)]
        [Label(nameof(Strings.ShowMPO))]
        public bool ShowMpo
        {
            get => m_showMpo;
            set => SetProperty(value, ref m_showMpo);
        }

        [Group(GroupNames.VIEW_GROUP)]
        [Label(nameof(Strings.ShowTargetForCurrentLevel_Desc))]
        public bool ShowTargetForCurrentLevel
        {
            get => m_showTargetForCurrentLevel;
            set => SetProperty(value, ref m_showTargetForCurrentLevel);
        }

        [Group(GroupNames.VIEW_GROUP)]
        [Label(nameof(Strings.DefaultUnit_Desc))]
        [AvailableValuesList(RemCurveType.REART, RemCurveType.REAR)]
        public RemCurveType DefaultRemCurveType
        {
            get => m_defaultRemCurveType;
            set => SetProperty(value, ref m_defaultRemCurveType);
        }

        [Group("Targets_Group")]
        [View(ViewType.IntList, -10, 120)]
        [Label(nameof(Strings.TargetLevels_Desc))]
        public IObservableCollection<int> TargetLevels
        {
            // Returns the field as it is, so a null assigned through the setter after loading is
            // passed on to callers.
            get => m_targetLevels;
            set => SetProperty(value, ref m_targetLevels);
        }
        
        [System.Runtime.Serialization.OnDeserialized]
        internal void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            // A missing or null list is replaced by the same defaults as the field initializer,
            // 50, 65 and 80.
            if (m_targetLevels == null)
            {
                m_targetLevels = new ObservableCollection<int> { 50, 65, 80 };
            }
            else
            {
                // Zero entries are dropped, so a stored list of 0, 65, 0, 80 becomes 65, 80. An
                // empty list stays empty and does not get the defaults.
                m_targetLevels.RemoveAll(l => l == 0);
            }
        }
    }
}
