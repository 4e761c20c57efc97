/*
 * Holds the thermal calibration coefficients, R_op and eight per-sensor DR values, as nullable
 * doubles that raise PropertyChanged when set. TermoCalibrator reads one instance as presets and
 * writes into a second one. In CalcDR it divides the new R_op by the preset R_op, so the R_op
 * values of both instances feed every DR result.
 */
using System;
using System.Runtime.CompilerServices;

namespace Welnolin.Programs.Tbk.TbkService.Calibration.Termo
{    /// <summary>
     /// Предустановки
     /// </summary>
    public class RSettings : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Public backing fields for DR1–DR8; assigning them directly skips PropertyChanged.
        /// </summary>
        public Double? _DR1;
        public Double? _DR2;
        public Double? _DR3;
        public Double? _DR4;
        public Double? _DR5;
        public Double? _DR6;
        public Double? _DR7;
        public Double? _DR8;

        /// <summary>
        /// Unlike the DR fields this one is private, so R_op changes always go through the
        /// notifying property.
        /// </summary>
        private Double? _R_op;

        /// <summary>
        /// Scale value: the calibrator computes a new R_op from the preset one and the two R11−R12
        /// differences. DR results are computed only while both the preset and the result R_op are
        /// non-null.
        /// </summary>
        public Double? R_op
        {
            get
            {
                return _R_op;
            }
            set
            {
                _R_op = value;
                OnPropertyChanged(nameof(R_op));
            }
        }
        /// <summary>
        /// Additive correction for sensor one, recomputed from the preset DR1, the R11 readings and
        /// the R_op ratio.
        /// </summary>
        public Double? DR1
        {
            get
            {
                return _DR1;
            }
            set
            {
                _DR1 = value;
                OnPropertyChanged(nameof(DR1));
            }
        }
        public Double? DR2
        {
            get
            {
                return _DR2;
            }
            set
            {
                _DR2 = value;
                OnPropertyChanged(nameof(DR2));
            }
        }
        public Double? DR3
        {
            get
            {
                return _DR3;
            }
            set
            {
                _DR3 = value;
                OnPropertyChanged(nameof(DR3));
            }
        }
        public Double? DR4
        {
            get
            {
                return _DR4;
            }
            set
            {
                _DR4 = value;
                OnPropertyChanged(nameof(DR4));
            }
        }
        public Double? DR5
        {
            get
            {
                return _DR5;
            }
            set
            {
                _DR5 = value;
                OnPropertyChanged(nameof(DR5));
            }
        }
        public Double? DR6
        {
            get
            {
                return _DR6;
            }
            set
            {
                _DR6 = value;
                OnPropertyChanged(nameof(DR6));
            }
        }
        public Double? DR7
        {
            get
            {
                return _DR7;
            }
            set
            {
                _DR7 = value;
                OnPropertyChanged(nameof(DR7));
            }
        }
        public Double? DR8
        {
            get
            {
                return _DR8;
            }
            set
            {
                _DR8 = value;
                OnPropertyChanged(nameof(DR8));
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged for the given name only when a handler is subscribed.
        /// </summary>
        public void OnPropertyChanged([CallerMemberName]String prop = "")
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(prop));
            }
        }

    }
}
