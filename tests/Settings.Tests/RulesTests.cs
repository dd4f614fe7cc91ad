/*
 * Pins down rules inside several settings types with worked values. FittingSettings starts its
 * prescriptions from the culture and maps tests onto shared slots, and an unsupported test gives
 * Undefined. The fitting age helpers turn a birth date into age bands and client types, and back.
 * Speech-level methods add an offset to an SRT or PTA value up to a cap. AutoAudiometrySettings
 * keeps its timing values ordered, and TonePoint clamps frequency and level to the audiogram
 * range.
 */
using System;
using System.IO;
using Common.Config.TestSettings.Aud.Common;
using Common.Config.TestSettings.Aud.ToneAudiometry;
using Common.Config.TestSettings.Rem.Fitting;
using Common.Config.TestSettings.Rem.Fitting.Enum;
using Common.Interfaces.Enums;
using Xunit;

namespace Settings.Tests
{
    public class RulesTests
    {
        #region Fitting

        [Fact]
        public void PrescriptionsStartFromTheCultureAndFollowTheTest()
        {
            using (var folders = new TestFolders(culture: "fr-CA"))
            {
                var user = new TestUser(encrypted: false);
                var manager = folders.NewManager();
                manager.Load(user);
                var fitting = manager.GetSetting<FittingSettings>();
                // With fr-CA, REIG starts at NalNlv2 while REAR and HITG start at DSL.
                Assert.Equal(FittingPrescriptionType.NalNlv2, fitting.GetPrescriptionType(TestId.Reig));
                Assert.Equal(FittingPrescriptionType.DSL, fitting.GetPrescriptionType(TestId.Rear));
                Assert.Equal(FittingPrescriptionType.DSL, fitting.GetPrescriptionType(TestId.Hitg));

                // RAST shares its slot with REAR auto and REAR: NalNonlin set here reads back for
                // RearAuto and as RearFittingPrescriptionType after the reload.
                fitting.SetPrescriptionType(TestId.Rast, FittingPrescriptionType.NalNonlin);
                // HITG writes the coupler prescription.
                fitting.SetPrescriptionType(TestId.Hitg, FittingPrescriptionType.NalNlv2);
                // Custom for REIG is kept in memory but not saved: the file lacks the REIG
                // property, and the reader gets the culture default NalNlv2 back.
                fitting.SetPrescriptionType(TestId.Reig, FittingPrescriptionType.Custom);
                // Impedance takes no prescription, so setting one has no effect and reading gives
                // Undefined.
                fitting.SetPrescriptionType(TestId.Impedance, FittingPrescriptionType.CamEq);
                Assert.Equal(FittingPrescriptionType.NalNonlin, fitting.GetPrescriptionType(TestId.RearAuto));
                Assert.Equal(FittingPrescriptionType.NalNlv2, fitting.CouplerFittingPrescriptionType);
                Assert.Equal(FittingPrescriptionType.Custom, fitting.GetPrescriptionType(TestId.Reig));
                Assert.Equal(FittingPrescriptionType.Undefined, fitting.GetPrescriptionType(TestId.Impedance));
                Assert.True(manager.SaveSetting<FittingSettings>());

                var file = Path.Combine(folders.UserSettingsPath, user.Guid.ToString().ToUpper(), "FittingSettings.json");
                Assert.DoesNotContain(nameof(FittingSettings.ReigFittingPrescriptionType), File.ReadAllText(file));
                var reader = folders.NewManager();
                reader.Load(user);
                fitting = reader.GetSetting<FittingSettings>();
                Assert.Equal(FittingPrescriptionType.NalNlv2, fitting.ReigFittingPrescriptionType);
                Assert.Equal(FittingPrescriptionType.NalNonlin, fitting.RearFittingPrescriptionType);
            }
        }

        [Fact]
        public void FittingAgeFollowsTheBirthDate()
        {
            // AgeAt builds a birth date the given number of months before now.
            FittingAge AgeAt(int months) => DateTime.Now.AddMonths(-months).ToFittingAge();

            // Both 0 and 1 month give band 1, and at 12 months the band is still the month count
            // itself.
            Assert.Equal((FittingAge)1, AgeAt(0));
            Assert.Equal((FittingAge)1, AgeAt(1));
            Assert.Equal((FittingAge)12, AgeAt(12));
            // From 13 months on the bands are ranges: 13 gives Months13To15, 16 gives Months16To18
            // and 24 gives Months22To24.
            Assert.Equal(FittingAge.Months13To15, AgeAt(13));
            Assert.Equal(FittingAge.Months16To18, AgeAt(16));
            Assert.Equal(FittingAge.Months22To24, AgeAt(24));
            // 25 months already gives Years3, 216 months (18 years) gives Years18 and 217 gives
            // Adult.
            Assert.Equal(FittingAge.Years3, AgeAt(25));
            Assert.Equal(FittingAge.Years18, AgeAt(216));
            Assert.Equal(FittingAge.Adult, AgeAt(217));
            // A default or null date counts as adult.
            Assert.Equal(FittingAge.Adult, default(DateTime).ToFittingAge());
            Assert.Equal(FittingAge.Adult, ((DateTime?)null).ToFittingAge());

            // Months22To24 is still pediatric, while Years3 already maps to the adult client type.
            Assert.Equal(ClientType.Pediatric, FittingAge.Months22To24.ToClientType());
            Assert.Equal(ClientType.Adult, FittingAge.Years3.ToClientType());

            // A birth date 5 months back gives band 5, and the exact date is kept.
            var client = new FittingClientSettings { DateOfBirth = DateTime.Today.AddMonths(-5) };
            Assert.Equal((FittingAge)5, client.FittingAge);
            Assert.Equal(DateTime.Today.AddMonths(-5), client.DateOfBirth);
            // Setting FittingAge alone yields a birth date that maps back to the same band.
            Assert.Equal(FittingAge.Years4, new FittingClientSettings { FittingAge = FittingAge.Years4 }.DateOfBirth.ToFittingAge());
        }

