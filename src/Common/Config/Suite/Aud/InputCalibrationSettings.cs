/*
 * Keeps input gain values for audiometry signals and stores them as JSON in a calibration file
 * under the configured data path. The constructor loads that file into this object through the
 * private Version and InputGains properties marked for JSON. Keys combine signal type, ear side
 * and, for media signals only, a playlist. Each real change is saved at once, and the finalizer
 * saves again if a change is still pending.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Common.Interfaces.Enums;
using Common.SuiteTools;
using Newtonsoft.Json;

namespace Common.Config.Suite.Aud
{
    public class InputCalibrationSettings
    {
        private static readonly string CalibrationFile = Path.Combine("Calibration", "AudiometryInput.json");

        [JsonProperty]
        private int Version { get; set; } = 1;

        private bool m_changed;
        private readonly string m_dataPath;

        /// <summary>
        /// Keys are compared ignoring case under invariant culture rules.
        /// </summary>
        private readonly Dictionary<string, double> m_inputGains = new Dictionary<string, double>(StringComparer.InvariantCultureIgnoreCase);

        public InputCalibrationSettings()
        {
            m_dataPath = SuiteProps.Configuration.DataPath;
            JsonTools.Load(this, Path.Combine(m_dataPath, CalibrationFile));
        }

        ~InputCalibrationSettings()
        {
            Save();
        }

        [JsonProperty] private Dictionary<string, double> InputGains => m_inputGains;

        private string MakeKey(SignalType signalType, Earside earside, string playlist = null)
        {
            // Mono signals always use Earside.Mono whatever side is passed, so a left and a right
            // request share one entry.
            if (signalType.IsMono())
                earside = Earside.Mono;

            // The key is built from the enum values' resource strings separated by a comma. A
            // playlist is appended only for media signals and is ignored for every other signal
            // type.
            string result = $"{SuiteProps.ResourceEnumString(signalType)},{SuiteProps.ResourceEnumString(earside)}";

            if (signalType.IsMedia() && playlist != null)
                result += "," + playlist;

            return result;
        }

        /// <summary>
        /// The default side, (Earside)(-1), is passed to MakeKey unchanged. An unknown key returns
        /// null rather than a gain.
        /// </summary>
        public double? TryGetInputGain(SignalType signalType, Earside inputEarside = (Earside)(-1), string playlist = null)
        {
            string key = MakeKey(signalType, inputEarside, playlist);

            if (!m_inputGains.TryGetValue(key, out var gain))
                return null;

            return gain;
        }

        public double GetInputGain(SignalType signalType, Earside inputEarside = (Earside)(-1), string playlist = null)
        {
            // A missing entry reads as a gain of 0.
            return TryGetInputGain(signalType, inputEarside, playlist) ?? 0;
        }

        public void SetInputGain(SignalType signalType, Earside inputSide, double gain)
        {
            SetInputGain(signalType, inputSide, null, gain);
        }

        public void SetInputGain(SignalType signalType, Earside inputSide, string playlist, double gain)
        {
            string key = MakeKey(signalType, inputSide, playlist);

            if (m_inputGains.ContainsKey(key))
            {
                // Setting the value already stored returns early, without marking a change or
                // writing the file.
                if (m_inputGains[key] == gain)
                    return;

                m_inputGains[key] = gain;
            }
            else
                m_inputGains.Add(key, gain);

            m_changed = true;
            // Every real change writes the file immediately instead of waiting for the finalizer.
            Save();
        }

        private void Save()
        {
            if (m_changed)
            {
                // The changed flag is cleared only after the save call returns, so a save that
                // throws leaves it set for a later attempt.
                JsonTools.Save(this, Path.Combine(m_dataPath, CalibrationFile), new JsonNumberPrecisionConverter(2));
                m_changed = false;
            }
        }
    }
}
