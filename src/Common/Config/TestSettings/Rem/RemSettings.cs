/*
 * Serves as the root settings object for this module, grouping one sub-settings object per test or
 * area under a single JSON document. Each sub-settings property lazily creates a default instance
 * when nothing was loaded for it, so callers get an object even from an older or partial file.
 * Loading runs two hooks. The obsolete FittingSettings property is read but not written back, and
 * copies its content toward the separately stored FittingSettings while that file does not yet
 * exist. OnDeserialized refills an empty shown-test list with the defaults. GetConverters supplies
 * the converter needed to read interface-typed TestId collections.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Common.Config.Attributes;
using Common.Config.TestSettings.Common;
using Common.Config.TestSettings.Rem.Common;
using Common.Config.TestSettings.Rem.Fitting;
using Common.Config.TestSettings.Rem.Lsm;
using Common.Config.TestSettings.Rem.Mpo;
using Common.Config.TestSettings.Rem.Recd;
using Common.Config.TestSettings.Rem.ReXr;
using Common.Interfaces.Enums;
using Common.Interfaces.Setup;
using Common.SuiteTools;
using Seldavex.MvvmTools.Collections;
using Seldavex.MvvmTools.Collections.Interfaces;
using Seldavex.MvvmTools.Helpers.Implementations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;


namespace Common.Config.TestSettings.Rem
{
    [UserSpecific]
    [SettingFlags(ModuleId.Rem, SettingFlags.Option)]
    public partial class RemSettings : RootSettings
    {
        ShownTestSettings? m_shownTestSettings;

        FittingSettings? m_fittingSettings;
        RecdSettings? m_recdSettings;

        RearSettings? m_rearSettings;
        ReurSettings? m_reurSettings;
        ReigSettings? m_reigSettings;
        ReorSettings? m_reorSettings;

        GeneralRemSettings? m_generalRemSettings;
        MeasurementSettings? m_measurementSettings;
        SignalRemSettings? m_signalRemSettings;
        SignalReurSettings? m_signalReurSettings;
        ProbeMonitorSettings? m_probeMonitorSettings;
        ProbeGuideSettings? m_probeGuideSettings;
        MpoSettings? m_mpoSettings;
        LsmSettings? m_lsmSettings;

        public ShownTestSettings ShownTestSettings
        {
            // Created from GetDefaultTests when nothing was loaded, so the OnDeserialized check
            // below can read TestsToShow without a null test.
            get => m_shownTestSettings ??= new ShownTestSettings(GetDefaultTests());
            set => m_shownTestSettings = value;
        }

        /// <summary>
        /// Bound to the JSON key FittingSettings, so older files that still hold that section are
        /// read through this property.
        /// </summary>
        [JsonProperty("FittingSettings")]
        [Obsolete("Temporary hack to move FittingSettings to a separate file. Remove after next release.")]
        public FittingSettings FittingSettingsObsolete
        {
            get => m_fittingSettings ??= new FittingSettings();
            set
            {
                m_fittingSettings = value;
                // The copy runs only while FittingSettings.cjson is absent from the user settings
                // path; once that file exists, the value from this section is kept here and not
                // copied.
                if (m_fittingSettings != null && !File.Exists(Path.Combine(SuiteProps.Configuration.UserSettingsPath, "FittingSettings.cjson")))
                {
                    // Fetches the FittingSettings instance held by SuiteProps and passes it with
                    // the loaded object to CloneHelper.Copy.
                    var oldFittingSettings = SuiteProps.GetSetting<FittingSettings>();
                    CloneHelper.Copy(m_fittingSettings, oldFittingSettings);
                }
            }
        }

        [Obsolete]
        public bool ShouldSerializeFittingSettingsObsolete()
        {
            return false;
        }

        public RecdSettings RecdSettings
        {
            // Each sub-settings getter follows this pattern: a null field, whether from a missing
            // JSON section or a null assignment, is replaced on first read by a new default
            // instance.
            get => m_recdSettings ??= new RecdSettings();
            set => m_recdSettings = value;
        }

        public GeneralRemSettings GeneralRemSettings
        {
            get => m_generalRemSettings ??= new GeneralRemSettings();
            set => m_generalRemSettings = value;
        }

        public MeasurementSettings MeasurementSettings
        {
            get => m_measurementSettings ??= new MeasurementSettings();
            set => m_measurementSettings = value;
        }

        public SignalRemSettings SignalRemSettings
        {
            get => m_signalRemSettings ??= new SignalRemSettings();
            set => m_signalRemSettings = value;
        }

        public SignalReurSettings SignalReurSettings
        {
            get => m_signalReurSettings ??= new SignalReurSettings();
            set => m_signalReurSettings = value;
        }

        public ProbeMonitorSettings ProbeMonitorSettings
        {
            get => m_probeMonitorSettings ??= new ProbeMonitorSettings();
            set => m_probeMonitorSettings = value;
        }

        public ProbeGuideSettings ProbeGuideSettings
        {
            get => m_probeGuideSettings ??= new ProbeGuideSettings();
            set => m_probeGuideSettings = value;
        }

        public RearSettings RearSettings
        {
            get => m_rearSettings ??= new RearSettings();
            set => m_rearSettings = value;
        }

        public ReurSettings ReurSettings
        {
            get => m_reurSettings ??= new ReurSettings();
            set => m_reurSettings = value;
        }

        public ReigSettings ReigSettings
        {
            get => m_reigSettings ??= new ReigSettings();
            set => m_reigSettings = value;
        }

        public ReorSettings ReorSettings
        {
            get => m_reorSettings ??= new ReorSettings();
            set => m_reorSettings = value;
        }

        public MpoSettings MpoSettings
        {
            get => m_mpoSettings ??= new MpoSettings();
            set => m_mpoSettings = value;
        }

        public LsmSettings LsmSettings
        {
            get => m_lsmSettings ??= new LsmSettings();
            set => m_lsmSettings = value;
        }

        [System.Runtime.Serialization.OnDeserialized]
        internal void OnDeserialized(System.Runtime.Serialization.StreamingContext context)
        {
            // Reading ShownTestSettings creates it first if needed. A loaded but empty list, such
            // as TestsToShow: [], is then filled with the default tests, so the user never starts
            // with nothing shown.
            if (ShownTestSettings.TestsToShow.Count == 0)
            {
                ShownTestSettings.TestsToShow.AddRange(GetDefaultTests());
            }
        }

        JsonConverter[]? m_converters;

        public override JsonConverter[] GetConverters()
        {
            // Built once and cached. The converter lets Json.NET create a concrete
            // ObservableCollection<TestId> wherever the declared type is the
            // IObservableCollection<TestId> interface.
            m_converters ??= new JsonConverter[]
            {
                new JsonGenericTypeConverter<IObservableCollection<TestId>, ObservableCollection<TestId>>()
            };
            return m_converters;
        }
    }
}