        #endregion

        #region Speech levels

        [Fact]
        public void SpeechLevelFollowsItsMethodUpToTheCap()
        {
            // Each row pairs an SRT method with its PTA counterpart and the level both give for
            // 31: the method's offset is added, so SrtPlus20 gives 51, and for Div2Plus50 half of
            // 31 is taken as 15 and 50 is added, giving 65.
            var cases = new (DefaultSpeechLevelMethod srt, DefaultSpeechLevelMethod pta, int level)[]
            {
                (DefaultSpeechLevelMethod.Srt, DefaultSpeechLevelMethod.Pta, 31),
                (DefaultSpeechLevelMethod.SrtPlus20, DefaultSpeechLevelMethod.PtaPlus20, 51),
                (DefaultSpeechLevelMethod.SrtPlus25, DefaultSpeechLevelMethod.PtaPlus25, 56),
                (DefaultSpeechLevelMethod.SrtPlus30, DefaultSpeechLevelMethod.PtaPlus30, 61),
                (DefaultSpeechLevelMethod.SrtPlus40, DefaultSpeechLevelMethod.PtaPlus40, 71),
                (DefaultSpeechLevelMethod.SrtPlus50, DefaultSpeechLevelMethod.PtaPlus50, 81),
                (DefaultSpeechLevelMethod.SrtDiv2Plus50, DefaultSpeechLevelMethod.PtaDiv2Plus50, 65)
            };
            foreach (var (srt, pta, level) in cases)
            {
                Assert.Equal(level, srt.LevelBySrt(31));
                Assert.Equal(level, pta.LevelByPta(31));
            }
            // The optional second argument caps the result: 31 + 40 = 71 is cut to 55.
            Assert.Equal(55, DefaultSpeechLevelMethod.PtaPlus40.LevelByPta(31, 55));
            // With no cap given, 60 + 50 = 110 is held at 90.
            Assert.Equal(90, DefaultSpeechLevelMethod.SrtPlus50.LevelBySrt(60));
            // Asking a PTA method for a level by SRT, or the other way round, returns null.
            Assert.Null(DefaultSpeechLevelMethod.Pta.LevelBySrt(31));
            Assert.Null(DefaultSpeechLevelMethod.Srt.LevelByPta(31));
        }

        #endregion

        #region Auto audiometry timing

        [Fact]
        public void AutoAudiometryTimingKeepsItsOrder()
        {
            // ResponseTimeOut has a lower bound: 1200 is raised to 1500.
            var timing = new AutoAudiometrySettings { ResponseTimeOut = 1200 };
            Assert.Equal(1500, timing.ResponseTimeOut);

            // A signal duration of 2000 pushes SilenceMin and ResponseTimeOut up to 2000 and
            // SilenceMax to 2500.
            timing.SignalDuration = 2000;
            Assert.Equal(2000, timing.SilenceMin);
            Assert.Equal(2500, timing.SilenceMax);
            Assert.Equal(2000, timing.ResponseTimeOut);

            // SilenceMax cannot drop below SilenceMin, so 1000 becomes 2000, and raising
            // SilenceMin to 3000 pulls SilenceMax up to 3000 with it.
            timing.SilenceMax = 1000;
            Assert.Equal(2000, timing.SilenceMax);
            timing.SilenceMin = 3000;
            Assert.Equal(3000, timing.SilenceMax);
            // Lowering SilenceMin to 1000 leaves it at 2000, the current signal duration.
            timing.SilenceMin = 1000;
            Assert.Equal(2000, timing.SilenceMin);

            // Shortening the signal does not pull SilenceMin or ResponseTimeOut back down.
            timing.SignalDuration = 1000;
            Assert.Equal(2000, timing.SilenceMin);
            Assert.Equal(2000, timing.ResponseTimeOut);
        }

        #endregion

        #region Tone points

        [Fact]
        public void TonePointStaysOnTheAudiogram()
        {
            // Below the range both values are clamped: 0 Hz becomes 125 and -30 becomes -20.
            var low = new TonePoint(0, -30);
            Assert.Equal(125, low.Frequency);
            Assert.Equal(-20, low.Level);

            // Above the range 9000 Hz becomes 8000 and 130 becomes 120.
            var high = new TonePoint(9000, 130);
            Assert.Equal(8000, high.Frequency);
            Assert.Equal(120, high.Level);

            // Values inside the range are kept as given.
            var inside = new TonePoint(1000, 40);
            Assert.Equal(1000, inside.Frequency);
            Assert.Equal(40, inside.Level);
        }

        #endregion
    }
}
