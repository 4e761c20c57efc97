/*
 * Keeps a meter's list of typed periods in step with the per-row checkbox models.
 * AddOrMergeNewPeriod turns one edited row into a period, replaces it or inserts it in start
 * order, then drops neighbours of equal type. FillCheckboxesAccordingToMeterPeriods works the
 * other way: it sweeps the checkboxes once, gives each the type of its period, and marks days
 * holding a change as MIXED.
 */
using Welnolin.Base.Dispatcher.Entities;
using Welnolin.Base.Dispatcher.Entities.Enums;
using System;
using System.Collections.Generic;

namespace Welnolin.Base.Dispatcher.Reports.WpfUI
{
    public static class MeterPeriodHelper
    {
        public static List<MeterPeriod> AddOrMergeNewPeriod( MeterPeriodCheckboxModel checkboxModel, List<MeterPeriod> meterPeriods, Meter currentMeter,  int checkoutHour)
        {
           // Without a value type the data is treated as hourly, so no checkout-hour shift is
           // applied.
           return AddOrMergeNewPeriod(checkboxModel, meterPeriods, currentMeter, MeterValueType.HOUR, checkoutHour);
        }

        public static List<MeterPeriod> AddOrMergeNewPeriod(MeterPeriodCheckboxModel checkboxModel, List<MeterPeriod> meterPeriods, Meter currentMeter, MeterValueType meterValueType, int checkoutHour)
        {
            var newMeterPeriod = new MeterPeriod(currentMeter, checkboxModel.PeriodStart, checkboxModel.CurrentPeriodType);
            if (meterValueType == MeterValueType.DAY)
            {
                newMeterPeriod.PeriodStart = newMeterPeriod.PeriodStart.AddHours(checkoutHour); //добавление часа начала учетного дня чтобы определить время дня
            }

            AddOrReplacePeriod(meterPeriods, newMeterPeriod, meterValueType);
            // AddOrReplacePeriod changes the passed list in place, and the merged result is a new
            // list that keeps only the periods where the type changes.
            return MergePeriods(meterPeriods);
        }




        private static void AddOrReplacePeriod(List<MeterPeriod> meterPeriods, MeterPeriod newMeterPeriod, MeterValueType meterValueType)
        {
            // When a period has exactly the same start, only its type is overwritten, and the list
            // is neither trimmed nor re-sorted.
            var existingPeriodIndex = meterPeriods.FindIndex(p => p.PeriodStart == newMeterPeriod.PeriodStart);
            if (existingPeriodIndex != -1) //день, который уже существует в БД, нужно заменить
            {
                meterPeriods[existingPeriodIndex].PeriodType = newMeterPeriod.PeriodType;
                return;
            }


            if (meterValueType == MeterValueType.DAY)
            {
                var periodStart = newMeterPeriod.PeriodStart;
                var periodEnd = periodStart.AddHours(23);
                // With checkout hour 9 the new day starts at 09:00, so entries from 09:00 to 08:00
                // next day are removed.
                meterPeriods.RemoveAll(mp => mp.PeriodStart >= periodStart && mp.PeriodStart <= periodEnd);
                // если день отображается в графике как часовой и он будет изменет на дневной должно быть удаление всех часовых записей
            }
            meterPeriods.Add(newMeterPeriod);
            meterPeriods.Sort((x, y) => x.PeriodStart.CompareTo(y.PeriodStart)); //сортировка по дате начала периода в востходящем порядке
            
        }

        private static List<MeterPeriod> MergePeriods(List<MeterPeriod> meterPeriods)
        {
            // The list holds at least one entry here, because AddOrReplacePeriod either matched or
            // added a period. Types A, A, B, B, A keep the first, third and fifth periods.
            var lastSavedPeriodType = meterPeriods[0].PeriodType;
            var mergedPeriods = new List<MeterPeriod>() { meterPeriods[0] };
            for (int i = 1; i < meterPeriods.Count; i++)
            {
                var meterPeriod = meterPeriods[i];
                if (meterPeriod.PeriodType != lastSavedPeriodType)
                {
                    mergedPeriods.Add(meterPeriod);
                    lastSavedPeriodType = meterPeriod.PeriodType;
                }
      
            }

            return mergedPeriods;
        }

        


