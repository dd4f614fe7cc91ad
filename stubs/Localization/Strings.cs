// Stand-in for the suite's localisation assemblies (Localization, Common.Localization.Properties) and Common.Icons:
// only the resource names Settings.dll uses, with their English texts.
using System.Windows;

namespace Localization
{
    public static class Strings
    {
        public static string DefaultLevel_Desc => "Default level";
        public static string DefaultUnit_Desc => "Default unit";
        public static string Output_Desc => "Output";
        public static string RecdSoundSource_Desc => "RECD sound source";
        public static string RecdStoreCouplerData_Desc => "Store coupler data";
        public static string RunCount_Desc => "Run count";
        public static string ShowKemar_Desc => "Show KEMAR";
        public static string ShowMPO => "Show MPO";
        public static string ShowReur_Desc => "Show REUR";
        public static string ShowTargetForCurrentLevel_Desc => "Show target for current level";
        public static string ShowTarget_Desc => "Show target";
        public static string ShowThresholdLevel_Desc => "Show threshold";
        public static string ShowUcl_Desc => "Show UCL";
        public static string TargetLevels_Desc => "Target levels";
    }

    /// <summary>
    /// Keys of the settings groups.
    /// </summary>
    public static class GroupNames
    {
        public const string GENERAL_GROUP = "General_Group";
        public const string MPO_GROUP = "Mpo_Group";
        public const string VIEW_GROUP = "View_Group";
    }
}

namespace Common.Localization.Properties
{
    public static class Resources
    {
        public static string Default => "Default";
        public static string AgcTestFrequencies_Desc => "AGC test frequencies";
        public static string CircuitType_Desc => "Circuit type";
        public static string CompressionSpeed_Desc => "Compression speed";
        public static string CrossOverFrequencies_Desc => "Crossover frequencies";
        public static string FittingDepth_Desc => "Fitting depth";
        public static string HFAFrequencies_Desc => "HFA frequencies";
        public static string HearingAidType_Desc => "Hearing aid type";
        public static string IsBinaural_Desc => "Binaural";
        public static string Tubing_Desc => "Tubing";
        public static string VentSize_Desc => "Vent size";
        public static string Voltage_Desc => "Voltage";
    }
}

namespace Common.Icons
{
    public static class IconFromNameConverter
    {
        /// <summary>
        /// The icon stored under that resource key in the running WPF application, if any.
        /// </summary>
        public static UIElement GetIcon(string name) =>
            name == null ? null : Application.Current?.TryFindResource(name) as UIElement;
    }
}
