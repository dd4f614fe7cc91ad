/*
 * Keeps a per-system record of which hardware each module uses by default, plus flags for hardware
 * selection, the CD drive name and earside display on the device LED. Defaults live in one
 * dictionary keyed by ModuleId, which is the only serialized form of them. It is written through
 * the HardwareConverter supplied by GetConverters. The four per-module properties are excluded
 * from JSON and read and write that dictionary through GetDefaultHardware and SetDefaultHardware.
 * They raise their own change notification only when the stored reference actually changes.
 */
using Common.Config.Attributes;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common.Interfaces.Enums;
using Common.Interfaces.Hardware;
using Common.Interfaces.Setup;
using Newtonsoft.Json;
using Common.Interfaces.JsonConverters;

namespace Common.Config.Suite
{
    /// <summary>
    /// Holds a record of which hardware is used as default in each module. These selections are stored (per system)
    /// on the basis of the module owning the hardware.
    /// </summary>
    [AccessLevel(AccessLevel.Administrator)]
    [SettingFlags(SettingFlags.ConnectivitySettings|SettingFlags.PrintServices) ]
    public class HardwareSettings : RootSettings
    {
        #region Variables

        /// <summary>
        /// Null until a default is first set or the dictionary is assigned, so every reader must
        /// allow for null.
        /// </summary>
        private IDictionary<ModuleId, IHardware> m_defaultHardware;
        private bool m_alwaysShowHardwareSelector;
        /// <summary>
        /// Defaults to true, as does the LED earside flag below, while the selector flag defaults
        /// to false.
        /// </summary>
        private bool m_autoAssignHardware = true;
        private string m_cdDriveName;
        private bool m_showEarsideOnLed  = true;

        #endregion

        #region Construction

        public HardwareSettings()
        {
            // Takes the first CD-ROM drive and keeps the first two characters of its name, so
            // "E:\" becomes "E:". With no CD-ROM drive the null-conditional chain leaves the name
            // null.
            m_cdDriveName = DriveInfo.GetDrives().FirstOrDefault(n => n.DriveType == DriveType.CDRom)?.Name?.Substring(0, 2);
        }

        #endregion

        #region Properties

        [Group("StartUp_Group")]
        [Label("AlwaysShowHardwareSelector_Desc")]
        [AccessLevel(AccessLevel.Administrator)]
        public bool AlwaysShowHardwareSelector { get { return m_alwaysShowHardwareSelector; } set { SetProperty(value, ref m_alwaysShowHardwareSelector); } }

        [Group("Default")]
        [Label("AutoAssignHardware_Desc")]
        [AccessLevel(AccessLevel.Administrator)]
        public bool AutoAssignHardware { get { return m_autoAssignHardware; } set { SetProperty(value, ref m_autoAssignHardware); } }

        [DoNotShow]
        public IDictionary<ModuleId, IHardware> DefaultHardware
        {
            get { return m_defaultHardware; }
            set { SetProperty(value, ref m_defaultHardware); }
        }

        // See other properties with <proper Get/Set> usage of the GetDefaultHardware/SetDefaultHardware methods. 
        public IHardware GetDefaultHardware(ModuleId moduleId)
        {
            // A missing dictionary and a missing key both give null, so callers cannot tell "never
            // set" from "explicitly set to null".
            if (m_defaultHardware != null && m_defaultHardware.TryGetValue(moduleId,out var hw)) { return hw; }
            return null;
        }

        /// <summary>
        /// Returns a value indicating if the requested item differs from the current one.
        /// </summary>
        public bool SetDefaultHardware(ModuleId moduleId,IHardware hw)
        {
            // The dictionary is created here directly rather than through SetProperty, so creating
            // it raises no DefaultHardware notification.
            if (m_defaultHardware == null)
            {
                m_defaultHardware = new Dictionary<ModuleId, IHardware>();
            }
            else
            {
                // The check uses reference equality on the interface, so an equal but distinct
                // instance still counts as a change and returns true.
                if (m_defaultHardware.TryGetValue(moduleId,out var mhw))
                    if (mhw == hw) { return false; }
            }

            // This adds or overwrites the entry for the module, and null is stored as a value
            // rather than removing the key.
            m_defaultHardware[moduleId] = hw;
            return true;
        }

        [DoNotShow]
        [JsonIgnore]
        [Group("Default")]
        [View(ViewType.ComboBox)]
        [Label("DefaultAudHardware_Desc")]
        [AccessLevel(AccessLevel.Administrator)]
        public IHardware DefaultAudHardware
        {
            get { return GetDefaultHardware(ModuleId.Aud); }
            // The notification uses this property's own name only when SetDefaultHardware reports
            // a change, so assigning the same instance twice raises nothing.
            set { if (SetDefaultHardware(ModuleId.Aud,value)) OnPropertyChanged("DefaultAudHardware"); }
        }

        [DoNotShow]
        [JsonIgnore]
        [Group("Default")]
        [View(ViewType.ComboBox)]
        [Label("DefaultRemHardware_Desc")]
        [AccessLevel(AccessLevel.Administrator)]
        public IHardware DefaultRemHardware
        {
            get { return GetDefaultHardware(ModuleId.Rem); }
            set { if (SetDefaultHardware(ModuleId.Rem, value)) OnPropertyChanged("DefaultRemHardware"); }
        }

        [DoNotShow]
        [JsonIgnore]
        [Group("Default")]
        [View(ViewType.ComboBox)]
        [Label("DefaultHitHardware_Desc")]
        [AccessLevel(AccessLevel.Administrator)]
        public IHardware DefaultHitHardware
        {
            get { return GetDefaultHardware(ModuleId.Hit); }
            set { if (SetDefaultHardware(ModuleId.Hit, value)) OnPropertyChanged("DefaultHitHardware"); }
        }

        [DoNotShow]
        [JsonIgnore]
        [Group("Default")]
        [View(ViewType.ComboBox)]
        [Label("DefaultTinnitusHardware_Desc")]
        [AccessLevel(AccessLevel.Administrator)]
        public IHardware DefaultTinnitusHardware
        {
            get { return GetDefaultHardware(ModuleId.Tin); }
            set { if (SetDefaultHardware(ModuleId.Tin, value)) OnPropertyChanged("DefaultTinnitusHardware"); }
        }

        [DoNotShow]
        [Group("PcHardware_Group")]
        [View(ViewType.ComboBox)]
        [Label("CdDriveLetter_Desc")]
        [AccessLevel(AccessLevel.Administrator)]
        public string CdDriveName 
         { 
            get
            {
                return m_cdDriveName;
            }
            set{ SetProperty(value, ref m_cdDriveName);}
        }

        [DoNotShow]
        [Group("Hardware_Group")]
        [Label("ShowEarsideOnDeviceLed_Desc")]
        [AccessLevel(AccessLevel.Administrator)]
        public bool ShowEarsideOnLed
        {
            get { return m_showEarsideOnLed; }
            set { SetProperty(value, ref m_showEarsideOnLed); }
        }

        #endregion

        #region Protected

        private JsonConverter[] m_converters;

        /// <summary>
        /// The converter array is built on the first call and the same instance is returned
        /// afterwards.
        /// </summary>
        public override JsonConverter[] GetConverters()
        {
            if (m_converters == null)
            {
                m_converters = new JsonConverter[] { new HardwareConverter() };
            }

            return m_converters;
        }

        #endregion
    }
}
