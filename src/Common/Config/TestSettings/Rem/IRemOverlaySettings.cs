namespace Common.Config.TestSettings.Rem
{
    // Mark the REM settings by the overlays their graphs can show.

    public interface IRemTargetOverlaySettings
    {
    }

    /// <summary>
    /// Like the one above, these interfaces declare no members, so implementing one adds only the
    /// type.
    /// </summary>
    public interface IRemThresholdOverlaySettings
    {
    }

    public interface IRemMpoOverlaySettings
    {
    }

    public interface IRemReurOverlaySettings
    {
    }

    public interface IRemKemarOverlaySettings
    {
    }

    public interface IRemHLOverlaySettings
    {
    }

    public interface IRemSpeechOGramOverlaySettings
    {
    }
}
