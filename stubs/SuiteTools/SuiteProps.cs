// Stand-in for the suite's Common.SuiteTools assembly (suite properties, culture, logging): only the members Settings.dll uses.
// Message boxes are not shown here: they go to System.Diagnostics.Trace.
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows;
using Common.Interfaces.Configuration;
using Common.Interfaces.Core.Hit;
using Common.Interfaces.Enums;
using Common.Interfaces.Setup;
using Seldavex.MvvmTools.Services;

namespace Common.SuiteTools
{
    /// <summary>
    /// The suite's global state: its configuration and the service registry.
    /// </summary>
    public static class SuiteProps
    {
        public static IConfiguration Configuration { get; set; }

        public static T Resolve<T>() where T : class => SeldavexServiceProvider.ResolveOrDefault<T>();

        public static T Register<T>(T service) where T : class
        {
            SeldavexServiceProvider.Register(service);
            return service;
        }

        public static T GetSetting<T>() where T : class, IRootSettings => Resolve<ISettingsManager>()?.GetSetting<T>();

        public static MessageBoxResult WinMessageBox(string message, string caption, MessageBoxButton button)
        {
            Trace.TraceInformation("{0}: {1}", caption ?? "Message", message);
            return button == MessageBoxButton.OK ? MessageBoxResult.OK : MessageBoxResult.None;
        }

        public static void ErrorMessageBox(string message) => Trace.TraceError(message);

        public static void WarningMessageBox(string message) => Trace.TraceWarning(message);

        /// <summary>
        /// Display name of an enum value (the suite looks it up in its resources; here the value's name).
        /// </summary>
        public static string ResourceEnumString(Enum value) => value.ToString();
    }

    /// <summary>
    /// Culture dependent answers, derived from <see cref="IConfiguration.Culture"/> (e.g. "en-US").
    /// </summary>
    public static class CultureProps
    {
        public static string CultureCode => SuiteProps.Configuration?.Culture ?? CultureInfo.CurrentUICulture.Name;

        private static string LanguageCode => Language(CultureCode);

        public static string RegionCode => Region(CultureCode);

        /// <summary>True for the configured culture itself or its bare language ("en" for "en-US").</summary>
        public static bool HasCulture(string culture) =>
            !string.IsNullOrEmpty(culture) && (Same(culture, CultureCode) || Same(culture, LanguageCode));

        public static bool IsLanguage(string culture) => !string.IsNullOrEmpty(culture) && Same(Language(culture), LanguageCode);

        public static bool IsRegion(string culture) => Region(culture) != "" && Same(Region(culture), RegionCode);

        public static HitStandard HitStandard => RegionCode == "US" ? HitStandard.Ansi : HitStandard.Iec;

        public static FittingPrescriptionType FittingPrescriptionType =>
            RegionCode == "CA" ? FittingPrescriptionType.DSL : FittingPrescriptionType.NalNlv2;

        private static string Language(string culture) => (culture ?? "").Split('-')[0].ToLowerInvariant();

        private static string Region(string culture)
        {
            var index = (culture ?? "").LastIndexOf('-');
            return index < 0 ? "" : culture.Substring(index + 1).ToUpperInvariant();
        }

        private static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
    }

    public static class ErrorLogger
    {
        public static void Log(string source, string message) => Trace.TraceError("{0}: {1}", source, message);
    }

    public static class FileHelper
    {
        /// <summary>
        /// Creates the directory; returns false (and reports it when asked) if that fails.
        /// </summary>
        public static bool CreateDirectory(string path, bool showError = true)
        {
            try
            {
                Directory.CreateDirectory(path);
                return true;
            }
            catch (Exception e)
            {
                if (showError)
                {
                    SuiteProps.ErrorMessageBox(e.Message);
                }
                else
                {
                    ErrorLogger.Log(nameof(FileHelper), e.ToString());
                }
                return false;
            }
        }
    }
}
