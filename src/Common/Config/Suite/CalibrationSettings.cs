/*
 * Holds calibration settings: calibrator contact details, the calibration schedule, preferred
 * signal and modes, equipment data and validation tolerances. Properties carry attributes for
 * grouping, labels, widths, editors and access level, which the settings UI reads. Each backing
 * field has a default. Setters go through SetProperty with the property name, except
 * EquipmentSettings and TransducerCoupler, which are assigned directly. The nested
 * CalibrationEquipmentSettings describes the equipment used and formats itself as one short line
 * of text.
 */
using System;
using System.Collections.Generic;
using Common.Config.Attributes;
using Common.Interfaces.Enums;
using Common.Interfaces.Setup;
using Common.SuiteTools;

namespace Common.Config.Suite
{
    /// <summary>
    /// The OutsiderSetting flag and access level L1 are set on the class. The validation tolerances
    /// below declare their own L3 level on the property.
    /// </summary>
    [SettingFlags(SettingFlags.OutsiderSetting)]
    [AccessLevel(AccessLevel.L1)]
    public class CalibrationSettings : RootSettings
    {
        #region Private Members ///////////////

        private string m_operatorName;
        private string m_calibratorAddress;
        private string m_calibratorPhoneNumber;
        private string m_calibratorHomepage;

        /// <summary>
        /// The defaults 12 and 30 lie inside the slider ranges declared below, 6 to 24 and 5 to 90.
        /// </summary>
        private int m_calibrationPeriod = 12;
        private int m_calibrationWarningPeriod = 30;

        private SignalType m_preferredToneSignal = SignalType.StSweep;
        private AudioMode m_preferredAudMode = AudioMode.MCP;
        private CalibrationMode m_preferredMode = CalibrationMode.Automatic;

        private bool m_denyExpired;

        private string m_calibrationLevelKey;

        private CalibrationEquipmentSettings m_equipmentSettings = new CalibrationEquipmentSettings();

        /// <summary>
        /// The defaults 10, 7 and 5 all fall within the 5 to 30 slider range used for these three
        /// tolerances.
        /// </summary>
        private int m_validationToleranceFromStandard = 10;
        private int m_validationToleranceFromPrevious = 7;
        private int m_validationToleranceFromOppositeSide = 5;

        #endregion

        #region Public Properties /////////////

        [Group("Calibrator_Group")]
        [Label("OperatorName_Desc")]
        [MinWidth(160)]
        public string OperatorName
        {
            get => m_operatorName;
            // Passing nameof keeps the name given to SetProperty in step with the property if it
            // is ever renamed.
            set => SetProperty(value, ref m_operatorName, nameof(OperatorName));
        }

        [Group("Calibrator_Group")]
        [Label("Address_Desc")]
        [MinWidth(300)]
        public string CalibratorAddress
        {
            get => m_calibratorAddress;
            set => SetProperty(value, ref m_calibratorAddress, nameof(CalibratorAddress));
        }

        [Group("Calibrator_Group")]
        [Label("PhoneNumber_Desc")]
        [MinWidth(150)]
        public string CalibratorPhoneNumber
        {
            get => m_calibratorPhoneNumber;
            set => SetProperty(value, ref m_calibratorPhoneNumber, nameof(CalibratorPhoneNumber));
        }

        [Group("Calibrator_Group")]
        [Label("Homepage_Desc")]
        [MinWidth(300)]
        public string CalibratorHomepage
        {
            get => m_calibratorHomepage;
            set => SetProperty(value, ref m_calibratorHomepage, nameof(CalibratorHomepage));
        }

        [Group("Schedule_Group")]
        [Label("CalibrationPeriod_Desc")]
        [View(ViewType.Slider, 6, 24, 1)]
        public int CalibrationPeriod
        {
            get => m_calibrationPeriod;
            set => SetProperty(value, ref m_calibrationPeriod, nameof(CalibrationPeriod));
        }

        [Group("Schedule_Group")]
        [Label("WarningPeriod_Desc")]
        [View(ViewType.Slider, 5, 90, 5)]
        public int CalibrationWarningPeriod
        {
            get => m_calibrationWarningPeriod;
            set => SetProperty(value, ref m_calibrationWarningPeriod, nameof(CalibrationWarningPeriod));
        }

        [Group("Schedule_Group")]
        [Label("DenyExpiredCalibrations")]
        public bool DenyExpired
        {
            get => m_denyExpired;
            set => SetProperty(value, ref m_denyExpired, nameof(DenyExpired));
        }

        /// <summary>
        /// A DoNotShow attribute with no arguments has no property name to test, so its DoNotShow
        /// method always returns true.
        /// </summary>
        [DoNotShow]
        public SignalType PreferredToneSignal
        {
            get => m_preferredToneSignal;
            set => SetProperty(value, ref m_preferredToneSignal, nameof(PreferredToneSignal));
        }

