/*
 * Collects the general display, window and analyzer options for Rem. Each option is a backing
 * field with an initializer default, written through the base SetProperty. Visible properties
 * carry a label key, a group, and sometimes an access level or a value list. DoNotShow hides the
 * window positions, the calibration level and the two child objects. The two child objects are
 * created on first read and have private setters.
 */
using Common.Config.Attributes;
using Common.Config.Helpers;
using Common.Config.TestSettings.Common;
using Common.SuiteTools;
using Common.Interfaces.Enums;
using Common.Interfaces.Setup;
using Seldavex.MvvmTools.Collections;
using Newtonsoft.Json;
using Localization;
using System.Windows;

namespace Common.Config.TestSettings.Rem.Common
{
    public class GeneralRemSettings : Settings
    {
        private bool m_useDualPlot = true;
        private bool m_show5dBLines = true;
        private InterpolationMethod m_interpolationMethod = InterpolationMethod.Cubic;
        private bool m_interpolateCurves = true;
        private int m_smoothIndex = 5;
        private GraphRatio m_graphRatio = GraphRatio.Ansi;
        private bool m_showReferenceCurve;
        /// <summary>
        /// Rect is built from two corner points, so the compact window defaults to position (0,0)
        /// with width 639 and height 479.
        /// </summary>
        private Rect m_compactWindowPosition = new Rect(new Point(0, 0), new Point(639, 479));
        /// <summary>
        /// Corners (30,30) and (850,450) give a default tube calibration window at (30,30), sized
        /// 820 by 420.
        /// </summary>
        private Rect m_tubeCalibrationWindowPosition = new Rect(new Point(30, 30), new Point(850, 450));
        private bool m_useTargetColors;
        private double m_calibrationSignalLevel = 94;
        private bool m_linkMeasurements = true;
        private WeightingType m_rmsWeighting = WeightingType.C;
        private FFSpeakerSettings m_ffSpeakerSettings;
        private SpeechMaterialSettings m_speechMaterialSettings;

        [Label("UseDualPlot_Desc"), Group("View_Group")]
        public bool UseDualPlot
        {
            get { return m_useDualPlot; }
            set { SetProperty(value, ref m_useDualPlot); }
        }

        [Label("Show5dBLevels_Desc"), Group("View_Group")]
        public bool Show5dBLines
        {
            get { return m_show5dBLines; }
            set { SetProperty(value, ref m_show5dBLines); }
        }

        [Label("InterpolateCurves_Desc"), Group("View_Group"), AccessLevel(AccessLevel.Expert)]
        public bool InterpolateCurves
        {
            get { return m_interpolateCurves; }
            set { SetProperty(value, ref m_interpolateCurves); }
        }

        /// <summary>
        /// Only Cubic and PchipMonotonicCubic are offered, and Cubic is the initial value.
        /// </summary>
        [Label("Interpolation Methood"), Group("View_Group"), AccessLevel(AccessLevel.Admin, true)]
        [AvailableValuesList(InterpolationMethod.Cubic, InterpolationMethod.PchipMonotonicCubic)]
        public InterpolationMethod InterpolationMethod
        {
            get { return m_interpolationMethod; }
            set { SetProperty(value, ref m_interpolationMethod); }
        }

        /// <summary>
        /// The slider spans 0 to 10, and the default of 5 sits in the middle. The setter does not
        /// clamp, so a value outside that range set in code or loaded from storage is kept.
        /// </summary>
        [Label("SmoothIndex_Desc"), Group("View_Group"), View(ViewType.Slider, 0, 10), AccessLevel(AccessLevel.Expert)]
        public int SmoothIndex
        {
            get { return m_smoothIndex; }
            set { SetProperty(value, ref m_smoothIndex); }
        }

        [Label("UseTargetColors_Desc"), Group("View_Group")]
        public bool UseTargetColors
        {
            get { return m_useTargetColors; }
            set { SetProperty(value, ref m_useTargetColors); }
        }

        [Label("ShowReferenceCurve_Desc"), Group("View_Group")]
        public bool ShowReferenceCurve
        {
            get { return m_showReferenceCurve; }
            set { SetProperty(value, ref m_showReferenceCurve); }
        }

        /// <summary>
        /// Only Ansi or Verifit is offered, at the Manager access level, and Ansi is the initial
        /// value.
        /// </summary>
        [Label("GraphRatio_Desc"), Group("View_Group"), AvailableValuesList(GraphRatio.Ansi, GraphRatio.Verifit), AccessLevel(AccessLevel.Manager)]
        public GraphRatio GraphRatio
        {
            get { return m_graphRatio; }
            set { SetProperty(value, ref m_graphRatio); }
        }

        [DoNotShow]
        public Rect CompactWindowPosition
        {
            get { return m_compactWindowPosition; }
            set { SetProperty(value, ref m_compactWindowPosition); }
        }

        [DoNotShow]
        public Rect TubeCalibrationWindowPosition
        {
            get { return m_tubeCalibrationWindowPosition; }
            set { SetProperty(value, ref m_tubeCalibrationWindowPosition); }
        }

        [DoNotShow]
        public double CalibrationSignalLevel
        {
            get { return m_calibrationSignalLevel; }
            set { SetProperty(value, ref m_calibrationSignalLevel); }
        }

        [Label("LinkMeasurements_Desc"), Group("Advanced_Group"), AccessLevel(AccessLevel.Expert)]
        public bool LinkMeasurements
        {
            get { return m_linkMeasurements; }
            set { SetProperty(value, ref m_linkMeasurements); }
        }

        /// <summary>
        /// Defaults to C weighting, and ExcludedValues keeps A out of the offered choices. The
        /// setter itself does not reject A.
        /// </summary>
        [Label("RMS Weighting"), Group("Analyzer_Group"), AccessLevel(AccessLevel.Admin), ExcludedValues(new object[] { WeightingType.A })]
        public WeightingType RmsWeighting
        {
            get { return m_rmsWeighting; }
            set { SetProperty(value, ref m_rmsWeighting); }
        }

        /// <summary>
        /// The setter is private, so outside code can only read this object. JsonProperty lets
        /// Newtonsoft.Json use that non-public setter when loading. If nothing was stored, the
        /// getter creates a default instance on first read.
        /// </summary>
        [DoNotShow, JsonProperty]
        public FFSpeakerSettings FFSpeakerSettings
        {
            get { return m_ffSpeakerSettings ?? (m_ffSpeakerSettings = new FFSpeakerSettings()); }
            private set { m_ffSpeakerSettings = value; }
        }

        /// <summary>
        /// Follows the same private-setter and lazy-creation rules as FFSpeakerSettings.
        /// </summary>
        [DoNotShow, JsonProperty]
        public SpeechMaterialSettings SpeechMaterialSettings
        {
            get { return m_speechMaterialSettings ?? (m_speechMaterialSettings = new SpeechMaterialSettings()); }
            private set { m_speechMaterialSettings = value; }
        }
    }
}