        public static void FillCheckboxesAccordingToMeterPeriods(IList<MeterPeriodCheckboxModel> periodCheckboxes, List<MeterPeriod> meterPeriods, MeterPeriodType defaultPeriodType, DateTime? periodEndDate, int checkoutHour)
        {
            FillCheckboxesAccordingToMeterPeriods(periodCheckboxes, meterPeriods, defaultPeriodType, periodEndDate, MeterValueType.HOUR, checkoutHour);
        }

        public static void FillCheckboxesAccordingToMeterPeriods(IList<MeterPeriodCheckboxModel> periodCheckboxes, List<MeterPeriod> meterPeriods, MeterPeriodType defaultPeriodType, DateTime? periodEndDate, MeterValueType meterValueType, int checkoutHour)
        {
            var checkboxIndex = 0;
            var lastPeriodType = defaultPeriodType;

            var date = meterPeriods.Count > 0 ? (DateTime?)meterPeriods[0].PeriodStart : periodEndDate; //данная переменная будет определять флаг '?' mixed

            // Runs one pass more than there are periods. The first pass gives the default type to
            // checkboxes before the first period, and each later pass fills up to the next start,
            // or the end date, with the type of the period just passed.
            for (int i = 0; i < meterPeriods.Count + 1; i++)
            {
                // checkboxIndex carries over between passes, so each checkbox is visited once, and
                // both lists must be in ascending start order.
                checkboxIndex = SetPeriodTypeUntilDate(periodCheckboxes, checkboxIndex, date, lastPeriodType, meterValueType, periodEndDate, checkoutHour);

                date = i + 1 < meterPeriods.Count ? (DateTime?)meterPeriods[i + 1].PeriodStart : periodEndDate; //конец периода равен началу следующего или даты конца отчета
                if (i < meterPeriods.Count)
                {
                    lastPeriodType = meterPeriods[i].PeriodType;
                }
            }

        }




        private static int SetPeriodTypeUntilDate(IList<MeterPeriodCheckboxModel> periodCheckboxes, int checkboxIndex, DateTime? dateUntilNeedToSetType, MeterPeriodType currentPeriodType, MeterValueType meterValueType, DateTime? periodEndDate, int checkoutHour)
        {
            // For DAY the checkbox start is shifted by the checkout hour so that it matches period
            // starts shifted the same way. A null boundary makes the comparison false and ends the
            // sweep.
            while (checkboxIndex < periodCheckboxes.Count && periodCheckboxes[checkboxIndex].PeriodStart.AddHours(meterValueType == MeterValueType.DAY ? checkoutHour : 0) < dateUntilNeedToSetType)
            {
                if (periodCheckboxes[checkboxIndex].CurrentPeriodType != currentPeriodType) //если тип в чекбоксе не совпадает с текущим то выполняется присвоение значения
                {
                    periodCheckboxes[checkboxIndex].CurrentPeriodType = currentPeriodType; //присвоение выбранного элемента enum в переменную в которую забинден контрол типа radio button 
                }

                if (meterValueType == MeterValueType.DAY && dateUntilNeedToSetType != periodEndDate)
                    // Проверка на год в котором всего 1 день "переход" , то есть нет необходимости в значении "MIXED"
                {
                    // With checkout hour 9, a row starting at midnight covers 09:00 to 08:00 next
                    // day, so a boundary at 15:00 makes it MIXED and one at 09:00 next day does
                    // not.
                    if (periodCheckboxes[checkboxIndex].PeriodStart.AddHours(checkoutHour + 23) >= dateUntilNeedToSetType) //24 hours = 23 + checkoutHour
                    {
                        periodCheckboxes[checkboxIndex].CurrentPeriodType = MeterPeriodType.MIXED;
                        periodCheckboxes[checkboxIndex].PeriodText = $"Переход в {dateUntilNeedToSetType.Value.ToShortTimeString()}";
                    }
                }

                checkboxIndex++;
            }
                   
                
            return checkboxIndex;
        }
    }

}
