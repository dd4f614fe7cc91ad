namespace Common.Config.TestSettings.Impedance
{
    /// <summary>
    /// Scaling of the tympanogram's compliance axis.
    /// </summary>
    public enum TympScaleFactor
    {
        /// <summary>
        /// Auto is 0 and so the default value of this enum.
        /// </summary>
        Auto,
        Fixed
    }
}