        [DoNotShow]
        public AudioMode PreferredAudMode
        {
            get => m_preferredAudMode;
            set => SetProperty(value, ref m_preferredAudMode, nameof(PreferredAudMode));
        }

        /// <summary>
        /// Gets / set a value for PreferredMode.
        /// </summary>
        [DoNotShow]
        public CalibrationMode PreferredMode
        {
            get => m_preferredMode;
            set => SetProperty(value, ref m_preferredMode, nameof(PreferredMode));
        }

        /// <summary>
        /// This is a plain auto-property, so replacing the dictionary bypasses SetProperty; it
        /// starts out empty.
        /// </summary>
        [DoNotShow]
        public IDictionary<string, string> TransducerCoupler { get; set; } = new Dictionary<string, string>();

        [DoNotShow]
        public string CalibrationLevelKey
        {
            get => m_calibrationLevelKey;
            set => SetProperty(value, ref m_calibrationLevelKey, nameof(CalibrationLevelKey));
        }

        [DoNotShow]
        public CalibrationEquipmentSettings EquipmentSettings
        {
            get => m_equipmentSettings;
            // Assigned directly, so replacing the equipment object bypasses SetProperty. The
            // default instance is created along with the field.
            set => m_equipmentSettings = value;
        }

        /// <summary>
        /// Set on the property, this level sits alongside the L1 level declared on the class.
        /// </summary>
        [AccessLevel(AccessLevel.L3)]
        [Group("Validation")]
        [Label("Tolerance From Standard Calibration")]
        [View(ViewType.Slider, 5, 30, 1)]
        public int ValidationToleranceFromStandard
        {
            get => m_validationToleranceFromStandard;
            set => SetProperty(value, ref m_validationToleranceFromStandard, nameof(ValidationToleranceFromStandard));
        }

        [AccessLevel(AccessLevel.L3)]
        [Group("Validation")]
        [Label("Tolerance From Previous Calibration")]
        [View(ViewType.Slider, 5, 30, 1)]
        public int ValidationToleranceFromPrevious
        {
            get => m_validationToleranceFromPrevious;
            set => SetProperty(value, ref m_validationToleranceFromPrevious, nameof(ValidationToleranceFromPrevious));
        }

        [AccessLevel(AccessLevel.L3)]
        [Group("Validation")]
        [Label("Tolerance From Opposite Side Calibration")]
        [View(ViewType.Slider, 5, 30, 1)]
        public int ValidationToleranceFromOppositeSide
        {
            get => m_validationToleranceFromOppositeSide;
            set => SetProperty(value, ref m_validationToleranceFromOppositeSide, nameof(ValidationToleranceFromOppositeSide));
        }

        #endregion

        #region ISetting Members

        /// <summary>
        /// Clones itself
        /// </summary>
        public override object Clone()
        {
            // Cloning is delegated to JsonTools.Clone with the converters from GetConverters, not
            // done field by field.
            return JsonTools.Clone(this, GetConverters());
        }

        #endregion
    }

    /// <summary>
    /// Carries the same OutsiderSetting flag as its parent but has no AccessLevel attribute of its
    /// own.
    /// </summary>
    [SettingFlags(SettingFlags.OutsiderSetting)]
    public class CalibrationEquipmentSettings : Settings
    {
        #region Private Members ///////////////

        private string m_name;
        private string m_serial;
        private DateTime? m_time;

        #endregion

        #region Public Properties /////////////

        [Label("Name_Desc")]
        [MinWidth(200)]
        public string Name
        {
            get => m_name;
            set => SetProperty(value, ref m_name, nameof(Name));
        }

        [Label("Serial_Desc")]
        [MinWidth(200)]
        public string Serial
        {
            get => m_serial;
            set => SetProperty(value, ref m_serial, nameof(Serial));
        }

        [Label("CalibrationDate_Desc")]
        [View(ViewType.DateTime)]
        public DateTime? CalibrationDate
        {
            get => m_time;
            set => SetProperty(value, ref m_time, nameof(CalibrationDate));
        }

        #endregion

        /// <summary>
        /// An empty name gives an empty string even when a serial or date is set. Otherwise the
        /// result is the name, then a comma and the serial with no space, then a comma, a space and
        /// the date. For example, name X and serial 12 with no date give "X,12".
        /// </summary>
        public override string ToString()
        {
            if (string.IsNullOrEmpty(Name))
                return string.Empty;

            string result = Name;
            if (!string.IsNullOrEmpty(Serial))
                result += ',' + Serial;
            // The date part is added only when a date is set, formatted with the current culture's
            // short date pattern.
            if (CalibrationDate != null && CalibrationDate.HasValue)
                result += ", " + CalibrationDate.Value.ToShortDateString();
            return result;
        }
    }
}
