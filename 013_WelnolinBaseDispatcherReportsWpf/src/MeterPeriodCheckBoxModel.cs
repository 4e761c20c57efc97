/*
 * Holds one row of a period selector for binding, made of a period start and its period type, and
 * raises PropertyChanged on each change. Setting CurrentPeriodType also announces the derived
 * flags and PeriodText, so controls bound to IsWinter, IsMixed or the text refresh together.
 * PeriodText shows a custom string only for MIXED rows and the type's description otherwise. Two
 * rows are equal when start and type match, which keeps Equals, GetHashCode and the operators
 * consistent.
 */
using Welnolin.Base.Dispatcher.Entities.Enums;
using Welnolin.Common.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices.ComTypes;

namespace Welnolin.Base.Dispatcher.Reports.WpfUI
{
    public class MeterPeriodCheckboxModel : INotifyPropertyChanged
    {
        private DateTime _periodStart;
        private MeterPeriodType _currentPeriodType;
        private bool _isExistingPeriodStart;
        private string _periodText;

        public MeterPeriodCheckboxModel(DateTime periodStart, MeterPeriodType currentPeriodType)
        {
            PeriodStart = periodStart;
            CurrentPeriodType = currentPeriodType;
        }

        /// <summary>
        /// The types the row's combobox offers: the two that the period window accepts.
        /// </summary>
        public List<ValueDescription> PeriodTypes { get; } = new List<ValueDescription>
        {
            new ValueDescription { Value = MeterPeriodType.MORE90, Description = MeterPeriodType.MORE90.Description() },
            new ValueDescription { Value = MeterPeriodType.LESSOREQUAL90, Description = MeterPeriodType.LESSOREQUAL90.Description() }
        };

        public bool IsWinter => CurrentPeriodType == MeterPeriodType.WINTER;
        public bool IsSummer => CurrentPeriodType == MeterPeriodType.SUMMER;
        public bool IsMixed => CurrentPeriodType == MeterPeriodType.MIXED;
        public bool IsNotMixed => !IsMixed;

        public string PeriodText
        {
            // Reading _periodText only while MIXED means text set for a mixed day stays stored but
            // is hidden once the type changes back to a fixed one.
            get => IsMixed ? _periodText : CurrentPeriodType.Description();
            set
            {
                _periodText = value;
                OnPropertyChanged(nameof(PeriodText));
            }
        }

        public bool IsExistingPeriodStart
        {
            get => _isExistingPeriodStart;
            set
            {
                _isExistingPeriodStart = value;
                OnPropertyChanged(nameof(IsExistingPeriodStart));
            }
        }

        public DateTime PeriodStart
        {
            get => _periodStart;
            set
            {
                _periodStart = value;
                OnPropertyChanged(nameof(PeriodStart));
            }
        }


        public MeterPeriodType CurrentPeriodType
        {
            get => _currentPeriodType;
            set
            {
                _currentPeriodType = value;

                // Every property computed from the type is announced here, so a new property
                // derived from CurrentPeriodType needs its own notification added, or bound views
                // keep the old value.
                OnPropertyChanged(nameof(CurrentPeriodType));
                OnPropertyChanged(nameof(IsWinter));
                OnPropertyChanged(nameof(IsSummer));
                OnPropertyChanged(nameof(IsMixed));
                OnPropertyChanged(nameof(IsNotMixed));
                OnPropertyChanged(nameof(PeriodText));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        internal void OnCurrentPeriodTypeChange()
        {
            OnPropertyChanged("MeterPeriodType");
        }
        protected bool Equals(MeterPeriodCheckboxModel other)
        {
            // Compares only start and type and ignores IsExistingPeriodStart and PeriodText, so
            // rows that differ only in those count as equal.
            return _periodStart.Equals(other._periodStart) && _currentPeriodType == other._currentPeriodType;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            if (obj.GetType() != this.GetType()) return false;
            return Equals((MeterPeriodCheckboxModel)obj);
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // unchecked lets the multiply by 397 wrap on overflow instead of throwing, and the
                // hash uses the same two fields as Equals.
                return (_periodStart.GetHashCode() * 397) ^ (int)_currentPeriodType;
            }
        }

        public static bool operator ==(MeterPeriodCheckboxModel left, MeterPeriodCheckboxModel right)
        {
            // Resolves to the static object.Equals, which returns true for two nulls, false for
            // one null, and otherwise calls the override above.
            return Equals(left, right);
        }

        public static bool operator !=(MeterPeriodCheckboxModel left, MeterPeriodCheckboxModel right)
        {
            return !Equals(left, right);
        }
    }
}
