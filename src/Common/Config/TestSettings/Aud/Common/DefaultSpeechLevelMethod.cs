namespace Common.Config.TestSettings.Aud.Common {
    /// <summary>
    /// How the default speech level is found: from the PTA or the SRT, plus an offset.
    /// </summary>
    public enum DefaultSpeechLevelMethod {
        /// <summary>
        /// Undefined comes first, so it is the value of an unset field and of
        /// default(DefaultSpeechLevelMethod).
        /// </summary>
        Undefined,
        Default,
        Pta,
        PtaPlus20,
        PtaPlus25,
        PtaPlus30,
        PtaPlus40,
        PtaPlus50,
        PtaDiv2Plus50,
        Srt,
        SrtPlus20,
        SrtPlus25,
        SrtPlus30,
        SrtPlus40,
        SrtPlus50,
        SrtDiv2Plus50
    }
}
