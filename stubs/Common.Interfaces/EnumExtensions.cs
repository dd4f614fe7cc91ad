// Stand-in for the suite's Common.Interfaces assembly (enum extensions): only the members Settings.dll uses.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.Interfaces.Enums
{
    public static class AccessLevelExtensions
    {
        /// <summary>
        /// The higher of the two levels.
        /// </summary>
        public static AccessLevel Max(this AccessLevel level, AccessLevel other)
        {
            return other > level ? other : level;
        }
    }

    public static class SignalTypeExtensions
    {
        /// <summary>
        /// A microphone signal: one channel.
        /// </summary>
        public static bool IsMono(this SignalType signalType)
        {
            return signalType == SignalType.Live;
        }

        /// <summary>
        /// A signal played from files (with playlists).
        /// </summary>
        public static bool IsMedia(this SignalType signalType)
        {
            return signalType == SignalType.Fix || signalType == SignalType.CdromTrack;
        }
    }

    public static class EarsideExtensions
    {
        public static bool IsLikeDualSide(this Earside earside)
        {
            return earside == Earside.Both || earside == Earside.SameEarside;
        }

        public static Earside Opposite(this Earside earside)
        {
            switch (earside)
            {
                case Earside.Left:
                    return Earside.Right;
                case Earside.Right:
                    return Earside.Left;
                default:
                    return earside;
            }
        }
    }

    public static class OutputTypeExtensions
    {
        /// <summary>
        /// Air conduction output worn at the ear.
        /// </summary>
        public static bool IsAC(this OutputType output)
        {
            return output == OutputType.HeadPhones
                || output == OutputType.InsertPhone
                || output == OutputType.EarSpeaker
                || output == OutputType.TwoChannel;
        }

        /// <summary>
        /// Bone conduction output.
        /// </summary>
        public static bool IsBC(this OutputType output)
        {
            return output == OutputType.BoneConductor;
        }

        /// <summary>
        /// Free field (loudspeaker) output.
        /// </summary>
        public static bool IsFF(this OutputType output)
        {
            return output == OutputType.Free_Field_Left
                || output == OutputType.RemHitFfSpeaker
                || output == OutputType.RemHitFfAmpSpeaker;
        }

        public static bool IsAir(this OutputType output)
        {
            return output.IsAC() || output.IsFF();
        }

        public static bool IsPlayback(this OutputType output)
        {
            return output == OutputType.Playback
                || output == OutputType.TwoChannel
                || output == OutputType.Sim8258;
        }

        /// <summary>
        /// A single transducer (not the two-channel or simulator outputs).
        /// </summary>
        public static bool IsTransducer(this OutputType output)
        {
            return (output.IsAC() && output != OutputType.TwoChannel)
                || output.IsBC()
                || output.IsFF()
                || output == OutputType.Playback;
        }

        public static OutputType Output(this OutputType output)
        {
            // This enum has no per-side variants, so every value is already the physical output.
            return output;
        }
    }

    public static class FittingPrescriptionTypeExtensions
    {
        public static bool IsReigFittingSupported(this FittingPrescriptionType type)
        {
            return type == FittingPrescriptionType.NalNlv2
                || type == FittingPrescriptionType.NalNonlin
                || type == FittingPrescriptionType.CamEq
                || type == FittingPrescriptionType.Generic;
        }

        public static bool IsRearFittingSupported(this FittingPrescriptionType type)
        {
            return type == FittingPrescriptionType.NalNlv2
                || type == FittingPrescriptionType.DSL
                || type == FittingPrescriptionType.NalNonlin;
        }

        public static bool IsHitFittingSupported(this FittingPrescriptionType type)
        {
            return type == FittingPrescriptionType.NalNlv2
                || type == FittingPrescriptionType.DSL
                || type == FittingPrescriptionType.NalNonlin;
        }

        public static bool IsCustom(this FittingPrescriptionType type)
        {
            return type == FittingPrescriptionType.Custom;
        }

        public static IList<FittingPrescriptionType> GetReigPrescriptionTypes()
        {
            return GetTypes(IsReigFittingSupported);
        }

        public static IList<FittingPrescriptionType> GetRearPrescriptionTypes()
        {
            return GetTypes(IsRearFittingSupported);
        }

        public static IList<FittingPrescriptionType> GetHitPrescriptionTypes()
        {
            return GetTypes(IsHitFittingSupported);
        }

        private static IList<FittingPrescriptionType> GetTypes(Func<FittingPrescriptionType, bool> isSupported)
        {
            return Enum.GetValues(typeof(FittingPrescriptionType))
                .Cast<FittingPrescriptionType>()
                .Where(isSupported)
                .ToList();
        }
    }
}
