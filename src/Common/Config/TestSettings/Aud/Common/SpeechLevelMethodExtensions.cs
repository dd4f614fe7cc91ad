using System;

namespace Common.Config.TestSettings.Aud.Common {
    /// <summary>
    /// Extension methods for <see cref="DefaultSpeechLevelMethod"/>.
    /// </summary>
    public static class SpeechLevelMethodExtensions {

        /// <summary>
        /// Computes the default speech level from a given SRT value according to the setting's method.
        /// </summary>
        /// <param name="method">The default speech level method.</param>
        /// <param name="srtLevel">The SRT value in dB.</param>
        /// <param name="maxLevel">The maximum allowed level (default 90 dB).</param>
        /// <returns>The computed speech level, or null if the method is not based on the SRT.</returns>
        public static int? LevelBySrt(this DefaultSpeechLevelMethod method, int srtLevel, int maxLevel = 90) {
            // Only the upper bound is enforced, so results below zero pass through unchanged.
            // Integer division truncates toward zero: SrtDiv2Plus50 with SRT 45 gives 22 + 50 =
            // 72, and with SRT -5 gives -2 + 50 = 48. Any method not based on the SRT, including
            // every PTA method, yields null instead of throwing.
            return method switch {
                DefaultSpeechLevelMethod.Srt => Math.Min(srtLevel, maxLevel),
                DefaultSpeechLevelMethod.SrtPlus20 => Math.Min(srtLevel + 20, maxLevel),
                DefaultSpeechLevelMethod.SrtPlus25 => Math.Min(srtLevel + 25, maxLevel),
                DefaultSpeechLevelMethod.SrtPlus30 => Math.Min(srtLevel + 30, maxLevel),
                DefaultSpeechLevelMethod.SrtPlus40 => Math.Min(srtLevel + 40, maxLevel),
                DefaultSpeechLevelMethod.SrtPlus50 => Math.Min(srtLevel + 50, maxLevel),
                DefaultSpeechLevelMethod.SrtDiv2Plus50 => Math.Min((srtLevel / 2) + 50, maxLevel),
                _ => null
            };
        }

        /// <summary>
        /// Computes the default speech level from a given PTA value according to the setting's method.
        /// </summary>
        /// <param name="method">The default speech level method.</param>
        /// <param name="ptaLevel">The PTA value in dB.</param>
        /// <param name="maxLevel">The maximum allowed level (default 90 dB).</param>
        /// <returns>The computed speech level, or null if the method is not based on the PTA.</returns>
        public static int? LevelByPta(this DefaultSpeechLevelMethod method, int ptaLevel, int maxLevel = 90) {
            // Uses the same offsets and cap as LevelBySrt. For example, PtaPlus30 with PTA 70 and
            // the default cap gives min(100, 90) = 90. SRT-based methods yield null here.
            return method switch {
                DefaultSpeechLevelMethod.Pta => Math.Min(ptaLevel, maxLevel),
                DefaultSpeechLevelMethod.PtaPlus20 => Math.Min(ptaLevel + 20, maxLevel),
                DefaultSpeechLevelMethod.PtaPlus25 => Math.Min(ptaLevel + 25, maxLevel),
                DefaultSpeechLevelMethod.PtaPlus30 => Math.Min(ptaLevel + 30, maxLevel),
                DefaultSpeechLevelMethod.PtaPlus40 => Math.Min(ptaLevel + 40, maxLevel),
                DefaultSpeechLevelMethod.PtaPlus50 => Math.Min(ptaLevel + 50, maxLevel),
                DefaultSpeechLevelMethod.PtaDiv2Plus50 => Math.Min((ptaLevel / 2) + 50, maxLevel),
                _ => null
            };
        }
    }

}
