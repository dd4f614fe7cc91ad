/*
 * Holds the free-field speaker output settings used by Rem tests: which speaker output to use,
 * whether an audiometer's outputs should be preferred, and the calibration ids for the plain and
 * amplified speakers. The offered outputs are recomputed on every read from the hardware manager.
 * Audiometer hardware is used when it is preferred and usable, and the Rem hardware otherwise.
 * OutputType falls back to the plain speaker whenever the stored choice is not offered, and after
 * each non-clone serialization the effective output type is written to a per-user registry value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Common.Config.Attributes;
using Common.Config.TestSettings.Common;
using Common.Interfaces.Core.RemHit;
using Common.Interfaces.Enums;
using Common.Interfaces.Hardware;
using Common.SuiteTools;
using Microsoft.Win32;
using Newtonsoft.Json;

namespace Common.Config.TestSettings.Rem.Common;

public class FFSpeakerSettings : Settings
{
    #region fields

    #region private

    private Guid? m_speakerCalibrationId;

    private Guid? m_ampSpeakerCalibrationId;

    private OutputType m_outputType = OutputType.RemHitFfSpeaker;

    private bool m_preferAudiometerOutput = false;

    private bool m_useInlineSpeakerCalibration = true;

    #endregion

    #endregion

    #region properties

    #region backing properties

    [Group("Output_Group")]
    [VisibilityBinding(nameof(IsAudiometerOutputAvailable), false)]
    [Label("PreferAudiometerOutput_Desc")]
    public bool PreferAudiometerOutput
    {
        get => m_preferAudiometerOutput;
        set
        { 
            // Changing this flag changes which hardware GetOutputHardware returns, so the output
            // helper is repointed and every property computed from that hardware is announced as
            // changed; nothing happens when SetProperty reports no change.
            if (SetProperty(value, ref m_preferAudiometerOutput, nameof(PreferAudiometerOutput)))
            {
                AvailableOutputsHelper.Hardware = GetOutputHardware();
                OnPropertyChanged(nameof(OutputType));
                OnPropertyChanged(nameof(IsAmplifiedFFAvailable));
                OnPropertyChanged(nameof(AvailableFFOutputs));
            }
        }
    }

    [Group("Output_Group")]
    [VisibilityBinding(nameof(IsAmplifiedFFAvailable), false)]
    [AvailableValuesProperty(nameof(AvailableFFOutputs))]
    [View(ViewType.ListRadioButton)]
    [Label("Output_Desc")]
    public OutputType OutputType
    {
        // The stored value is kept even when the hardware stops offering it, and only the reported
        // value falls back. Example: a stored RemHitFfAmpSpeaker with hardware offering just
        // RemHitFfSpeaker reads as RemHitFfSpeaker, then reads as RemHitFfAmpSpeaker again once
        // that output is offered.
        get { return AvailableFFOutputs.Any(o => (OutputType) o == m_outputType) ? m_outputType : OutputType.RemHitFfSpeaker; }
        set
        {
            // Undefined is never stored; it is mapped to the plain free-field speaker.
            if (value == OutputType.Undefined)
            {
                value = OutputType.RemHitFfSpeaker;
            }

            SetProperty(value, ref m_outputType, nameof(OutputType));
        }
    }

    /// <summary>
    /// Returns the Ar hardware only when it exists, is not the same as the Rem hardware, and its
    /// device exposes IOutputControl; otherwise it returns null, including when no hardware manager
    /// resolves.
    /// </summary>
    private IHardware GetAudiometerHardware()
    {
        var hardwareManager = SuiteProps.Resolve<IHardwareManager>();
        if (hardwareManager == null)
        {
            return null;
        }

        var audiometerHardware = hardwareManager.GetHardware(ModuleId.Ar, false);
        if (audiometerHardware != null && audiometerHardware != hardwareManager.GetHardware(ModuleId.Rem, false) && audiometerHardware.Device.GetInterface<IOutputControl>() != null)
        {
            return audiometerHardware;
        }

        return null;
    }

    private IHardware GetOutputHardware()
    {
        // Falls back to the Rem hardware when the preference is off or no usable audiometer
        // exists; the result is null when no hardware manager resolves.
        var outputHardware = PreferAudiometerOutput ? GetAudiometerHardware() : null;
        outputHardware ??= SuiteProps.Resolve<IHardwareManager>()?.GetHardware(ModuleId.Rem, true);
        return outputHardware;
    }

    [JsonIgnore]
    [DoNotShow]
    public bool IsAudiometerOutputAvailable => GetAudiometerHardware() != null;

    /// <summary>
    /// Each read builds a new list of the chosen hardware's free-field outputs, boxed as objects
    /// for the radio-button view; without hardware it offers only RemHitFfSpeaker.
    /// </summary>
    [JsonIgnore]
    [DoNotShow]
    public IList<object> AvailableFFOutputs => GetOutputHardware()?.Device.Outputs.Where(o => o.IsFF()).Cast<object>().ToList() ?? new List<object> { OutputType.RemHitFfSpeaker };

    [JsonIgnore]
    [DoNotShow]
    public bool IsAmplifiedFFAvailable => AvailableFFOutputs.Any(o => (OutputType) o == OutputType.RemHitFfAmpSpeaker);

    [DoNotShow]
    [Group("Output_Group")]
    [Label("FFSpeakerEqu_Desc")]
    [View(ViewType.ComboBox)]
    public Guid? SpeakerCalibrationId
    {
        get { return m_speakerCalibrationId; }
        set { SetProperty(value, ref m_speakerCalibrationId, nameof(SpeakerCalibrationId)); }
    }

    [DoNotShow]
    [Group("Output_Group")]
    [Label("FFAmpSpeakerEqu_Desc")]
    [View(ViewType.ComboBox)]
    public Guid? AmplifiedSpeakerCalibrationId
    {
        get { return m_ampSpeakerCalibrationId; }
        set { SetProperty(value, ref m_ampSpeakerCalibrationId, nameof(AmplifiedSpeakerCalibrationId)); }
    }

    [Group("Output_Group")]
    [Label("UseInlineSpeakerEqualization")]
    [AccessLevel(AccessLevel.AdvancedRemSettings)]
    public bool UseInlineSpeakerCalibration
    {
        get { return m_useInlineSpeakerCalibration; }
        set { SetProperty(value, ref m_useInlineSpeakerCalibration, nameof(UseInlineSpeakerCalibration)); }
    }

    #endregion

    #endregion

    #region methods

    public Guid? GetSpeakerCalibrationId(OutputType outputType)
    {
        // The type is first reduced with Output(), so any type that maps to RemHitFfAmpSpeaker
        // reads the amplified id and every other type reads the plain speaker id.
        return outputType.Output() == OutputType.RemHitFfAmpSpeaker ? m_ampSpeakerCalibrationId : m_speakerCalibrationId;
    }

    public void SetSpeakerCalibrationId(OutputType outputType, Guid? guid)
    {
        // The raw type is compared here, so only the two exact speaker types store an id and any
        // other type is ignored.
        if (outputType == OutputType.RemHitFfAmpSpeaker)
        {
            AmplifiedSpeakerCalibrationId = guid;
        }
        else if (outputType == OutputType.RemHitFfSpeaker)
        {
            SpeakerCalibrationId = guid;
        }
    }

    [OnSerialized]
    internal void OnSerialized(StreamingContext context)
    {
        // Clone serialization is skipped so that copying these settings leaves the registry
        // untouched.
        if ((context.State & StreamingContextStates.Clone) != 0)
        {
            return;
        }

        try
        {
            // The registry write is best effort: any exception is swallowed so it cannot fail the
            // serialization, and a null key is skipped.
            using (var vkey = Registry.CurrentUser.CreateSubKey(@$"Software\SelviTix\{SuiteProps.Configuration.ProgramKey}\Var",
                       true))
            {
                // Stores the effective OutputType, after the availability fallback, as its enum
                // name.
                vkey?.SetValue("RemFFType", OutputType.ToString());
            }
        }
        catch
        {
        }
    }

    #endregion
}
