/*
 * Stores ten nullable readings, two per pressure register for registers one to five (J11/J12
 * through J51/J52), and raises PropertyChanged from each property setter so a bound view
 * refreshes. PressureCalibrator keeps two instances, one for reference values and one for values
 * read from the device. It skips a register whenever either slot of that register's pair is null
 * in either instance. The backing fields are public, so assigning them directly changes a value
 * without any notification.
 */
using System;
using System.Runtime.CompilerServices;

namespace Welnolin.Programs.Tbk.TbkService.Calibration.Preassure
{
    /// <summary>
    /// Значения J для 1-5 регистров давления
    /// J11 - журнальное значение на первом регистре при заданном минимальном токе
    /// J12 - журнальное значение на первом регистре при заданном максимальном токе 
    /// </summary>
    public class PreassureMeasurableValues : System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Public backing fields: code that writes these instead of the properties raises no
        /// PropertyChanged event, and null stands for a reading not yet taken.
        /// </summary>
        public Double? _J11;
        public Double? _J12;
        public Double? _J21;
        public Double? _J22;
        public Double? _J31;
        public Double? _J32;
        public Double? _J41;
        public Double? _J42;
        public Double? _J51;
        public Double? _J52;

        /// <summary>
        /// First reading of register one; the calibrator pairs it with J12 and uses their
        /// difference, so both must be set before that register can be calibrated.
        /// </summary>
        public Double? J11
        {
            get
            {
                return _J11;
            }
            set
            {
                // The event is raised on every assignment, including when the new value equals the
                // old one or is null.
                _J11 = value;
                OnPropertyChanged(nameof(J11));
            }
        }
        public Double? J12
        {
            get
            {
                return _J12;
            }
            set
            {
                _J12 = value;
                OnPropertyChanged(nameof(J12));
            }
        }

        public Double? J21
        {
            get
            {
                return _J21;
            }
            set
            {
                _J21 = value;
                OnPropertyChanged(nameof(J21));
            }
        }

        public Double? J22
        {
            get
            {
                return _J22;
            }
            set
            {
                _J22 = value;
                OnPropertyChanged(nameof(J22));
            }
        }

        public Double? J31
        {
            get
            {
                return _J31;
            }
            set
            {
                _J31 = value;
                OnPropertyChanged(nameof(J31));
            }
        }

        public Double? J32
        {
            get
            {
                return _J32;
            }
            set
            {
                _J32 = value;
                OnPropertyChanged(nameof(J32));
            }
        }

        public Double? J41
        {
            get
            {
                return _J41;
            }
            set
            {
                _J41 = value;
                OnPropertyChanged(nameof(J41));
            }
        }

        public Double? J42
        {
            get
            {
                return _J42;
            }
            set
            {
                _J42 = value;
                OnPropertyChanged(nameof(J42));
            }
        }

        public Double? J51
        {
            get
            {
                return _J51;
            }
            set
            {
                _J51 = value;
                OnPropertyChanged(nameof(J51));
            }
        }

        public Double? J52
        {
            get
            {
                return _J52;
            }
            set
            {
                _J52 = value;
                OnPropertyChanged(nameof(J52));
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Sends the given property name to subscribers and does nothing when no handler is
        /// attached. The setters pass nameof explicitly, so the CallerMemberName default only
        /// applies to direct calls made without an argument.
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
