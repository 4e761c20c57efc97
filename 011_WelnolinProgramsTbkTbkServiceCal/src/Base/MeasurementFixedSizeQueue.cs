/*
 * Turns a stream of possibly missing measurements into one stable reading. Enqueue keeps only the
 * newest MaxSize values and then tries Read. Read accepts their average only when the window is
 * full, holds no null, and every value lies within AcceptableOffsetBetweenMeasurementValues of
 * that average. An accepted average stays in ReadedValue until a later window is accepted, so
 * nulls or scattered values never clear it.
 */
using System;
using System.Collections.Generic;

namespace Welnolin.Programs.Tbk.TbkService.Calibration.Base
{
    public class MeasurementFixedSizeQueue
    {
        private readonly Queue<double?> _lastValues = new Queue<double?>();
        public readonly double AcceptableOffsetBetweenMeasurementValues;
        public readonly int MaxSize;
        private double? _readedValue;

        public MeasurementFixedSizeQueue(int maxSize, double acceptableOffsetBetweenMeasurementValues)
        {
            // A MaxSize of zero keeps the queue empty, so no reading is ever accepted.
            MaxSize = maxSize;
            // A negative offset is stored as its absolute value, so the tolerance is never
            // negative.
            AcceptableOffsetBetweenMeasurementValues = Math.Abs(acceptableOffsetBetweenMeasurementValues);
        }

        public bool HasValue => _readedValue != null;

        public double ReadedValue
        {
            // Throws InvalidOperationException until a first window has been accepted; check
            // HasValue first.
            get { return _readedValue.Value; }
        }

        public void Enqueue(double? value)
        {
            _lastValues.Enqueue(value);
            while (_lastValues.Count > MaxSize) _lastValues.Dequeue();
            Read();
        }

        private bool Read()
        {
            if (!IsReadyForCalc()) return false;
            var average = GetAverage();
            // With MaxSize 4 and offset 0.01, the values 20.00, 20.01, 20.00 and 20.05 average to
            // 20.015; 20.05 lies 0.035 away, so the window is rejected and the previous reading
            // stays.
            if (!CheckAcceptableOffsetBetweenMeasurementValues(average)) return false;
            _readedValue = average;
            return true;
        }

        private double GetAverage()
        {
            var value = 0d;
            var count = 0d;
            foreach (var doubleData in _lastValues)
            {
                if (!doubleData.HasValue) continue;
                count++;
                value += doubleData.Value;
            }

            // Runs only after IsReadyForCalc has confirmed a full window with no nulls, so count
            // equals MaxSize and is never zero here.
            value /= count;
            return value;
        }

        private bool IsReadyForCalc()
        {
            if (_lastValues.Count < MaxSize || _lastValues.Count == 0) return false;
            foreach (var doubleData in _lastValues)
                if (!doubleData.HasValue)
                    return false;
            return true;
        }

        private bool CheckAcceptableOffsetBetweenMeasurementValues(double average)
        {
            foreach (var doubleData in _lastValues)
                if (Math.Abs(doubleData.Value - average) > AcceptableOffsetBetweenMeasurementValues)
                    return false;
            return true;
        }
    }
}
