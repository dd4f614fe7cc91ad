/*
 * Covers how KeyMapSettings is saved and loaded. With encryption on, Save writes KeyMap.cjson in
 * the common settings folder without the plain text of its bindings, and a new instance reads the
 * binding back. On load, an unreadable KeyMap.cjson is written to Trace and loading moves on to
 * the plain files. When the common KeyMap.json can be read it is used alone, and the protected
 * KeyMap.json is not merged in. Once the common file is removed, the protected file supplies the
 * bindings.
 */
using System.Diagnostics;
using System.IO;
using System.Text;
using Common.Config.Suite;
using Common.Interfaces.Enums;
using Xunit;

namespace Settings.Tests
{
    public class KeyMapTests
    {
        [Fact]
        public void SavedKeyMapIsEncryptedAndReadBack()
        {
            using (var folders = new TestFolders(encrypted: true))
            {
                var keyMap = new KeyMapSettings();
                // A new instance with no stored file reports IsEmpty; adding one module map with a
                // key clears it.
                Assert.True(keyMap.IsEmpty);
                keyMap.ModuleKeyMaps[ModuleId.Hit] = new KeyMapSetting();
                keyMap.ModuleKeyMaps[ModuleId.Hit].Keys["F5"] = "StartTest";
                Assert.False(keyMap.IsEmpty);
                keyMap.Save();

                // Encryption is checked on the raw bytes: the bound action name must not appear as
                // UTF-8 text.
                var bytes = File.ReadAllBytes(Path.Combine(folders.CommonSettingsPath, "KeyMap.cjson"));
                Assert.DoesNotContain("StartTest", Encoding.UTF8.GetString(bytes));
                Assert.Equal("StartTest", new KeyMapSettings().ModuleKeyMaps[ModuleId.Hit].Keys["F5"]);
            }
        }

        [Fact]
        public void UnreadableFileIsReportedAndTheNextOneIsTried()
        {
            using (var folders = new TestFolders(encrypted: true))
            {
                File.WriteAllText(Path.Combine(folders.CommonSettingsPath, "KeyMap.cjson"), "{ not json");
                File.WriteAllText(Path.Combine(folders.ProtectedSettingsPath, "KeyMap.json"), "{ \"GeneralKeyMap\": { \"Keys\": { \"F1\": \"Protected\" } } }");
                var common = Path.Combine(folders.CommonSettingsPath, "KeyMap.json");
                File.WriteAllText(common, "{ \"TestKeyMaps\": { \"Reig\": { \"Keys\": { \"F2\": \"Common\" } } } }");
                var warnings = new StringBuilder();
                // The listener writes trace output into the StringBuilder, and it is removed in
                // finally so it does not stay registered after this test.
                var listener = new TextWriterTraceListener(new StringWriter(warnings));
                Trace.Listeners.Add(listener);
                try
                {
                    var keyMap = new KeyMapSettings();
                    Assert.False(keyMap.IsEmpty);
                    Assert.Equal("Common", keyMap.TestKeyMaps[TestId.Reig].Keys["F2"]);
                    // GeneralKeyMap is only set in the protected file, so it being empty shows
                    // that file was not merged with the common one.
                    Assert.True(keyMap.GeneralKeyMap.IsEmpty);
                    // Flush before reading, since the listener's writer may still hold buffered
                    // text.
                    listener.Flush();
                    Assert.Contains("KeyMap.cjson", warnings.ToString());
                    // Only the broken file is reported; the readable files raise no warning.
                    Assert.DoesNotContain("KeyMap.json", warnings.ToString());

                    // With the common plain file gone, the protected file is the one that supplies
                    // the bindings.
                    File.Delete(common);
                    keyMap = new KeyMapSettings();
                    Assert.False(keyMap.IsEmpty);
                    Assert.Equal("Protected", keyMap.GeneralKeyMap.Keys["F1"]);
                }
                finally
                {
                    Trace.Listeners.Remove(listener);
                }
            }
        }
    }
}
