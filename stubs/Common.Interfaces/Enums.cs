// Stand-in for the suite's Common.Interfaces assembly (enums): only the members Settings.dll uses.
namespace Common.Interfaces.Enums
{
    /// <summary>
    /// User rights, in ascending order: a higher value grants more.
    /// </summary>
    public enum AccessLevel
    {
        None = 0,
        L1,
        Clinic,
        L3,
        RestrictedTechnician,
        Technician,
        Tech = Technician,
        Configuration,
        Manager,
        Administrator,
        Admin = Administrator,
        AdvancedRemSettings,
        Expert,
        Installer,
        Service,
        Support,
        SpecialSupport,
        ReadOnlyEngineer,
        Engineer,
        SuperUser,
        SuperAdministrator,
        Produciton,
        Manufacturer,
        Developer,
        Hidden
    }

    public enum ModuleId
    {
        Undefined = 0,
        All,
        Aud,
        Rem,
        Hit,
        Impedance,
        Tin,
        Ar,
        GSI,
        VORTEX
    }

    /// <summary>
    /// Tests of the modules; the REM module holds one settings block per test.
    /// </summary>
    public enum TestId
    {
        Hitg,
        Impedance,
        Rast,
        Rear,
        RearAuto,
        Reflex,
        Reig,
        Reur,
        Reor,
        Recd,
        Mpo,
        Lsm
    }

    public enum SignalType
    {
        Default = 0,
        Tone,
        StSweep,
        BandNoise,
        Fix,
        Live,
        Cd,
        CdromTrack,
        MaleSpeech,
        FemaleSpeech,
        FrenchMale,
        MaleSpeechAtRatio,
        FemaleSpeechAtRatio,
        DemoMaleSpeech,
        AmHoverTalker,
        AdHocSpeech,
        AdHocSpeechAtRatio,
        Words,
        ThirdTalker,
        Restaurant,
        RestaurantAtRatio,
        SuperMarket,
        PinkNoise,
        PinkNoiseLowFrequency,
        PinkNoiseExtended,
        PinkNoiseSwept,
        WhiteNoise,
        WhiteNoiseFastAutoMode,
        WhiteNoiseAutoModeFilterMic,
        WhiteNoiseBelow500Hz,
        WhiteNoiseAbove1000Hz,
        WhiteNoiseAbove2500Hz,
        WhiteNoiseAbove4000Hz,
        WhiteNoiseAbove6000Hz,
        CarrotPassage,
        CarrotPassageReversed,
        Sweep,
        Pips,
        HfPass,
        Ies60Reversed,
        ReflexNoise,
        UserDefined,
        ReWiNo,
        ReurSignal
    }

    /// <summary>
    /// Ear side; callers use <c>(Earside)(-1)</c> as "unspecified".
    /// </summary>
    public enum Earside
    {
        None = 0,
        Left,
        Right,
        Both,
        Mono,
        SameEarside
    }

    public enum OutputType
    {
        Undefined = 0,
        HeadPhones,
        InsertPhone,
        EarSpeaker,
        BoneConductor,
        Playback,
        Free_Field_Left,
        RemHitFfSpeaker,
        RemHitFfAmpSpeaker,
        TwoChannel,
        Sim8258
    }

    public enum FittingPrescriptionType
    {
        Undefined = 0,
        NalNlv2,
        DSL,
        NalNonlin,
        NalNonlinLive,
        CamEq,
        Generic,
        Custom
    }

    public enum FrequencyToUse
    {
        Auto = 0,
        Hfa,
        Agc,
        Custom
    }

    public enum WordListType
    {
        AudWords = 0,
        AudSpondees,
        AudPhrases
    }

    public enum RemCurveType
    {
        REAR = 0,
        REART
    }

    public enum RecdMeasurementType
    {
        Undefined = 0,
        Insert,
        HearingAid
    }

    public enum WeightingType
    {
        NoWeighting = 0,
        A,
        C
    }

    public enum InterpolationMethod
    {
        none = 0,
        linear,
        Cubic,
        PchipMonotonicCubic
    }

    public enum SimulationMode
    {
        NonCalibrated1FreeField = 0,
        NonCalibrated1DiffuseField,
        Calibrated1FreeField,
        Calibrated1DiffuseField,
        Calibrated2FreeField
    }

    public enum WrCalculationMethod
    {
        Wr50 = 0,
        CalculationScoreWr,
        CalculationScoreWrNoise
    }

    public enum TestAudioMode
    {
        LevelMode = 0,
        IEC_651_Mode,
        ANSI_SA1_4_Mode
    }

    public enum SrtCalculationMethod
    {
        ArithmeticMean = 0,
        ArithmeticMeanOfBiggestNegativeAndSmallestPositiveIntensity,
        UsingPollockFormula,
        UsingDiagnosticAudiometryNormCurve
    }

    public enum SpeechEqType
    {
        None = 0,
        Male,
        Female
    }

    public enum PulseType
    {
        Default = 0,
        On,
        Modulated
    }

    public enum Parity
    {
        Eight_Bits_No_Parity = 0,
        Seven_Bits_Eveb_Parity,
        Seven_Bits_Odd_Parity,
        Seven_Bits_SPC_Parity
    }

    public enum LsmCurveType
    {
        Sawtooth = 0,
        Velocity
    }

    public enum GraphRatio
    {
        Ansi = 0,
        Verifit
    }

    public enum AutoAudiometryTestMethod
    {
        Bekesy = 0,
        SISI
    }

    public enum AudioMode
    {
        MCP = 0
    }

    public enum CalibrationMode
    {
        Automatic = 0
    }

    public enum AudFeature
    {
        RTA = 0
    }

    public enum Gender
    {
        Female = 0,
        Male,
        Other
    }

    public enum HiType
    {
        NoHi = 0,
        HearingSetsBone,
        HearingSetsAir,
        Simulator
    }

    public enum HiVentTypes
    {
        OPEN = 0,
        CLOSED,
        DOMED,
        ETUBE,
        ITE,
        VENT
    }

    public enum HiTubing
    {
        HT_NORMAL = 0
    }

    public enum HiDepth
    {
        UNDEFINED = 0
    }

    public enum HiCompressionSpeed
    {
        NONE = 0
    }

    public enum HiCircuitType
    {
        HiNoCircuit = 0,
        HiOneChannel
    }
}
