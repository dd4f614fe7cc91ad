/*
 * Lists the transducer outputs a test may use. A new instance starts with headphones and insert
 * phones, and after deserialization an empty list is given headphones so at least one output stays
 * selected.
 */
using Common.Config.Attributes;
using Common.Interfaces.Enums;
using Common.Interfaces.Transducers;
using Common.SuiteTools;
using Seldavex.MvvmTools.Collections;
using Seldavex.MvvmTools.Collections.Interfaces;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace Common.Config.TestSettings.Aud.Common
{
    [AccessLevel(AccessLevel.Hidden)]
    public class TransducerSettings : Settings, ITransducerSettings
    {
        private IObservableCollection<OutputType> m_usedOutputs;

        /// <summary>
        /// The converter names the concrete AsyncObservableCollection type that the interface-typed
        /// property is read into.
        /// </summary>
        [Group("Outputs_Group")]
        [JsonConverter(typeof(JsonGenericTypeConverter<IObservableCollection<OutputType>, AsyncObservableCollection<OutputType>>))]
        public IObservableCollection<OutputType> UsedOutputs { get => m_usedOutputs; set => m_usedOutputs = value; }


        public TransducerSettings()
        {
            //Set some defaults
            m_usedOutputs = new AsyncObservableCollection<OutputType>
            {
                OutputType.HeadPhones,
                OutputType.InsertPhone
            };
        }

        [OnDeserialized]
        internal void OnDeserialized(StreamingContext context)
        {
            // Guards against a saved empty output list; for example, a stored [] comes back as
            // [HeadPhones].
            if (m_usedOutputs.Count == 0) m_usedOutputs.Add(OutputType.HeadPhones);
        }
    }
}
