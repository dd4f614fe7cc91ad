/*
 * Checks that InputCalibrationSettings writes an input gain to AudiometryInput.json as soon as it
 * is set, and that a new instance reads it back by signal type, ear side and optional playlist
 * name. The second test pins down the key rules: Live ignores the ear side, Fix keeps entries with
 * and without a playlist apart, and Tone drops the playlist name. A missing gain reads as null
 * from TryGetInputGain but as 0 from GetInputGain.
 */
using System.IO;
using Common.Config.Suite.Aud;
using Common.Interfaces.Enums;
using Xunit;

namespace Settings.Tests
{
    public class InputCalibrationTests
    {
        [Fact]
        public void GainsAreSavedWhenSetAndReadBackByANewInstance()
        {
            using (var folders = new TestFolders())
            {
                // No Save call follows, so the file existing right afterwards shows that setting a
                // gain writes it at once.
                new InputCalibrationSettings().SetInputGain(SignalType.Tone, Earside.Left, 1.5);
                Assert.True(File.Exists(Path.Combine(folders.DataPath, "Calibration", "AudiometryInput.json")));

                var next = new InputCalibrationSettings();
                Assert.Equal(1.5, next.GetInputGain(SignalType.Tone, Earside.Left));
                Assert.Null(next.TryGetInputGain(SignalType.Tone, Earside.Right));
                // The right ear was never set: TryGetInputGain gives null for it, while
                // GetInputGain turns that into 0.
                Assert.Equal(0, next.GetInputGain(SignalType.Tone, Earside.Right));
            }
        }

        [Fact]
        public void MonoSignalsShareOneKeyAndOnlyMediaSignalsKeepPlaylists()
        {
            using (new TestFolders())
            {
                var calibration = new InputCalibrationSettings();
                calibration.SetInputGain(SignalType.Live, Earside.Left, 2);
                // Fix with and without a playlist name are two separate entries, so 3 and 4 both
                // survive.
                calibration.SetInputGain(SignalType.Fix, Earside.Right, "List A", 3);
                calibration.SetInputGain(SignalType.Fix, Earside.Right, 4);
                // For Tone the playlist name is dropped, so this lands on the plain Tone/Right
                // entry that reads back as 5.
                calibration.SetInputGain(SignalType.Tone, Earside.Right, "List A", 5);

                var next = new InputCalibrationSettings();
                // Live was set for the left ear but reads back for the right ear and with no side
                // at all.
                Assert.Equal(2, next.GetInputGain(SignalType.Live, Earside.Right));
                Assert.Equal(2, next.GetInputGain(SignalType.Live));
                Assert.Equal(3, next.GetInputGain(SignalType.Fix, Earside.Right, "List A"));
                Assert.Equal(4, next.GetInputGain(SignalType.Fix, Earside.Right));
                // An unknown playlist does not fall back to the plain Fix entry; it reads as null.
                Assert.Null(next.TryGetInputGain(SignalType.Fix, Earside.Right, "List B"));
                Assert.Equal(5, next.GetInputGain(SignalType.Tone, Earside.Right));
            }
        }
    }
}
