/*
 * Holds a frequency and a level, clamping frequency to 125–8000 and level to −20–120 and raising
 * PropertyChanged when a value is stored; the Point constructor maps X to frequency and Y to
 * level.
 */
using Seldavex.MvvmTools.Helpers;
using Seldavex.MvvmTools.Helpers.Implementations;
using System.ComponentModel;
using System.Windows;


namespace Common.Config.TestSettings.Aud.ToneAudiometry {
    public class TonePoint : PropertyChangeHelper, INotifyPropertyChanged {

        private double m_frequency = 0;
        private double m_level = 0;

        /// <summary>
        /// Leaves both values at 0 without running the setters, so Frequency starts below its 125
        /// minimum.
        /// </summary>
        public TonePoint() {
        }

        public TonePoint(Point point) {
            Frequency = point.X;
            Level = point.Y;
        }

        public TonePoint(double frequency, double level) {
            Frequency = frequency;
            Level = level;
        }

        public double Frequency {
            get => m_frequency;
            set {
                // Clamping runs before the equality check, so setting 50 stores 125 and raises no
                // event if 125 is already held.
                if (value < 125) value = 125;
                if (value > 8000) value = 8000;
                if (value == m_frequency) return;
                m_frequency = value;
                OnPropertyChanged(nameof(Frequency));
            }
        }

        public double Level {
            get => m_level;
            set {
                if (value == m_level) return;
                if (value < -20) value = -20;
                if (value > 120) value = 120;
                m_level = value;
                OnPropertyChanged(nameof(Level));
            }
        }


    }

}
