/*
 * Holds the top-level Impedance settings: a device name and two child objects that are created on
 * first read. After deserialization, an empty shown-test list is refilled from GetDefaultTests.
 * GetConverters returns a cached converter array for the TestId collection. All three properties
 * carry DoNotShow.
 */
using System.Runtime.Serialization;
using Common.Config.Attributes;
using Common.Config.Helpers;
using Common.Config.TestSettings.Common;
using Common.SuiteTools;
using Common.Interfaces.Enums;
using Seldavex.MvvmTools.Collections;
using Seldavex.MvvmTools.Collections.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Common.Config.TestSettings.Impedance
{
    [UserSpecific, SettingFlags(ModuleId.Impedance, Interfaces.Setup.SettingFlags.TopSetting)]
    public class ImpSettings : RootSettings
    {
        private string m_device;
        private ShownTestSettings m_shownTestSettings;
        private TympSettings m_tympSettings;
        private JsonConverter[] m_converters;

        /// <summary>
        /// Gets the tymp device name
        /// </summary>
        [Label("TympDevice_Desc"), DoNotShow, View(ViewType.ComboBox), Group("Hardware_Group")]
        public string Device
        {
            get { return m_device; }
            set { SetProperty(value, ref m_device); }
        }

        [DoNotShow]
        public ShownTestSettings ShownTestSettings
        {
            get { return m_shownTestSettings ?? (m_shownTestSettings = new ShownTestSettings(GetDefaultTests())); }
            set { m_shownTestSettings = value; }
        }

        [DoNotShow]
        public TympSettings TympSettings
        {
            get { return m_tympSettings ?? (m_tympSettings = new TympSettings()); }
            set { m_tympSettings = value; }
        }

        /// <summary>
        /// Allocates a new array on every call, holding Impedance then Reflex in that order.
        /// </summary>
        internal TestId[] GetDefaultTests()
        {
            return new[] { TestId.Impedance, TestId.Reflex };
        }

        /// <summary>
        /// Runs after Newtonsoft.Json fills the object. Only an empty TestsToShow is refilled, and
        /// if ShownTestSettings is missing its getter first builds it from the defaults.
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
            // Cached on the first call, so later calls return the same array.
            return m_converters ?? (m_converters = new[]
            {
                new JsonGenericTypeConverter<IObservableCollection<TestId>, ObservableCollection<TestId>>()
            });
        }
    }
}
