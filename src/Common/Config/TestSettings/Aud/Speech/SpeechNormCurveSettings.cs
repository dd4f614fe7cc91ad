/*
 * Loads and lists speech norm curves. SpeechNormCurveSetting is one curve set read from an .snc
 * JSON file through JsonTools when it is constructed with a path. SpeechNormCurveSettings builds
 * the choices from a "--" placeholder with no file, followed by each .snc file in the SpeechNorms
 * folder under the data path. It then preselects the first entry whose language matches the
 * current culture. SelectedCurve is hidden from JSON, and SelectedCurveFileName looks the
 * selection up again by file name.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Common.Config.Attributes;
using Common.SuiteTools;
using Newtonsoft.Json;

namespace Common.Config.TestSettings.Aud.Speech
{
  public class SpeechNormCurveSetting
  {
    private readonly string m_filePath;
    private string m_name;
    private string m_language;
    private double? m_zeroLevel;
    private List<List<System.Windows.Point>> m_curves = new List<List<System.Windows.Point>>();
    private System.Windows.Media.Color? m_curveColor;
    private System.Windows.Media.Color? m_fillColor;

    public SpeechNormCurveSetting(string filePath)
    {
      m_filePath = filePath;
      // A null path gives an entry with no curves and nothing loaded; the "--" placeholder is
      // built this way.
      if (filePath != null)
      {
        Load(filePath);
      }
    }

    /// <summary>
    /// Path.GetFileName returns null for a null path, so the placeholder's FileName is null.
    /// </summary>
    public string FileName => Path.GetFileName(m_filePath);

    public string Name
    {
      get { return m_name; }
      set { m_name = value; }
    }

    public string Language
    {
      get { return m_language; }
      set { m_language = value; }
    }

    public double? ZeroLevel
    {
      get { return m_zeroLevel; }
      set { m_zeroLevel = value; }
    }

    /// <summary>
    /// A list of curves.
    /// <para/>
    /// Except from very special cases there should be only one curve.
    /// </summary>
    public List<List<System.Windows.Point>> Curves
    {
      get { return m_curves; }
      set { m_curves = value; }
    }

    public System.Windows.Media.Color? Color
    {
      get { return m_curveColor; }
      set { m_curveColor = value; }
    }

    public System.Windows.Media.Color? FillColor
    {
      get { return m_fillColor; }
      set { m_fillColor = value; }
    }

    public override string ToString()
    {
      return m_name;
    }

    public void Save(string path)
    {
      // Writes to the given path only when there are curves and the entry came from a file, so the
      // placeholder and empty entries are never written.
      if (m_curves.Count > 0 && m_filePath != null)
      {
        JsonTools.Save(this, path);
      }
    }

    public void Load(string path = null)
    {
      // Curves are cleared first so that loading replaces the existing points instead of appending
      // to them.
      m_curves.Clear();

      // Without an argument it reloads from the constructor's path; a null or empty path skips
      // loading and leaves no curves.
      if (path == null)
      {
        path = m_filePath;
      }

      if (!string.IsNullOrEmpty(path))
      {
        JsonTools.Load(this, path);
      }
    }
  }

  public class SpeechNormCurveSettings : Settings
  {
    public const string StorageFolder = "SpeechNorms";
    public const string FileExtension = ".snc";
    private SpeechNormCurveSetting m_selectedCurve;
    private readonly List<SpeechNormCurveSetting> m_availableSettings = new List<SpeechNormCurveSetting>();

    public SpeechNormCurveSettings()
    {
      // The placeholder always comes first, with a null Language and an empty Curves list.
      m_availableSettings.Add(new SpeechNormCurveSetting(null) { Name = "--" });

      // Load settings in config folder
      var root = Path.Combine(SuiteProps.Configuration.DataPath, StorageFolder);
      // A missing folder leaves the placeholder as the only choice.
      if (Directory.Exists(root))
      {
        foreach (string file in Directory.EnumerateFiles(root, "*" + FileExtension))
        {
          m_availableSettings.Add(new SpeechNormCurveSetting(file));
        }
      }

      // Default to curve with same culture ('en', 'sv', 'de)
      m_selectedCurve = m_availableSettings.FirstOrDefault(s => CultureProps.HasCulture(s.Language));
    }

    [DoNotShow, JsonIgnore]
    public bool IsEmpty => SelectedCurve == null || SelectedCurve.Curves?.Count == 0;

    [DoNotShow, JsonIgnore]
    public IEnumerable<SpeechNormCurveSetting> AvailableSettings => m_availableSettings;

    [DoNotShow, JsonIgnore]
    [View(ViewType.ComboBox)]
    [Group("Speech_Group")]
    [Label("SpeechNormCurve_Desc")]
    public SpeechNormCurveSetting SelectedCurve
    {
      get { return m_selectedCurve; }
      set
      {
        // Also notifies SelectedCurveFileName, so the file name shown and stored follows the
        // selection.
        if (SetProperty(value, ref m_selectedCurve))
        {
          OnPropertyChanged(nameof(SelectedCurveFileName));
        }
      }
    }

    /// <summary>
    /// File name of the selected norm curve (.snc).
    /// <para/>
    /// If the name doesn't match any file then <see cref="SelectedCurve"/> will be null.
    /// </summary>
    [DoNotShow]
    public string SelectedCurveFileName
    {
      get { return m_selectedCurve?.FileName; }
      set
      {
        // An unknown name selects null. Because the placeholder's FileName is null, assigning null
        // selects the "--" entry instead.
        SelectedCurve = m_availableSettings.FirstOrDefault(n => n.FileName == value);
      }
    }
  }
}
