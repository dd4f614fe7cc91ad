namespace Common.Config.TestSettings.Hit
{
    /// <summary>
    /// Fitting settings of the HIT module.
    /// </summary>
    public class HitFittingSettings : Settings
    {
    }
}
