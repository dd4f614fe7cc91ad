/*
 * Holds the signals offered for Rem and the one chosen by default, and implements ISignalSettings.
 * Both properties share the same list of eleven signal types and the Signal_Group group.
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

namespace Common.Config.TestSettings.Rem.Common
{
    public class SignalRemSettings : Settings, ISignalSettings
    {
        /// <summary>
        /// Starts as an empty collection rather than null, so reading Signals before anything is
        /// loaded gives an empty list.
        /// </summary>
        private AsyncObservableCollection<SignalType> m_signals = new AsyncObservableCollection<SignalType>();
        /// <summary>
        /// Nothing here ties DefaultSignal to Signals. The default CarrotPassageReversed is kept
        /// even while Signals is empty or does not contain it.
        /// </summary>
        private SignalType m_defaultSignal = SignalType.CarrotPassageReversed;
        
        [AvailableValuesList(SignalType.PinkNoise, SignalType.CarrotPassage, SignalType.Sweep, SignalType.Pips, SignalType.HfPass, SignalType.Ies60Reversed, SignalType.ReflexNoise, SignalType.UserDefined, SignalType.ReWiNo, SignalType.ReurSignal, SignalType.CarrotPassageReversed), View(ViewType.ListCheckbox), Label("Signals_Desc"), Group("Signal_Group")]
        public AsyncObservableCollection<SignalType> Signals
        {
            get { return m_signals; }
            set { SetProperty(value, ref m_signals); }
        }

        [Label("DefaultSignal_Desc"), AvailableValuesList(SignalType.PinkNoise, SignalType.CarrotPassage, SignalType.Sweep, SignalType.Pips, SignalType.HfPass, SignalType.Ies60Reversed, SignalType.ReflexNoise, SignalType.UserDefined, SignalType.ReWiNo, SignalType.ReurSignal, SignalType.CarrotPassageReversed), View(ViewType.ComboBox), Group("Signal_Group")]
        public SignalType DefaultSignal
        {
            get { return m_defaultSignal; }
            set { SetProperty(value, ref m_defaultSignal); }
        }
    }
}
