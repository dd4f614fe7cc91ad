/*
 * A hearing-aid parameter set for fitting and test settings, with change notification, JSON
 * persistence in a .haid file and cloning. Load and SaveAs set Path. Once IsLoaded is true, each
 * property notification passes through OnPropertyChanged to SaveInternal and rewrites the file, so
 * edits persist immediately. While IsLoaded is false, as during Load or before the first save,
 * changes stay in memory. After deserialisation, empty frequency lists receive default values, and
 * Clone gives each copy a new Guid and its own list contents.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using Common.Config.Attributes;
using Common.Localization.Properties;
using Common.SuiteTools;
using Seldavex.MvvmTools.Collections;
using Seldavex.MvvmTools.Collections.Interfaces;
using Common.Interfaces.Enums;
using Seldavex.MvvmTools.Helpers.Implementations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Common.Config.TestSettings.Common
{
  public partial class HearingAidSettings
    : Settings, ICloneable
  {
    public HearingAidSettings(string name)
      : this()
    {
      Name = name;
    }

    /// <summary>
    /// Identity that HearingAidManager uses to recognise the default preset. Load assigns a new one
    /// when the file holds none, and Clone always replaces it.
    /// </summary>
    [DoNotShow]
    [CloneIgnore]
    public Guid Guid { get; set; }

    [DoNotShow]
    public string Name
    {
      get
      {
        return m_name;
      }
      set
      {
        if (SetProperty(value, ref m_name))
        {
          OnPropertyChanged(nameof(Description));
        }
      }
    }
    string m_name;

    public override string ToString()
    {
      return Name;
    }

    [DoNotShow]
    [JsonIgnore]
    public string Description
    {
      get
      {
        // Example: Name "Demo" and HearingAidType Simulator give "Demo (Simulator)"; an empty or
        // null Name gives just "Simulator".
        string description = "";
        if (!string.IsNullOrEmpty(Name))
        {
          description += $"{Name} (";
        }
        description += $"{HearingAidType}";
        if (!string.IsNullOrEmpty(Name))
        {
          description += ")";
        }
        return description;
      }
    }

    [DoNotShow]
    [JsonIgnore]
    [CloneIgnore]
    public string FileName
    {
      get
      {
        // Spaces become underscores, so "My Aid" gives "My_Aid.haid". SaveAs, and Load without a
        // path, use this name under DataPath/HearingAids.
        return Name.Replace(" ", "_") + ".haid";
      }
    }

    [Target("Fitting")]
    [ExcludedValues(HiType.NoHi, HiType.HearingSetsBone, HiType.HearingSetsAir)]
    [Label(nameof(Resources.HearingAidType_Desc))]
    public HiType HearingAidType
    {
      get
      {
        return m_hearingAidType;
      }
      set
      {
        // These two values are excluded from the editor by the attribute and mapped to Simulator
        // when assigned, for example from a file, so the setter never stores them.
        if (value == HiType.HearingSetsBone || value == HiType.HearingSetsAir)
        {
          value = HiType.Simulator;
        }
        if (SetProperty(value, ref m_hearingAidType))
        {
          OnPropertyChanged(nameof(Description));
        }
      }
    }
    HiType m_hearingAidType;

    [Target("Fitting")]
    [AvailableValuesList(HiVentTypes.OPEN, HiVentTypes.CLOSED, HiVentTypes.DOMED, HiVentTypes.ETUBE, HiVentTypes.ITE, HiVentTypes.VENT)]
    [Label(nameof(Resources.VentSize_Desc))]
    public HiVentTypes VentSize
    {
      get
      {
        return m_ventSize;
      }
      set
      {
        if (SetProperty(value, ref m_ventSize))
        {
          OnPropertyChanged(nameof(Description));
        }
      }
    }
    HiVentTypes m_ventSize;

    [Target("Fitting")]
    [ExcludedValues(HiTubing.HT_NORMAL)]
    [Label(nameof(Resources.Tubing_Desc))]
    public HiTubing Tubing
    {
      get
      {
        return m_tubing;
      }
      set
      {
        if (SetProperty(value, ref m_tubing))
        {
          OnPropertyChanged(nameof(Description));
        }
      }
    }
    HiTubing m_tubing;

    [Target("Fitting")]
    [ExcludedValues(HiDepth.UNDEFINED)]
    [Label(nameof(Resources.FittingDepth_Desc))]
    public HiDepth FittingDepth
    {
      get
      {
        return m_fittingDepth;
      }
      set
      {
        if (SetProperty(value, ref m_fittingDepth))
        {
          OnPropertyChanged(nameof(Description));
        }
      }
    }
    HiDepth m_fittingDepth;

    [Target("Fitting")]
    [Label(nameof(Resources.IsBinaural_Desc))]
    public bool? IsBinaural
    {
      get
      {
        return m_isBinaural;
      }
      set
      {
        SetProperty(value, ref m_isBinaural);
      }
    }
    bool? m_isBinaural;

    [Target("Fitting")]
    [ExcludedValues(HiCompressionSpeed.NONE)]
    [Label(nameof(Resources.CompressionSpeed_Desc))]
    public HiCompressionSpeed CompressionSpeed
    {
      get
      {
        return m_compressionSpeed;
      }
      set
      {
        SetProperty(value, ref m_compressionSpeed);
      }
    }
    HiCompressionSpeed m_compressionSpeed;

    [Target("Fitting")]
    [ExcludedValues(HiCircuitType.HiNoCircuit)]
    [Label(nameof(Resources.CircuitType_Desc))]
    public HiCircuitType CircuitType
    {
      get
      {
        return m_circuitType;
      }
      set
      {
        if (SetProperty(value, ref m_circuitType))
        {
          OnPropertyChanged(nameof(NumberOfChannels));
          OnPropertyChanged(nameof(Description));
        }
      }
    }
    HiCircuitType m_circuitType;

    [Target("Fitting")]
    [View(ViewType.IntList, 1, 8000)]
    [Label(nameof(Resources.CrossOverFrequencies_Desc))]
    public IObservableCollection<int> CrossoverFrequencies
    {
      get
      {
        return m_crossoverFrequencies;
      }
    }
    readonly ObservableCollection<int> m_crossoverFrequencies;

    [DoNotShow]
    [JsonIgnore]
    [CloneIgnore]
    public int NumberOfChannels
    {
      get
      {
        // A one-channel circuit always reports 1. Otherwise the count is one more than the number
        // of crossovers, so the four default crossovers give 5.
        return (CircuitType != HiCircuitType.HiOneChannel) ? CrossoverFrequencies.Count + 1 : 1;
      }
    }

    [Target("HIT")]
    [View(ViewType.IntList, 1, 8000)]
    [Label(nameof(Resources.HFAFrequencies_Desc))]
    public IObservableCollection<int> HfaFrequencies
    {
      get
      {
        return m_hfaFrequencies;
      }
    }
    readonly ObservableCollection<int> m_hfaFrequencies;

    [Target("HIT")]
    [View(ViewType.IntList, 1, 8000)]
    [Label(nameof(Resources.AgcTestFrequencies_Desc))]
    public IObservableCollection<int> AgcTestFrequencies
    {
      get
      {
        return m_agcTestFrequencies;
      }
    }
    readonly ObservableCollection<int> m_agcTestFrequencies;

    [Target("HIT")]
    [AvailableValuesRange(0.1, 1.5, 0.1)]
    [View(ViewType.ComboBox)]
    [Label(nameof(Resources.Voltage_Desc))]
    public double Voltage
    {
      get
      {
        return m_voltage;
      }
      set
      {
        SetProperty(value, ref m_voltage);
      }
    }
    double m_voltage;

    /// <summary>
    /// Target file of Save; JsonIgnore keeps this path out of the file itself.
    /// </summary>
    [DoNotShow]
    [JsonIgnore]
    [CloneIgnore]
    internal string Path { get; set; }

    [DoNotShow]
    [JsonIgnore]
    [CloneIgnore]
    public bool IsLoaded { get; set; }

    public bool Load(string path)
    {
      try
      {
        // A null path falls back to the name-based file, which needs Name to be set already.
        Path = path ?? System.IO.Path.Combine(SuiteProps.Configuration.DataPath, "HearingAids", FileName);
        // Kept false while reading, so setters triggered by deserialisation do not write the
        // half-read file back through SaveInternal.
        IsLoaded = false;
        // The list properties are get-only, so Json.NET adds the values it reads to the existing
        // lists. Clearing first makes file values replace earlier contents rather than append to
        // them.
        CrossoverFrequencies.Clear();
        HfaFrequencies.Clear();
        AgcTestFrequencies.Clear();
        if (!JsonTools.Load(this, Path, new StringEnumConverter()))
          return false;
        IsLoaded = true;
        // A file without a stored Guid gets a fresh one in memory, and it reaches disk only on the
        // next save.
        if (Guid == Guid.Empty)
        {
          Guid = Guid.NewGuid();
        }
        return true;
      }
      catch (Exception)
      {
      }
      // Any exception while reading is reported as false, the same as a failed JsonTools.Load.
      return false;
    }

    public void Save()
    {
      JsonTools.Save(this, Path, JsonTools.Flags.None, new StringEnumConverter());
      // From here on, each property change saves automatically.
      IsLoaded = true;
    }

    public void SaveAs(string name, string path = null)
    {
      // Cleared first because setting Name raises notifications that would otherwise write to the
      // old Path before it is replaced.
      IsLoaded = false;
      Name = name;
      Path = path ?? System.IO.Path.Combine(SuiteProps.Configuration.DataPath, "HearingAids", FileName);
      Save();
    }

    public void Delete()
    {
      // A settings object that was never saved or loaded has no Path, and File.Exists then returns
      // false, so nothing is deleted.
      if (File.Exists(Path))
      {
        File.Delete(Path);
      }
    }

    private void SaveInternal()
    {
      if (IsLoaded)
      {
        Save();
      }
    }

    /// <summary>
    /// Forwards a change in one of the three lists as a property notification, which in turn
    /// triggers the auto-save.
    /// </summary>
    private void OnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args)
    {
      if (sender == m_crossoverFrequencies)
      {
        OnPropertyChanged(nameof(CrossoverFrequencies));
      }
      else if (sender == m_hfaFrequencies)
      {
        OnPropertyChanged(nameof(HfaFrequencies));
      }
      else if (sender == m_agcTestFrequencies)
      {
        OnPropertyChanged(nameof(AgcTestFrequencies));
      }
    }

    public override object Clone()
    {
      // Replaces the Guid so the copy never counts as the default preset. It then refills the
      // copy's lists element by element from this instance, so they hold the same values whatever
      // the field-level copy left in them.
      HearingAidSettings clone = (HearingAidSettings)CloneHelper.CloneObject(this);
      clone.Guid = Guid.NewGuid();
      clone.CrossoverFrequencies.Clear();
      foreach (var value in CrossoverFrequencies)
      {
        clone.CrossoverFrequencies.Add(value);
      }
      clone.HfaFrequencies.Clear();
      foreach (var value in HfaFrequencies)
      {
        clone.HfaFrequencies.Add(value);
      }
      clone.AgcTestFrequencies.Clear();
      foreach (var value in AgcTestFrequencies)
      {
        clone.AgcTestFrequencies.Add(value);
      }
      return clone;
    }

    [OnDeserializing]
    internal void OnDeserializing(StreamingContext context)
    {
      // Emptied before reading for the same reason as in Load: Json.NET appends to the existing
      // get-only lists.
      CrossoverFrequencies.Clear();
      HfaFrequencies.Clear();
      AgcTestFrequencies.Clear();
    }

    [OnDeserialized]
    internal void OnDeserialized(StreamingContext context)
    {
      // Defaults apply to each list only when the file supplied no values: 1000, 1600 and 2500 for
      // HFA, 500, 1000, 2000 and 4000 for crossovers, and 1000 for AGC.
      if (HfaFrequencies.Count == 0)
      {
        HfaFrequencies.Add(1000);
        HfaFrequencies.Add(1600);
        HfaFrequencies.Add(2500);
      }

      if (CrossoverFrequencies.Count == 0)
      {
        CrossoverFrequencies.Add(500);
        CrossoverFrequencies.Add(1000);
        CrossoverFrequencies.Add(2000);
        CrossoverFrequencies.Add(4000);
      }

      if (AgcTestFrequencies.Count == 0)
      {
        AgcTestFrequencies.Add(1000);
      }
    }

    protected override void OnPropertyChanged([CallerMemberName]string propertyName = null)
    {
      // Every notification, including Description and list changes, ends in SaveInternal. One edit
      // can therefore write the file several times while IsLoaded is true.
      base.OnPropertyChanged(propertyName);
      SaveInternal();
    }
  }
}
