/*
 * Holds the top-level Hit settings as a tree of child setting objects. Each child is kept in a
 * private field, and its getter builds it on first read while that field is null. After
 * Newtonsoft.Json loads the object, OnDeserialized puts the default tests into an empty shown-test
 * list. GetConverters returns one cached converter array whose type arguments cover the TestId
 * collection.
 */
using Common.Config.Attributes;
using Common.Config.Helpers;
using Common.Config.TestSettings.Common;
using Common.SuiteTools;
using Common.Interfaces.Enums;
using Seldavex.MvvmTools.Collections;
using Seldavex.MvvmTools.Collections.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;
using Common.Config.TestSettings.Hit.Common;

namespace Common.Config.TestSettings.Hit
{
    [UserSpecific, SettingFlags(ModuleId.Hit, Interfaces.Setup.SettingFlags.TopSetting)]
    public partial class HitSettings : RootSettings
    {
        /// <summary>
        /// Backing fields for the child settings. Null means the child has not been read yet or was
        /// assigned null, and the matching getter then creates a fresh default instance.
        /// </summary>
        private GeneralHitSettings m_generalHitSettings;
        private MeasurementSettings m_measurementSettings;
        private MeasurementSettings m_fittingMeasurementSettings;
        private HitSignalSettings m_hitSignalSettings;
        private ShownTestSettings m_shownTestSettings;
        private HitTestSettings m_hitTestSettings;
        private HitFittingSettings m_hitFittingSettings;
        private HearingAidSettings m_hearingAidSettings;
        private JsonConverter[] m_converters;

        public GeneralHitSettings GeneralHitSettings
        {
            get { return m_generalHitSettings ?? (m_generalHitSettings = new GeneralHitSettings()); }
            set { m_generalHitSettings = value; }
        }

        public MeasurementSettings MeasurementSettings
        {
            get { return m_measurementSettings ?? (m_measurementSettings = new MeasurementSettings()
            {
                OctaveBands = 24
            }); }
            set {  m_measurementSettings = value; }
        }
        /// <summary>
        /// Same type as MeasurementSettings but a separate instance, so the two never share state.
        /// Their lazy defaults differ only in OctaveBands, 3 here against 24 above.
        /// </summary>
        public MeasurementSettings FittingMeasurementSettings
        {
            get { return m_fittingMeasurementSettings ?? (m_fittingMeasurementSettings = new MeasurementSettings
            {
                OctaveBands = 3
            }); }
            set { m_fittingMeasurementSettings = value; }
        }
        public HitSignalSettings HitSignalSettings
        {
            get { return m_hitSignalSettings ?? (m_hitSignalSettings = new HitSignalSettings()); }
            set { m_hitSignalSettings = value; }
        }

        /// <summary>
        /// Gets/sets the tests that should be shown for the module
        /// </summary>
        public ShownTestSettings ShownTestSettings
        {
            // The list is seeded with GetDefaultTests() only on the first read while the field is
            // null. An assigned or deserialized instance is returned as it is.
            get { return m_shownTestSettings ?? (m_shownTestSettings = new ShownTestSettings(GetDefaultTests())); }
            set { m_shownTestSettings = value; }
        }

        public HitTestSettings HitTestSettings
        {
            get { return m_hitTestSettings ?? (m_hitTestSettings = new HitTestSettings()); }
            set { m_hitTestSettings = value; }
        }

        /// <summary>
        /// Gets/sets the hearing aid settings
        /// </summary>
        public HearingAidSettings HearingAidSettings
        {
            get { return m_hearingAidSettings ?? (m_hearingAidSettings = new HearingAidSettings()); }
            set { m_hearingAidSettings = value; }
        }

        /// <summary>
        /// Gets/sets the fitting settings for hit
        /// </summary>
        public HitFittingSettings HitFittingSettings
        {
            get { return m_hitFittingSettings ?? (m_hitFittingSettings = new HitFittingSettings()); }
            set { m_hitFittingSettings = value; }
        }

        /// <summary>
        /// Newtonsoft.Json calls this after populating the object. Reading ShownTestSettings here
        /// builds it from the defaults if the JSON had none. A stored but empty TestsToShow is
        /// refilled, while a non-empty list is left alone, so defaults are never appended to
        /// existing choices.
        /// </summary>
        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            if (ShownTestSettings.TestsToShow.Count == 0)
            {
                ShownTestSettings.TestsToShow.AddRange(GetDefaultTests());
            }
        }

        public override JsonConverter[] GetConverters()
        {
            // Built once and cached, so every later call returns the same array instance. The
            // converter's type arguments pair IObservableCollection<TestId> with
            // ObservableCollection<TestId>.
            return m_converters ?? (m_converters = new[]
            {
                new JsonGenericTypeConverter<IObservableCollection<TestId>, ObservableCollection<TestId>>(), 
            });
        }
    }
}
