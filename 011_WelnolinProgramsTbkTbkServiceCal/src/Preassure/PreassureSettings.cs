/*
 * Holds per-register calibration coefficients R1–R5 and D1–D5 plus U_op as nullable doubles,
 * raising PropertyChanged from every setter. PressureCalibrator reads one instance as the presets
 * and writes its results into a second one. A null coefficient in the presets makes the calibrator
 * leave that register's result untouched.
 */
using System;
using System.Runtime.CompilerServices;

namespace Welnolin.Programs.Tbk.TbkService.Calibration.Preassure
{
    /// <summary>
    /// Предустановки
    /// </summary>
    public class PreassureSettings : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Public backing fields, which can be read and written without the PropertyChanged
        /// notification that the matching properties raise.
        /// </summary>
        public Double? _D1;
        public Double? _D2;
        public Double? _D3;
        public Double? _D4;
        public Double? _D5;
        public Double? _R1;
        public Double? _R2;
        public Double? _R3;
        public Double? _R4;
        public Double? _R5;

        /// <summary>
        /// Unlike the other backing fields this one is private, so every change to U_op goes
        /// through the property and is announced.
        /// </summary>
        private Double? _U_op;

        public Double? U_op
        {
            get
            {
                return _U_op;
            }
            set
            {
                _U_op = value;
                OnPropertyChanged(nameof(U_op));
            }
        }



        /// <summary>
        /// Scale coefficient for register one: PressureCalibrator multiplies the preset value by
        /// the ratio of the measured reading difference to the reference reading difference to
        /// produce the new R1.
        /// </summary>
        public Double? R1
        {
            get
            {
                return _R1;
            }
            set
            {
                _R1 = value;
                OnPropertyChanged(nameof(R1));
            }
        }


        public Double? R2
        {
            get
            {
                return _R2;
            }
            set
            {
                _R2 = value;
                OnPropertyChanged(nameof(R2));
            }
        }

        public Double? R3
        {
            get
            {
                return _R3;
            }
            set
            {
                _R3 = value;
                OnPropertyChanged(nameof(R3));
            }
        }

        public Double? R4
        {
            get
            {
                return _R4;
            }
            set
            {
                _R4 = value;
                OnPropertyChanged(nameof(R4));
            }
        }

        public Double? R5
        {
            get
            {
                return _R5;
            }
            set
            {
                _R5 = value;
                OnPropertyChanged(nameof(R5));
            }
        }

        /// <summary>
        /// Offset coefficient for register one; the calibrator's new D1 is the preset D1 plus the
        /// preset R1 times a correction built from both reading pairs.
        /// </summary>
        public Double? D1
        {
            get
            {
                return _D1;
            }
            set
            {
                _D1 = value;
                OnPropertyChanged(nameof(D1));
            }
        }

        public Double? D2
        {
            get
            {
                return _D2;
            }
            set
            {
                _D2 = value;
                OnPropertyChanged(nameof(D2));
            }
        }

        public Double? D3
        {
            get
            {
                return _D3;
            }
            set
            {
                _D3 = value;
                OnPropertyChanged(nameof(D3));
            }
        }

        public Double? D4
        {
            get
            {
                return _D4;
            }
            set
            {
                _D4 = value;
                OnPropertyChanged(nameof(D4));
            }
        }

        public Double? D5
        {
            get
            {
                return _D5;
            }
            set
            {
                _D5 = value;
                OnPropertyChanged(nameof(D5));
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name when at least one handler is subscribed, and
        /// otherwise does nothing.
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
