/*
 * Holds the view toggles and target levels for this test. The target list is repaired at two
 * points: the getter lazily rebuilds the defaults when the field is null, and OnDeserialized
 * strips zero entries after loading. Because the getter covers null, the deserialization hook only
 * needs to handle a list that exists.
 */
using Common.Config.Attributes;
using Common.Interfaces.Enums;
using Seldavex.MvvmTools.Collections;
using Seldavex.MvvmTools.Collections.Interfaces;
using Newtonsoft.Json;

namespace Common.Config.TestSettings.Rem.ReXr
{
    public class ReigSettings : Settings, IRemTargetOverlaySettings, IRemReurOverlaySettings
    {
        bool m_showReur = true;
        bool m_showTargets = true;
        bool m_showTargetForCurrentLevel;
        /// <summary>
        /// Defaults to 50, 65 and 80, the same values the getter falls back to.
        /// </summary>
        IObservableCollection<int>? m_targetLevels = new ObservableCollection<int> { 50, 65, 80 };

        [Group(GroupNames.VIEW_GROUP)]
        [Label(nameof(Strings.ShowReur_Desc))]
        public bool ShowReur
        {
            get => m_showReur;
            set => SetProperty(value, ref m_showReur);
        }

        [Group(GroupNames.VIEW_GROUP)]
        [Label(nameof(Strings.ShowTarget_Desc))]
        public bool ShowTargets
        {
            get => m_showTargets;
            set => SetProperty(value, ref m_showTargets);
        }

        [Group(GroupNames.VIEW_GROUP)]
        [Label(nameof(Strings.ShowTargetForCurrentLevel_Desc))]
        public bool ShowTargetForCurrentLevel
        {
            get => m_showTargetForCurrentLevel;
            set => SetProperty(value, ref m_showTargetForCurrentLevel);
        }

        /// <summary>
        /// Values from -10 to 120 are allowed. Unlike the other properties here it has no Group
        /// attribute.
        /// </summary>
        [View(ViewType.IntList, -10, 120)]
        [Label(nameof(Strings.TargetLevels_Desc))]
        public IObservableCollection<int> TargetLevels
        {
            // The null-coalescing assignment stores a fresh default list the first time the field
            // is read as null, so this getter does not return null.
            get => m_targetLevels ??= new ObservableCollection<int> { 50, 65, 80 };
            set => SetProperty(value, ref m_targetLevels);
        }

        [System.Runtime.Serialization.OnDeserialized]
        internal void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            // The null-conditional call skips a null list, which the getter fills later; for a
            // list such as 50, 0, 80 the zero is removed, leaving 50, 80.
            m_targetLevels?.RemoveAll(l => l == 0);
        }
    }
}
