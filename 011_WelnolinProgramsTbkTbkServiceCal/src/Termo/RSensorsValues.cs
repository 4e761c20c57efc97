/*
 * Holds nine nullable temperature-sensor resistance values, R11 and R12 for the first sensor and
 * R2 to R8 for the rest, raising PropertyChanged from every setter. TermoCalibrator keeps one
 * instance of reference values and one of device readings. The R11–R12 difference scales R_op, and
 * R11 and R2–R8 each feed one DR result.
 */
using System;
using System.Runtime.CompilerServices;

namespace Welnolin.Programs.Tbk.TbkService.Calibration.Termo
{
    /// <summary>
    /// Значения 1-8 датчиков температуры
    /// </summary>
    public class RSensorsValues : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Public backing fields; writing them directly bypasses the notification, and null marks a
        /// value not yet known.
        /// </summary>
        public  Double? _R11;
        public Double? _R12;
        public  Double? _R2;
        public  Double? _R3;
        public  Double? _R4;
        public  Double? _R5;
        public  Double? _R6;
        public  Double? _R7;
        public  Double? _R8;

        /// <summary>
        /// The calibrator uses R11 twice: in the R11 − R12 difference for R_op, and on its own for
        /// DR1.
        /// </summary>
        public Double? R11
        {
            get
            {
                return _R11;
            }
            set
            {
                _R11 = value;
                OnPropertyChanged(nameof(R11));
            }
        }
        /// <summary>
        /// R12 appears only in the difference used to scale R_op.
        /// </summary>
        public Double? R12
        {
            get
            {
                return _R12;
            }
            set
            {
                _R12 = value;
                OnPropertyChanged(nameof(R12));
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
        public Double? R6
        {
            get
            {
                return _R6;
            }
            set
            {
                _R6 = value;
                OnPropertyChanged(nameof(R6));
            }
        }
        public Double? R7
        {
            get
            {
                return _R7;
            }
            set
            {
                _R7 = value;
                OnPropertyChanged(nameof(R7));
            }
        }
        public Double? R8
        {
            get
            {
                return _R8;
            }
            set
            {
                _R8 = value;
                OnPropertyChanged(nameof(R8));
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name when a handler is attached, and otherwise
        /// does nothing.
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
