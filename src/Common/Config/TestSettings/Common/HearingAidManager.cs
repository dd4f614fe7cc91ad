/*
 * Keeps the library of named hearing-aid presets and the settings assigned to each ear, and
 * persists the per-ear assignment as JSON. The constructor loads preset files and then the saved
 * assignment. GetHearingAid and SetHearingAid maintain a dictionary that holds either one shared
 * SameEarside entry or separate Left and Right entries. The manager subscribes to PropertyChanged
 * of each stored settings object, turns its edits into LeftHearingAid/RightHearingAid
 * notifications and sets m_changed. Save writes only while m_changed is set and runs at process
 * exit.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using Common.Interfaces.Enums;
using Common.Localization.Properties;
using Common.SuiteTools;
using Seldavex.MvvmTools.Collections;
using Seldavex.MvvmTools.Collections.Interfaces;
using Seldavex.MvvmTools.Helpers.Implementations;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Common.Config.TestSettings.Common
{
  [JsonObject(MemberSerialization.OptIn)]
  public class HearingAidManager : PropertyChangeHelper
  {
    /// <summary>
    /// Fixed identity of the built-in default preset; IsDefault, GetDefault and CanDeletePreset all
    /// compare against it.
    /// </summary>
    private static Guid c_defaultGuid = new Guid("7CC4F8C9-AB46-4700-A24A-B4C4BF94CFEC");
    private Guid m_defaultHearingAid;
    private readonly IObservableCollection<HearingAidSettings> m_availableHearingAidPresets =
      new ObservableCollection<HearingAidSettings>();
    private Dictionary<Earside, HearingAidSettings> m_hearingAids;
    /// <summary>
    /// Dirty flag for the JSON assignment file, set by edits and by SetHearingAid and cleared after
    /// Save.
    /// </summary>
    private bool m_changed;

    public HearingAidManager()
    {
      SuiteProps.Register(this);
      string hapPath = Path.Combine(SuiteProps.Configuration.DataPath, "HearingAids");
      if (Directory.Exists(hapPath))
      {
        // Only files whose Load returns true become presets; files that fail to read are skipped
        // without notice.
        string[] files = Directory.EnumerateFiles(hapPath, "*.haid").ToArray();
        foreach (var file in files)
        {
          HearingAidSettings hearingAid = new HearingAidSettings();
          if (hearingAid.Load(file))
          {
            m_availableHearingAidPresets.Add(hearingAid);
          }
        }
      }
      else
      {
        FileHelper.CreateDirectory(hapPath, false);
      }
      // ToList materialises the sorted order before Clear, since OrderBy is evaluated lazily over
      // the same collection. Re-adding keeps the same collection instance that
      // AvailableHearingAidPresets returns.
      List<HearingAidSettings> sortedPresets = m_availableHearingAidPresets.OrderBy(hi => hi.Name).ToList();
      m_availableHearingAidPresets.Clear();
      foreach (var preset in sortedPresets)
      {
        m_availableHearingAidPresets.Add(preset);
      }
      // The default preset always sits at index 0, ahead of the name-sorted files, and exists in
      // memory only.
      HearingAidSettings defaultHearingAid = new HearingAidSettings(Resources.Default ?? "") { Guid = c_defaultGuid };
      m_availableHearingAidPresets.Insert(0, defaultHearingAid);

      // Fills the private JsonProperty members DefaultHearingAid and HearingAids from the saved
      // file, going through their setters.
      JsonTools.Load(this, Path.Combine(hapPath, "HearingAidSettings.json"), new StringEnumConverter());
      if (m_hearingAids == null)
      {
        m_hearingAids = new Dictionary<Earside, HearingAidSettings>();
      }
      // Guarantees at least one entry, so that with nothing saved the ear lookups and
      // IsSameEarside start from a shared SameEarside setting.
      if (m_hearingAids.Count == 0)
      {
        m_hearingAids.Add(Earside.SameEarside, new HearingAidSettings());
      }
      foreach (KeyValuePair<Earside, HearingAidSettings> keyValuePair in m_hearingAids)
      {
        keyValuePair.Value.PropertyChanged += OnHearingAidPropertyChanged;
      }
      AppDomain.CurrentDomain.ProcessExit += (s, e) => Save();
      // Reset last because the setters called while loading set the flag, which would otherwise
      // force a write of unchanged data at exit.
      m_changed = false;
    }

    [JsonProperty]
    private Guid DefaultHearingAid
    {
      get
      {
        return m_defaultHearingAid;
      }

      set
      {
        if (SetProperty( value, ref m_defaultHearingAid))
        {
          m_changed = true;
        }
      }
    }

    [JsonProperty]
    private Dictionary<Earside, HearingAidSettings> HearingAids
    {
      get
      {
        return m_hearingAids;
      }
      set
      {
        if (m_hearingAids == value)
        {
          return;
        }
        m_hearingAids = value;
        m_changed = true;
      }
    }

    public bool IsSameEarside
    {
      get
      {
        // True only while one shared entry serves both ears; SetHearingAid for a single side
        // removes that entry.
        return m_hearingAids?.ContainsKey(Earside.SameEarside) ?? false;
      }
    }

    public bool IsDefault(HearingAidSettings hi)
    {
      return (hi.Guid == c_defaultGuid);
    }

    public HearingAidSettings GetDefault()
    {
      // First throws if no preset has the default Guid. The constructor inserts one and
      // DeletePreset refuses to remove it.
      return AvailableHearingAidPresets.First( (x)=>(x.Guid == c_defaultGuid));
    }

    public IObservableCollection<HearingAidSettings> AvailableHearingAidPresets
    {
      get
      {
        return m_availableHearingAidPresets;
      }
    }

    public void SavePreset(string name, HearingAidSettings settings)
    {
      // SaveAs renames the settings and writes them to a file named after the new name. The preset
      // is then appended after the sorted entries.
      settings.SaveAs(name);
      AvailableHearingAidPresets.Add(settings);
    }
    
    public bool CanDeletePreset(HearingAidSettings hiSettings)
    {
      return ((hiSettings != null) && (hiSettings.Guid != c_defaultGuid));
    }

    public bool DeletePreset(HearingAidSettings hiSettings)
    {
      // Removal from the list must succeed before the file is deleted, so a settings object that
      // is not in the list leaves the disk untouched.
      if (!CanDeletePreset(hiSettings) || !m_availableHearingAidPresets.Remove(hiSettings))
      {
        return false;
      }
      hiSettings.Delete();
      return true;
    }

    public HearingAidSettings GetHearingAid(Earside earside, HearingAidSettings baseHearingAidSetings = null)
    {
      return GetHearingAid(earside, baseHearingAidSetings, true);
    }

    /// <summary>
    /// Lookup order: exact side, then the shared entry unless strictEarside, then a clone of the
    /// given base, the default preset or the first preset. Example: with only SameEarside stored
    /// and a strict Left request, the clone is stored under Left and the shared entry moves to
    /// Right. The final non-strict lookup then returns the dictionary's Left object, which is a
    /// further clone made by SetHearingAid.
    /// </summary>
    private HearingAidSettings GetHearingAid(Earside earside, HearingAidSettings baseHearingAidSetings, bool strictEarside)
    {
      HearingAidSettings hearingAid;
      if (m_hearingAids.TryGetValue(earside, out hearingAid))
      {
        return hearingAid;
      }
      if (!strictEarside && m_hearingAids.TryGetValue(Earside.SameEarside, out hearingAid))
      {
        return hearingAid;
      }
      hearingAid = baseHearingAidSetings;
      if (hearingAid == null)
      {
        hearingAid = AvailableHearingAidPresets.FirstOrDefault(hi => IsDefault(hi));
      }
      if (hearingAid == null)
      {
        hearingAid = AvailableHearingAidPresets.FirstOrDefault();
      }
      if (hearingAid != null)
      {
        hearingAid = (HearingAidSettings)hearingAid.Clone();
        SetHearingAid(earside, hearingAid);
        // Re-read because SetHearingAid stores its own clone, and for dual-like sides stores it
        // under SameEarside.
        hearingAid = GetHearingAid(earside, null, false);
      }
      return hearingAid;
    }

    public void SetHearingAid(Earside earside, HearingAidSettings settings)
    {
      // None is treated as the shared setting.
      if (earside == Earside.None)
      {
        earside = Earside.SameEarside;
      }
      if (m_hearingAids.TryGetValue(earside, out var existingHearingAid) && (settings == existingHearingAid))
      {
        return;
      }
      // Handlers are detached from every entry and reattached after the rewrite. Removed entries
      // therefore stop reporting, and each kept entry has exactly one subscription.
      foreach (KeyValuePair<Earside, HearingAidSettings> keyValuePair in m_hearingAids)
      {
        keyValuePair.Value.PropertyChanged -= OnHearingAidPropertyChanged;
      }
      if (earside.IsLikeDualSide())
      {
        m_hearingAids.Remove(Earside.Left);
        m_hearingAids.Remove(Earside.Right);
        // A dual-like side replaces both per-ear entries with one shared clone.
        m_hearingAids[Earside.SameEarside] = (HearingAidSettings)settings.Clone();
        OnPropertyChanged(nameof(LeftHearingAid));
        OnPropertyChanged(nameof(RightHearingAid));
      }
      else
      {
        m_hearingAids[earside] = (HearingAidSettings)settings.Clone();
        // Splitting a shared setting moves the previous shared object to the opposite ear, so that
        // ear keeps its values. If it is the same object as settings it is cloned first, so the
        // two ears never share one instance.
        if (m_hearingAids.TryGetValue(Earside.SameEarside, out var hearingAid))
        {
          m_hearingAids.Remove(Earside.SameEarside);
          if (hearingAid == settings)
          {
            hearingAid = (HearingAidSettings)hearingAid.Clone();
          }
          m_hearingAids.Add(earside.Opposite(), hearingAid);
        }
        OnPropertyChanged(earside == Earside.Left ? nameof(LeftHearingAid) : nameof(RightHearingAid));
      }
      foreach (KeyValuePair<Earside, HearingAidSettings> keyValuePair in m_hearingAids)
      {
        keyValuePair.Value.PropertyChanged += OnHearingAidPropertyChanged;
      }
      m_changed = true;
    }

    private void OnHearingAidPropertyChanged(object sender, PropertyChangedEventArgs args)
    {
      // Any edit other than Name or Description clears the Name, so the edited settings stop
      // carrying a preset name. The resulting Name notification passes this check without clearing
      // again.
      if (args.PropertyName != nameof(HearingAidSettings.Name) && args.PropertyName != nameof(HearingAidSettings.Description))
      {
        (sender as HearingAidSettings).Name = null;
      }
      // With a shared entry both ear getters return the same object, so both notifications fire.
      if (sender == LeftHearingAid)
      {
        OnPropertyChanged(nameof(LeftHearingAid));
      }
      if (sender == RightHearingAid)
      {
        OnPropertyChanged(nameof(RightHearingAid));
      }
      m_changed = true;
    }

    public HearingAidSettings LeftHearingAid
    {
      // Non-strict, so a shared entry is returned. If the dictionary holds nothing usable, the
      // getter creates and stores a setting, which marks the manager as changed.
      get
      {
        return GetHearingAid(Earside.Left, null, false);
      }
    }

    public HearingAidSettings RightHearingAid
    {
      get
      {
        return GetHearingAid(Earside.Right, null, false);
      }
    }

    private void Save(bool force = false)
    {
      // A forced call writes even without edits; the path is the same file the constructor read.
      if (m_changed | force)
      {
        JsonTools.Save(this, Path.Combine(SuiteProps.Configuration.DataPath, "HearingAids", "HearingAidSettings.json"), new StringEnumConverter());
        m_changed = false;
      }
    }
  }
}
