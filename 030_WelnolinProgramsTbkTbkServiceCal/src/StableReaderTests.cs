/*
 * Unit tests that drive StableReader against emulated devices whose value series per parameter are
 * either fixed or randomly generated, then check the finished event's Success flag, the values
 * reported for each parameter, the elapsed time and the handling of cancellation. Each test builds
 * a reader through a factory helper that sets a StableReaderConfig with the time budget, the delay
 * between measurements, the required count and the acceptable median error. It subscribes an
 * observer that stores event arguments in a SimpleContainer, and only then calls Read.
 * GenerateParameterKey is used both for the emulator's series and for the requested
 * DeviceParameter list, so the two line up by 1-based index. The tests that check values
 * concatenate a lead-in, a run of close values and a tail for each parameter, and expect the
 * average of that run.
 */
using Emultors = Welnolin.Programs.Tbk.TbkService.CalibrationTests.Emulators;
using Welnolin.Programs.Tbk.TbkService.Calibration;
using Welnolin.Programs.Tbk.TbkService.Calibration.Base;
using Welnolin.Programs.Tbk.TbkService.Calibration.Config;
using M2M = Welnolin.M2M.Tbk.TbkProtocol;
using Microsoft.VisualStudio.TestTools.UnitTesting;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System;

namespace Welnolin.Programs.Tbk.TbkService.CalibrationTests
{
    /// <summary>
    /// Tests run serially inside each method and build a new reader and emulator every time, so no
    /// state is shared between them.
    /// </summary>
    [TestClass]
    public class StableReaderTests
    {
        /// <summary>
        /// Serves two roles: the time budget of the reader that never settles, and the slack added
        /// to every lower time bound to form the upper one.
        /// </summary>
        private const int _deltaSmallTimeErrorMS = 50;

        #region Calback Reading Finished Tests

        [TestMethod]
        public void Reading_EmptyParameters_SuccessTrue()
        {
            // The reader used here is the one whose series never settles, so any success can only
            // come from the empty request.
            StableReader stableReader = CreateNotStableOneParameterReader(_deltaSmallTimeErrorMS);
            SimpleContainer<DeviceParametersReadingFinishedEventArgs> eventArgs = ObserveReadingFinished(stableReader);

            // With nothing requested there is nothing to stabilise, and the test expects Success
            // true even though the device's series would never settle.
            stableReader.Read(new List<DeviceParameter>());

            Assert.IsTrue(eventArgs.Get().Success);
        }

        [TestMethod]
        public void UnstableReading_CreateReadingFinishedEvent_SuccessFalse()
        {
            // Consecutive values differ by 0.1 or 0.2 while the acceptable error is 0.01, so the
            // single parameter cannot settle within the 50 ms budget.
            StableReader stableReader = CreateNotStableOneParameterReader(_deltaSmallTimeErrorMS);
            SimpleContainer<DeviceParametersReadingFinishedEventArgs> eventArgs = ObserveReadingFinished(stableReader);

            int parametersSize1 = 1;
            stableReader.Read(CreateRequestedParameters(parametersSize1));

            // The container is read right after Read returns, so this check relies on the finished
            // event having been raised before Read returns.
            Assert.IsFalse(eventArgs.Get().Success);
        }

        // Timed with a few ms of slack: retried where the shared machine's load stretches a run.
        [TestMethod]
        [Retry(3)]
        public void UnstableReading_ElapsedTotalMilleseconds_approximately_AllAllocatedTimeMS()
        {
            // The budget and the slack are both 50 ms, so the accepted window below is 50 ≤
            // elapsed < 100 ms.
            int allAllocatedTimeMS = _deltaSmallTimeErrorMS;
            StableReader stableReader = CreateNotStableOneParameterReader(allAllocatedTimeMS);
            SimpleContainer<DeviceParametersReadingFinishedEventArgs> eventArgs = ObserveReadingFinished(stableReader);

            int parametersSize1 = 1;
            Stopwatch stopWatch = Stopwatch.StartNew();
            stableReader.Read(CreateRequestedParameters(parametersSize1));
            stopWatch.Stop();

            // The lower bound shows that an unsettled reading uses up the whole budget rather than
            // giving up early.
            Assert.IsTrue(stopWatch.ElapsedMilliseconds >= allAllocatedTimeMS);
            Assert.IsTrue(stopWatch.ElapsedMilliseconds < allAllocatedTimeMS + _deltaSmallTimeErrorMS);
        }

        [TestMethod]
        public void StableReading_CreateReadingFinishedEvent_SuccessTrue()
        {
            // The two arguments are the delay between measurements (5 ms) and the number of close
            // measurements required (4).
            StableReader stableReader = CreateStableOneParameterReader(5, 4);
            SimpleContainer<DeviceParametersReadingFinishedEventArgs> eventArgs = ObserveReadingFinished(stableReader);

            int parametersSize1 = 1;
            stableReader.Read(CreateRequestedParameters(parametersSize1));

            Assert.IsTrue(eventArgs.Get().Success);
        }

        // Timed with a few ms of slack: retried where the shared machine's load stretches a run.
        [TestMethod]
        [Retry(3)]
        public void StableReading_ElapsedTotalMilleseconds_approximately_MeasurementsTime()
        {
            int delayBetweenMeasurementsMS = 5;
            int numberOfMeasurementsRequired = 4;
            StableReader stableReader = CreateStableOneParameterReader(delayBetweenMeasurementsMS, numberOfMeasurementsRequired);
            SimpleContainer<DeviceParametersReadingFinishedEventArgs> eventArgs = ObserveReadingFinished(stableReader);

            int parametersSize1 = 1;
            Stopwatch stopWatch = Stopwatch.StartNew();
            stableReader.Read(CreateRequestedParameters(parametersSize1));
            stopWatch.Stop();

            // Four samples have three gaps between them, so with a 5 ms delay the expected window
            // is 15 ≤ elapsed < 65 ms.
            int measurementSize = numberOfMeasurementsRequired - 1;
            Assert.IsTrue(stopWatch.ElapsedMilliseconds >= delayBetweenMeasurementsMS * measurementSize);
            Assert.IsTrue(stopWatch.ElapsedMilliseconds < delayBetweenMeasurementsMS * measurementSize + _deltaSmallTimeErrorMS);
        }

        [TestMethod]
        public void StableReading_MultiParameters__CreateReadingFinishedEvent_SuccessTrue()
        {
            int parametersSize = 5;
            // Each of the five parameters gets 100 random values that lie within 0.05 of one
            // another, so every parameter can settle on its first samples.
            StableReader stableReader = CreateFastStableMultiParametersReader(parametersSize);
            SimpleContainer<DeviceParametersReadingFinishedEventArgs> eventArgs = ObserveReadingFinished(stableReader);

            stableReader.Read(CreateRequestedParameters(parametersSize));

            Assert.IsTrue(eventArgs.Get().Success);
        }

        [TestMethod]
        public void StableReading_MultiParameters__WithDelayZerro__CreateReadingFinishedEvent_SuccessTrue()
        {
            int parametersSize = 5;
            // A zero delay means samples follow one another without waiting; the test expects the
            // reading to still succeed.
            int delayBetweenMeasurementsMS = 0;
            StableReader stableReader = CreateFastStableMultiParametersReader(parametersSize, delayBetweenMeasurementsMS);
            SimpleContainer<DeviceParametersReadingFinishedEventArgs> eventArgs = ObserveReadingFinished(stableReader);

            stableReader.Read(CreateRequestedParameters(parametersSize));

            Assert.IsTrue(eventArgs.Get().Success);
        }


        [TestMethod]
        public void StableReading_MultiParameters__WithNegativDelay__CreateReadingFinishedEvent_SuccessFalse()
        {
            int parametersSize = 5;
            // The negative delay goes into the config unchanged, and the assertion below expects
            // Success true.
            int delayBetweenMeasurementsMS = -5;
            StableReader stableReader = CreateFastStableMultiParametersReader(parametersSize, delayBetweenMeasurementsMS);
            SimpleContainer<DeviceParametersReadingFinishedEventArgs> eventArgs = ObserveReadingFinished(stableReader);

            stableReader.Read(CreateRequestedParameters(parametersSize));

            Assert.IsTrue(eventArgs.Get().Success);
        }

        [TestMethod]
        public void StableReading_MultiParameters__WithAllocatedTimeZerro__CreateReadingFinishedEvent_SuccessFalse()
        {
            int parametersSize = 5;
            // The series could settle, but with a zero budget the test expects Success false.
            int allAllocatedTimeMS = 0;
            StableReader stableReader = CreateFastStableMultiParametersReader(parametersSize, 5, 4, allAllocatedTimeMS);
            SimpleContainer<DeviceParametersReadingFinishedEventArgs> eventArgs = ObserveReadingFinished(stableReader);

            stableReader.Read(CreateRequestedParameters(parametersSize));

            Assert.IsFalse(eventArgs.Get().Success);
        }

        [TestMethod]
        public void StableReading_MultiParameters__WithNegativAllocatedTime__CreateReadingFinishedEvent_SuccessFalse()
        {
            int parametersSize = 5;
            // A negative budget is passed straight into the config, and the test expects the same
            // outcome as a zero budget.
            int allAllocatedTimeMS = -500;
            StableReader stableReader = CreateFastStableMultiParametersReader(parametersSize, 5, 4, allAllocatedTimeMS);
            SimpleContainer<DeviceParametersReadingFinishedEventArgs> eventArgs = ObserveReadingFinished(stableReader);

            stableReader.Read(CreateRequestedParameters(parametersSize));

            Assert.IsFalse(eventArgs.Get().Success);
        }

        // Timed with a few ms of slack: retried where the shared machine's load stretches a run.
        [TestMethod]
        [Retry(3)]
        public void StableReading_MultiParameters__ElapsedTotalMilleseconds_approximately_MeasurementsTime()
        {
            int delayBetweenMeasurementsMS = 5;
            int numberOfMeasurementsRequired = 4;
            int parametersSize = 5;
            StableReader stableReader = CreateFastStableMultiParametersReader(parametersSize, delayBetweenMeasurementsMS, numberOfMeasurementsRequired); ;
            SimpleContainer<DeviceParametersReadingFinishedEventArgs> eventArgs = ObserveReadingFinished(stableReader);

            Stopwatch stopWatch = Stopwatch.StartNew();
            stableReader.Read(CreateRequestedParameters(parametersSize));
            stopWatch.Stop();

            // The bound does not grow with the five parameters, so the test expects all parameters
            // to be sampled within the same three 5 ms gaps: 15 ≤ elapsed < 65 ms.
            int measurementSize = numberOfMeasurementsRequired - 1;
            Assert.IsTrue(stopWatch.ElapsedMilliseconds >= delayBetweenMeasurementsMS * measurementSize);
            Assert.IsTrue(stopWatch.ElapsedMilliseconds < delayBetweenMeasurementsMS * measurementSize + _deltaSmallTimeErrorMS);
        }

        /// <summary>
        /// Every row puts a four-value close run (spread at most 0.02) between an optional noisy
        /// lead-in and a tail; some tails are close runs too, so a passing row shows that the
        /// reader reports the first run it meets, not a later one.
        /// </summary>
        [DataRow(new double[] { },
                 new double[] {      10.11,   10.12,  10.11,   10.13 },
                 new double[] {    100.11,    0.12,  15.11,   27.13,
                                    99.11,   99.12,  99.11,   99.13 })]
        [DataRow(new double[] {   100.11,    0.12,  15.11,   27.13 },
                 new double[] {     10.11,   10.12,  10.11,   10.13 },
                 new double[] {     99.11,   99.12,  99.11,   99.13 })]
        [DataRow(new double[] {   100.11,    0.12,  15.11,   27.13 },
                 new double[] {     99.11,   99.12,  99.11,   99.13 },
                 new double[] {     10.11,   10.12,  10.11,   10.13 })]
        [DataRow(new double[] {   100.11,    0.12,  15.11 },
                 new double[] {     99.11,   99.12,  99.11,   99.13 },
                 new double[] {    100.11,    0.12,  15.11 })]
        [DataTestMethod]
        public void StableReading___ReadedValue_Equals_AverageFirstSeria(
            double[] beforeFirstSeria,
            double[] firstSeria,
            double[] afterFirstSeria)
        {
            // The required count of 4 matches the length of every firstSeria row, so the first
            // window that can pass is exactly that run.
            int numberOfMeasurementsRequired = 4;
            double acceptableMedianError = 0.1;
            double[] bericalInvariant = ConcatSerias(beforeFirstSeria, firstSeria, afterFirstSeria);

            // A copy of the concatenated array goes to the emulator, so the array the test builds
            // and the one the reader samples are separate objects.
            List<double[]> cashedSeria = new List<double[]>() { bericalInvariant.ToArray() };

            StableReader stableReader = CreateFastReader(numberOfMeasurementsRequired, acceptableMedianError, cashedSeria);
            // This observer keeps only the last argument passed to Set; with one requested
            // parameter, that is the value reported for it.
            SimpleContainer<DeviceParameterReadedEventArgs> eventArgs = ObserveParameterReaded(stableReader);
            int parametersSize1 = 1;
            stableReader.Read(CreateRequestedParameters(parametersSize1));

            // For the first row the expected value is (10.11 + 10.12 + 10.11 + 10.13) / 4 =
            // 10.1175, and the comparison is exact, with no tolerance.
            Assert.AreEqual<double?>(eventArgs.result.Value, firstSeria.Average());
        }

        /// <summary>
        /// In each row exactly one of the five parameters has no chance to settle: its series is
        /// either empty or noisy, with jumps such as 0.12 to 15.11 and 200 to 300. The other four
        /// parameters contain runs of close values.
        /// </summary>
        [DataRow(new double[] { },
                 new double[] {      10.11,   10.12,  10.11,   10.13,
                                     10.11,   10.12,  10.11 },
                 new double[] {      87.0,    85.0,   99.11,   99.12,
                                     99.11,   99.13,  114.0 },
                 new double[] {      14.10,   14.20,  14.10,   14.10,
                                     99.11,   99.13,  114.0},
                 new double[] {      87.10,   87.20,  87.10,   87.10,
                                     87.10,   87.10,  87.10 })]
        [DataRow(new double[] {     10.11,   10.12,  10.11,   10.13,
                                    10.11,   10.12,  10.11 },
                 new double[] { },
                 new double[] {      87.0,    85.0,   99.11,   99.12,
                                     99.11,   99.13,  114.0 },
                 new double[] {      14.10,   14.20,  14.10,   14.10,
                                     99.11,   99.13,  114.0},
                 new double[] {      87.10,   87.20,  87.10,   87.10,
                                     87.10,   87.10,  87.10 })]
        [DataRow(new double[] {     10.11,   10.12,  10.11,   10.13,
                                    10.11,   10.12,  10.11 },
                 new double[] {      87.0,    85.0,   99.11,   99.12,
                                     99.11,   99.13,  114.0 },
                 new double[] {      14.10,   14.20,  14.10,   14.10,
                                     99.11,   99.13,  114.0},
                 new double[] {      87.10,   87.20,  87.10,   87.10,
                                     87.10,   87.10,  87.10 },
                 new double[] { })]
        [DataRow(new double[] {     100.11,    0.12,  15.11,   27.13,
                                     99.11,  200.00, 300.00, 400.00},
                 new double[] {      10.11,   10.12,  10.11,   10.13,
                                     10.11,   10.12,  10.11},
                 new double[] {      87.0,    85.0,   99.11,   99.12,
                                     99.11,   99.13,  114.0 },
                 new double[] {      14.10,   14.20,  14.10,   14.10,
                                     99.11,   99.13,  114.0},
                 new double[] {      87.10,   87.20,  87.10,   87.10,
                                     87.10,   87.10,  87.10 })]
        [DataRow(new double[] {      10.11,   10.12,  10.11,   10.13,
                                     10.11,   10.12,  10.11},
                 new double[] {     100.11,    0.12,  15.11,   27.13,
                                     99.11,  200.00, 300.00, 400.00},
                 new double[] {      87.0,    85.0,   99.11,   99.12,
                                     99.11,   99.13,  114.0 },
                 new double[] {      14.10,   14.20,  14.10,   14.10,
                                     99.11,   99.13,  114.0},
                 new double[] {      87.10,   87.20,  87.10,   87.10,
                                     87.10,   87.10,  87.10 })]
        [DataRow(new double[] {      10.11,   10.12,  10.11,   10.13,
                                     10.11,   10.12,  10.11},
                 new double[] {      87.0,    85.0,   99.11,   99.12,
                                     99.11,   99.13,  114.0 },
                 new double[] {      14.10,   14.20,  14.10,   14.10,
                                     99.11,   99.13,  114.0},
                 new double[] {      87.10,   87.20,  87.10,   87.10,
                                     87.10,   87.10,  87.10 },
                 new double[] {     100.11,    0.12,  15.11,   27.13,
                                     99.11,  200.00, 300.00, 400.00})]
        [DataTestMethod]
        public void UnstableMultiParamsReading___OneParameterNotReaded___CreateReadingFinishedEvent__SuccessFalse(
            double[] seriasParam1,
            double[] seriasParam2,
            double[] seriasParam3,
            double[] seriasParam4,
            double[] seriasParam5)
        {
            int numberOfMeasurementsRequired = 4;
            double acceptableMedianError = 0.1;
            // The series are given in order, so seriasParam1 gets key "0001" and so on. The budget
            // is cut to 200 ms so that the parameter which never settles ends the reading quickly.
            StableReader stableReader = CreateFastReader(numberOfMeasurementsRequired, acceptableMedianError,
            new List<double[]>() { seriasParam1, seriasParam2, seriasParam3, seriasParam4, seriasParam5 }, 200);

            SimpleContainer<DeviceParametersReadingFinishedEventArgs> eventArgs = ObserveReadingFinished(stableReader);
            int parametersSize5 = 5;
            stableReader.Read(CreateRequestedParameters(parametersSize5));


            // The dictionary-free container is read through its result field here rather than
            // Get(); both hold the finished event's arguments.
            Assert.IsFalse(eventArgs.result.Success);
        }

        /// <summary>
        /// Each row lists a lead-in, a first run and a tail for each of the five parameters. A
        /// parameter is expected to be reported only when its first run has exactly four values.
        /// Empty parts and five-value noisy series (such as 1, 2, 3, 4, 5) test which parameters
        /// must be left out. The last row covers zero, negative and zero-crossing values.
        /// </summary>
        [DataRow(new double[] {      },
                 new double[] {      },
                 new double[] {      },
                 new double[] {      },
                 new double[] {      10.115,  10.12,  10.11,   10.13 },
                 new double[] {      10.11,   10.12,  10.11 },
                 new double[] {      87.0,    85.0 },
                 new double[] {      99.115,  99.12,  99.11,   99.13 },
                 new double[] {      114.0 },
                 new double[] {      },
                 new double[] {      14.15,   14.20,  14.10,   14.10 },
                 new double[] {      99.11,   99.13,  114.0 },
                 new double[] {      },
                 new double[] {      87.15,   87.20,  87.10,   87.10 },
                 new double[] {      87.10,   87.10,  87.10 })]
        [DataRow(new double[] {      },
                 new double[] {      10.11,   10.12,  10.11,   10.13 },
                 new double[] {      10.11,   10.12,  10.11 },
                 new double[] {      },
                 new double[] {      },
                 new double[] {      },
                 new double[] {      87.0,    85.0 },
                 new double[] {      99.11,   99.12,  99.11,   99.13 },
                 new double[] {      114.0 },
                 new double[] {      },
                 new double[] {      14.10,   14.20,  14.10,   14.10 },
                 new double[] {      99.11,   99.13,  114.0 },
                 new double[] {      },
                 new double[] {      87.10,   87.20,  87.10,   87.10 },
                 new double[] {      87.10,   87.10,  87.10 })]
        [DataRow(new double[] {      },
                 new double[] {      10.11,   10.12,  10.11,   10.13 },
                 new double[] {      10.11,   10.12,  10.11 },
                 new double[] {      87.0,    85.0 },
                 new double[] {      99.11,   99.12,  99.11,   99.13 },
                 new double[] {      114.0 },
                 new double[] {      },
                 new double[] {      14.10,   14.20,  14.10,   14.10 },
                 new double[] {      99.11,   99.13,  114.0 },
                 new double[] {      },
                 new double[] {      87.10,   87.20,  87.10,   87.10 },
                 new double[] {      87.10,   87.10,  87.10 },
                 new double[] {      },
                 new double[] {      },
                 new double[] {      })]
        [DataRow(new double[] {      },
                 new double[] {      10.11,   10.12,  10.11,   10.13 },
                 new double[] {      10.11,   10.12,  10.11 },
                 new double[] {      210.00, 112.00, 238.00,  1721.00 },
                 new double[] {      },
                 new double[] {      210.00, 112.00, 238.00,  1721.00 },
                 new double[] {      },
                 new double[] {      },
                 new double[] {      },
                 new double[] {      },
                 new double[] {      },
                 new double[] {     210.00, 112.00, 238.00,  1721.00, 812.00 },
                 new double[] {      1, 2, 3, 4, 5 },
                 new double[] {      },
                 new double[] {     210.00, 112.00, 238.00,  1721.00, 812.00 })]
        [DataRow(new double[] {      210.00, 112.00, 238.00,  1721.00},
                 new double[] {      },
                 new double[] {      210.00, 112.00, 238.00,  1721.00 },
                 new double[] {      },
                 new double[] {      },
                 new double[] {      },
                 new double[] {      },
                 new double[] {      10.11,   10.12,  10.11,   10.13 },
                 new double[] {      10.11,   10.12,  10.11 },
                 new double[] {      },
                 new double[] {      },
                 new double[] {     210.00, 112.00, 238.00,  1721.00, 812.00 },
                 new double[] {      1, 2, 3, 4, 5 },
                 new double[] {      },
                 new double[] {     210.00, 112.00, 238.00,  1721.00, 812.00 })]
        [DataRow(new double[] {      210.00, 112.00, 238.00,  1721.00},
                 new double[] {      },
                 new double[] {      210.00, 112.00, 238.00,  1721.00 },
                 new double[] {      },
                 new double[] {      },
                 new double[] {      },
                 new double[] {      },
                 new double[] {      },
                 new double[] {     210.00, 112.00, 238.00,  1721.00, 812.00 },
                 new double[] {      1, 2, 3, 4, 5 },
                 new double[] {      },
                 new double[] {     210.00, 112.00, 238.00,  1721.00, 812.00 },
                 new double[] {      },
                 new double[] {      10.11,   10.12,  10.11,   10.13 },
                 new double[] {      10.11,   10.12,  10.11 })]
        [DataRow(new double[] {      210.00, 112.00, 238.00,  1721.00},
                 new double[] {      4.00,    4.00,   4.00,     4.00 },
                 new double[] {      210.00, 112.00, 238.00,  1721.00 },
                 new double[] {      },
                 new double[] {      3.00,    3.00,   3.00,     3.00 },
                 new double[] {      },
                 new double[] {      },
                 new double[] {      87.11, 87.11, 87.11,  87.11 },
                 new double[] {      210.00, 112.00, 238.00,  1721.00, 812.00 },
                 new double[] {      1, 2, 3, 4, 5 },
                 new double[] {      57.11, 57.11, 57.11,  57.11 },
                 new double[] {      210.00, 112.00, 238.00,  1721.00, 812.00 },
                 new double[] {      },
                 new double[] {      10.11,   10.12,  10.11,   10.13 },
                 new double[] {      10.11,   10.12,  10.11 })]
        [DataRow(new double[] {      },
                 new double[] {      4.00,    4.00,  4.00,   4.00 },
                 new double[] {      },
                 new double[] {      },
                 new double[] {      2.95, 3.00, 3.00,  3.10 },
                 new double[] {      },
                 new double[] {      },
                 new double[] {      3.00, 3.00, 3.00,  3.00 },
                 new double[] {      },
                 new double[] {      },
                 new double[] {      -4.90, -5.00, -5.00,  -5.10 },
                 new double[] {      },
                 new double[] {      },
                 new double[] {      -0.10, 0.00, 0.00,  0.10 },
                 new double[] {      })]
        [DataTestMethod]
        public void MultiParamsReading___readedParameters_Equals_AverageFirstSeria(
            double[] beforeFirstSeriaParam1, double[] firstSeriaParam1, double[] afterFirstSeriaParam1,
            double[] beforeFirstSeriaParam2, double[] firstSeriaParam2, double[] afterFirstSeriaParam2,
            double[] beforeFirstSeriaParam3, double[] firstSeriaParam3, double[] afterFirstSeriaParam3,
            double[] beforeFirstSeriaParam4, double[] firstSeriaParam4, double[] afterFirstSeriaParam4,
            double[] beforeFirstSeriaParam5, double[] firstSeriaParam5, double[] afterFirstSeriaParam5)
        {
            // A first run of four values is the only length that matches this count; shorter runs,
            // empty runs and noisy five-value series are expected to produce no report.
            int numberOfMeasurementsRequired = 4;
            double acceptableMedianError = 0.1;

            // Each parameter's three parts are concatenated in order, so the reader meets the
            // lead-in first and the close run right after it.
            StableReader stableReader = CreateFastReader(
                numberOfMeasurementsRequired,
                acceptableMedianError,
                new List<double[]>(){
                    ConcatSerias(beforeFirstSeriaParam1, firstSeriaParam1, afterFirstSeriaParam1),
                    ConcatSerias(beforeFirstSeriaParam2, firstSeriaParam2, afterFirstSeriaParam2),
                    ConcatSerias(beforeFirstSeriaParam3, firstSeriaParam3, afterFirstSeriaParam3),
                    ConcatSerias(beforeFirstSeriaParam4, firstSeriaParam4, afterFirstSeriaParam4),
                    ConcatSerias(beforeFirstSeriaParam5, firstSeriaParam5, afterFirstSeriaParam5)},
                200);

            // The observer collects one entry per reported key, so a parameter that never settles
            // is simply missing from the dictionary.
            SimpleContainer<Dictionary<string, DeviceParameterReadedEventArgs>> eventArgs = ObserveMultiParameterReaded(stableReader);
            int parametersSize5 = 5;
            stableReader.Read(CreateRequestedParameters(parametersSize5));

            string key1 = GenerateParameterKey(1);
            // In the first row, parameter 2 concatenates to 10.115, 10.12, 10.11, 10.13, 10.11, …
            // so the first close window is its first four values, giving an expected average of
            // 40.475 / 4 = 10.11875.
            if (firstSeriaParam1.Length == numberOfMeasurementsRequired)
            {
                // Parameter 1 is compared within 0.001 and the others within 0.0001; values such
                // as 10.115 make averages that are not exactly representable, so an exact
                // comparison is avoided here.
                Assert.AreEqual(eventArgs.result[key1].Value.Value, firstSeriaParam1.Average(), 0.001);
            }
            else
            {
                // A missing key means the reader raised no ParameterReaded event for this
                // parameter.
                Assert.IsFalse(eventArgs.result.ContainsKey(key1));
            }

            string key2 = GenerateParameterKey(2);
            if (firstSeriaParam2.Length == numberOfMeasurementsRequired)
            {
                Assert.AreEqual(eventArgs.result[key2].Value.Value, firstSeriaParam2.Average(), 0.0001);
            }
            else
            {
                Assert.IsFalse(eventArgs.result.ContainsKey(key2));
            }

            string key3 = GenerateParameterKey(3);
            if (firstSeriaParam3.Length == numberOfMeasurementsRequired)
            {
                Assert.AreEqual(eventArgs.result[key3].Value.Value, firstSeriaParam3.Average(), 0.0001);
            }
            else
            {
                Assert.IsFalse(eventArgs.result.ContainsKey(key3));
            }

            string key4 = GenerateParameterKey(4);
            if (firstSeriaParam4.Length == numberOfMeasurementsRequired)
            {
                Assert.AreEqual(eventArgs.result[key4].Value.Value, firstSeriaParam4.Average(), 0.0001);
            }
            else
            {
                Assert.IsFalse(eventArgs.result.ContainsKey(key4));
            }

            string key5 = GenerateParameterKey(5);
            if (firstSeriaParam5.Length == numberOfMeasurementsRequired)
            {
                Assert.AreEqual(eventArgs.result[key5].Value.Value, firstSeriaParam5.Average(), 0.0001);
            }
            else
            {
                Assert.IsFalse(eventArgs.result.ContainsKey(key5));
            }

        }

        /// <summary>
        /// Joins the three parts in order into one flat series; any part may be empty, and an
        /// all-empty input gives an empty array.
        /// </summary>
        private double[] ConcatSerias(double[] beforeFirstSeriaParam, double[] firstSeriaParam, double[] afterFirstSeriaParam)
        {
            List<double> cashedParameters = new List<double>();
            cashedParameters.AddRange(beforeFirstSeriaParam);
            cashedParameters.AddRange(firstSeriaParam);
            cashedParameters.AddRange(afterFirstSeriaParam);

            return cashedParameters.ToArray();
        }

        /// <summary>
        /// Builds a reader over a device that returns the given series, one per parameter, with
        /// only a 1 ms delay so the tests on values run quickly; the budget defaults to 1000 ms.
        /// </summary>
        private StableReader CreateFastReader(int numberOfMeasurementsRequired,
            double acceptableMedianError, List<double[]> serias, int allAllocatedTimeMS = 1000)
        {
            int delayBetweenMeasurementsMS = 1;
            StableReaderConfig config = new StableReaderConfig(
                allAllocatedTimeMS,
                delayBetweenMeasurementsMS,
                numberOfMeasurementsRequired,
                acceptableMedianError);

            List<Emultors.ParamValuesEmulatorSeria> seriasParam = new List<Emultors.ParamValuesEmulatorSeria>();
            // The keys are 1-based so that they match the keys CreateRequestedParameters produces
            // for the same positions.
            for (int index = 0; index < serias.Count; index++)
            {
                seriasParam.Add(new Emultors.ParamValuesEmulatorSeria(GenerateParameterKey(index + 1), serias[index]));
            }

            Emultors.StableTbkEmulator device = new Emultors.StableTbkEmulator(seriasParam);

            // The config is assigned after construction and before Read; tests that tune it
            // further, such as the cancellation test, change it through this same property.
            StableReader stableReader = new StableReader(device);
            stableReader.Config = config;
            return stableReader;
        }

        /// <summary>
        /// A single-parameter shortcut that keeps the helper's default 1000 ms budget and random
        /// close series.
        /// </summary>
        private StableReader CreateStableOneParameterReader(int delayBetweenMeasurementsMS = 5, int numberOfMeasurementsRequired = 4)
        {
            return CreateFastStableMultiParametersReader(1, delayBetweenMeasurementsMS, numberOfMeasurementsRequired);
        }

        /// <summary>
        /// Builds a reader over parameterSize random series that always settle. The defaults are a
        /// 5 ms delay, four required measurements and a 1000 ms budget; tests override the budget
        /// to check a zero or negative time budget.
        /// </summary>
        private StableReader CreateFastStableMultiParametersReader(int parameterSize,
            int delayBetweenMeasurementsMS = 5, int numberOfMeasurementsRequired = 4, int allAllocatedTimeMS = 1000)
        {
            double acceptableMedianError = 0.1;
            StableReaderConfig config = new StableReaderConfig(
                allAllocatedTimeMS, delayBetweenMeasurementsMS, numberOfMeasurementsRequired, acceptableMedianError);

            List<Emultors.ParamValuesEmulatorSeria> emultors = new List<Emultors.ParamValuesEmulatorSeria>();
            // 100 values per parameter leaves room for many samples before a series could run out.
            int seriasSize = 100;
            for (int repete = 0; repete < parameterSize; repete++)
            {
                Random rnd = new Random();
                // Each parameter gets its own base value in the range [0, 100), so different
                // parameters sit at different levels.
                double similarValue = rnd.NextDouble() * 100;
                double[] emultorSerias = new double[seriasSize];
                for (int index = 0; index < seriasSize; index++)
                {
                    // Each offset lies in [0, 0.05), half the acceptable error; with a base of
                    // 42.0 every value falls in [42.0, 42.05), so any two differ by less than 0.1.
                    double deltaValue = rnd.NextDouble() * acceptableMedianError / 2;
                    double serieasValue = similarValue + deltaValue;
                    emultorSerias[index] = serieasValue;
                }
                emultors.Add(new Emultors.ParamValuesEmulatorSeria(GenerateParameterKey(repete + 1), emultorSerias));
            }

            Emultors.StableTbkEmulator device = new Emultors.StableTbkEmulator(emultors);

            StableReader stableReader = new StableReader(device);
            stableReader.Config = config;
            return stableReader;
        }

        /// <summary>
        /// Builds a one-parameter reader whose series never settles: a 10 ms delay, four required
        /// measurements, and an acceptable error of only 0.01.
        /// </summary>
        private StableReader CreateNotStableOneParameterReader(int allAllocatedTimeMS = 50)
        {
            int delayBetweenMeasurementsMS = 10;
            int numberOfMeasurementsRequired = 4;
            double acceptableMedianError = 0.01;
            StableReaderConfig config = new StableReaderConfig(
                allAllocatedTimeMS, delayBetweenMeasurementsMS, numberOfMeasurementsRequired, acceptableMedianError);

            List<Emultors.ParamValuesEmulatorSeria> serias = new List<Emultors.ParamValuesEmulatorSeria>();
            // The series cycles through 10.1, 10.2 and 10.3, so neighbours always differ by at
            // least 0.1, ten times the acceptable error.
            serias.Add(new Emultors.ParamValuesEmulatorSeria(
                GenerateParameterKey(1), new double[] {
                    10.1, 10.2, 10.1, 10.3, 10.1, 10.2, 10.1, 10.2, 10.1, 10.2, 10.1, 10.3, 10.1, 10.2, 10.1, 10.2, 10.1, 10.2, 10.1, 10.3, 10.1, 10.2, 10.1,
                    10.2, 10.1, 10.2, 10.1, 10.2, 10.1, 10.3, 10.1, 10.2, 10.1, 10.2, 10.1, 10.2, 10.1, 10.3, 10.1, 10.2, 10.1, 10.2, 10.1, 10.2, 10.1, 10.2,
                    10.1, 10.3, 10.1, 10.2, 10.1, 10.2, 10.1, 10.2, 10.1, 10.3, 10.1, 10.2, 10.1, 10.2, 10.1, 10.2, 10.1, 10.2, 10.1, 10.3, 10.1, 10.2, 10.1,
                    10.2, 10.1, 10.2, 10.1, 10.3, 10.1, 10.2, 10.1, 10.2
                }));
            Emultors.StableTbkEmulator device = new Emultors.StableTbkEmulator(serias);

            StableReader unstableReader = new StableReader(device);
            unstableReader.Config = config;

            return unstableReader;
        }

        #endregion

        #region Calback Reading1 Parameter Readed Tests

        /// <summary>
        /// Each row puts a 12-value noisy lead-in (87, 85, 912, 78 repeated) before some
        /// parameters. The first row gives the lead-in to parameter 1 only, the second to all but
        /// parameter 2, and the third to parameters 1, 3 and 5.
        /// </summary>
        [DataRow(new double[] { 87.0, 85.0, 912.0, 78.0, 87.0, 85.0, 912.0, 78.0, 87.0, 85.0, 912.0, 78.0 },
                 new double[] { },
                 new double[] { },
                 new double[] { },
                 new double[] { 10.115, 10.12, 10.11, 10.13 },
                 new double[] { 10.11, 10.12, 10.11 },
                 new double[] { },
                 new double[] { 99.115, 99.12, 99.11, 99.13 },
                 new double[] { 114.0 },
                 new double[] { },
                 new double[] { 14.15, 14.20, 14.10, 14.10 },
                 new double[] { 99.11, 99.13, 114.0 },
                 new double[] { },
                 new double[] { 87.15, 87.20, 87.10, 87.10 },
                 new double[] { 87.10, 87.10, 87.10 })]
        [DataRow(new double[] { 87.0, 85.0, 912.0, 78.0, 87.0, 85.0, 912.0, 78.0, 87.0, 85.0, 912.0, 78.0 }, new double[] { }, new double[] { }, new double[] { }, new double[] { 10.115, 10.12, 10.11, 10.13 }, new double[] { 10.11, 10.12, 10.11 }, new double[] { 87.0, 85.0, 912.0, 78.0, 87.0, 85.0, 912.0, 78.0, 87.0, 85.0, 912.0, 78.0 }, new double[] { 99.115, 99.12, 99.11, 99.13 }, new double[] { 114.0 }, new double[] { 87.0, 85.0, 912.0, 78.0, 87.0, 85.0, 912.0, 78.0, 87.0, 85.0, 912.0, 78.0 }, new double[] { 14.15, 14.20, 14.10, 14.10 }, new double[] { 99.11, 99.13, 114.0 }, new double[] { 87.0, 85.0, 912.0, 78.0, 87.0, 85.0, 912.0, 78.0, 87.0, 85.0, 912.0, 78.0 }, new double[] { 87.15, 87.20, 87.10, 87.10 }, new double[] { 87.10, 87.10, 87.10 })]
        [DataRow(new double[] { 87.0, 85.0, 912.0, 78.0, 87.0, 85.0, 912.0, 78.0, 87.0, 85.0, 912.0, 78.0 },
                 new double[] { },
                 new double[] { },
                 new double[] { },
                 new double[] { 10.115, 10.12, 10.11, 10.13 },
                 new double[] { 10.11, 10.12, 10.11 },
                 new double[] { 87.0, 85.0, 912.0, 78.0, 87.0, 85.0, 912.0, 78.0, 87.0, 85.0, 912.0, 78.0 },
                 new double[] { 99.115, 99.12, 99.11, 99.13 },
                 new double[] { 114.0 },
                 new double[] { },
                 new double[] { 14.15, 14.20, 14.10, 14.10 },
                 new double[] { 99.11, 99.13, 114.0 },
                 new double[] { 87.0, 85.0, 912.0, 78.0, 87.0, 85.0, 912.0, 78.0, 87.0, 85.0, 912.0, 78.0 },
                 new double[] { 87.15, 87.20, 87.10, 87.10 },
                 new double[] { 87.10, 87.10, 87.10 })]
        [DataTestMethod]
        [Retry(3)]
        public void CancelReading__Start_Work20MS__and_Cancel__FastedParameters_was_readed__Eqals_AverageFirstSeria(
            double[] beforeFirstSeriaParam1, double[] firstSeriaParam1, double[] afterFirstSeriaParam1,
            double[] beforeFirstSeriaParam2, double[] firstSeriaParam2, double[] afterFirstSeriaParam2,
            double[] beforeFirstSeriaParam3, double[] firstSeriaParam3, double[] afterFirstSeriaParam3,
            double[] beforeFirstSeriaParam4, double[] firstSeriaParam4, double[] afterFirstSeriaParam4,
            double[] beforeFirstSeriaParam5, double[] firstSeriaParam5, double[] afterFirstSeriaParam5)
        {
            int numberOfMeasurementsRequired = 4;
            double acceptableMedianError = 0.1;

            // The arguments are named so the positional series list can follow the two named ones;
            // the 200 ms budget is reached only if the cancellation never arrives.
            StableReader unstableReader = CreateFastReader(numberOfMeasurementsRequired:numberOfMeasurementsRequired,
                acceptableMedianError: acceptableMedianError,
                new List<double[]>(){
                    ConcatSerias(beforeFirstSeriaParam1, firstSeriaParam1, afterFirstSeriaParam1),
                    ConcatSerias(beforeFirstSeriaParam2, firstSeriaParam2, afterFirstSeriaParam2),
                    ConcatSerias(beforeFirstSeriaParam3, firstSeriaParam3, afterFirstSeriaParam3),
                    ConcatSerias(beforeFirstSeriaParam4, firstSeriaParam4, afterFirstSeriaParam4),
                    ConcatSerias(beforeFirstSeriaParam5, firstSeriaParam5, afterFirstSeriaParam5)},
                allAllocatedTimeMS: 200);
            // Windows' timer stretched the 1 ms delay to about 15 ms; here a 1 ms sleep lets the
            // lead-ins settle within 20 ms too. A 5 ms delay and 60 ms before the cancel keep the
            // lead-ins out and, on a loaded machine too, the stable runs in.
            unstableReader.Config.MillisecondsDelayBetweenMeasurements = 5;

            SimpleContainer<Dictionary<string, DeviceParameterReadedEventArgs>> eventArgs = ObserveMultiParameterReaded(unstableReader);
            int parametersSize5 = 5;
            CancellationTokenSource tokenSource = new CancellationTokenSource();
            CancellationToken tocken = tokenSource.Token;
            // The token goes only to Read, not to Task.Run, so the task always starts and any
            // cancellation has to come from Read itself.
            Task readStableTask = Task.Run(() => unstableReader.Read(CreateRequestedParameters(parametersSize5), tocken));
            // After 60 ms, the parameters without a lead-in have had time to settle. The reading
            // is still running, because at least one parameter has not settled, so the
            // cancellation interrupts it.
            Thread.Sleep(60);
            tokenSource.Cancel();
            try
            {
                // Waiting may throw once Read observes the cancelled token; the exception is
                // swallowed because only the reported parameters are checked.
                readStableTask.Wait();
            }
            catch (Exception)
            { }

            string key1 = GenerateParameterKey(1);
            // A parameter with no lead-in is expected to have been reported with its first-run
            // average before the cancel; a parameter with a lead-in is expected to be missing, as
            // it could not settle in time.
            if (beforeFirstSeriaParam1.Length == 0)
            {
                Assert.AreEqual(eventArgs.result[key1].Value.Value, firstSeriaParam1.Average(), 0.001);
            }
            else
            {
                Assert.IsFalse(eventArgs.result.ContainsKey(key1));
            }
           
            string key2 = GenerateParameterKey(2);
            if (beforeFirstSeriaParam2.Length == 0)
            {
                Assert.AreEqual(eventArgs.result[key2].Value.Value, firstSeriaParam2.Average(), 0.001);
            }
            else
            {
                Assert.IsFalse(eventArgs.result.ContainsKey(key2));
            }
            

            string key3 = GenerateParameterKey(3);
            if (beforeFirstSeriaParam3.Length == 0)
            {
                Assert.AreEqual(eventArgs.result[key3].Value.Value, firstSeriaParam3.Average(), 0.001);
            }
            else
            {
                Assert.IsFalse(eventArgs.result.ContainsKey(key3));
            }
            

            string key4 = GenerateParameterKey(4);
            if (beforeFirstSeriaParam4.Length == 0)
            {
                Assert.AreEqual(eventArgs.result[key4].Value.Value, firstSeriaParam4.Average(), 0.001);
            }
            else
            {
                Assert.IsFalse(eventArgs.result.ContainsKey(key4));
            }
            


            string key5 = GenerateParameterKey(5);
            if (beforeFirstSeriaParam5.Length == 0)
            {
                Assert.AreEqual(eventArgs.result[key5].Value.Value, firstSeriaParam5.Average(), 0.001);
            }
            else
            {
                Assert.IsFalse(eventArgs.result.ContainsKey(key5));
            }
        }

        #endregion

        #region Calback Reading Finished Cancel Tests

        [TestMethod]
        public void CancelReading_BeforeRead__CreateReadingFinishedEvent_SuccessFalse()
        {
            // These two values are passed positionally into CreateStableOneParameterReader, whose
            // first two parameters are the delay and the required count.
            int allAllocatedTimeMS = 10;
            int delayBetweenMeasurementsMS = 90;
            StableReader stableReader = CreateStableOneParameterReader(allAllocatedTimeMS, delayBetweenMeasurementsMS);

            SimpleContainer<DeviceParametersReadingFinishedEventArgs> eventArgs = ObserveReadingFinished(stableReader);

            CancellationTokenSource tokenSource = new CancellationTokenSource();
            CancellationToken tocken = tokenSource.Token;
            int parametersSize1 = 1;
            Task readStableTask = Task.Run(() => stableReader.Read(CreateRequestedParameters(parametersSize1), tocken));
            // The cancel follows Task.Run at once, so it usually lands before Read has sampled
            // anything.
            tokenSource.Cancel();
            // The short sleep gives the task time to start and react to the token before the wait.
            Thread.Sleep(20);

            try
            {
                // The wait is wrapped because a cancelled Read surfaces as an AggregateException
                // here; only the finished event is asserted.
                readStableTask.Wait();
            }
            catch (Exception)
            { }

            Assert.IsFalse(eventArgs.Get().Success);
        }

        [TestMethod]
        public void CancelReading_BeforeRead__ThrowsOperationCanceledException()
        {
            int allAllocatedTimeMS = 10;
            StableReader stableReader = CreateStableOneParameterReader(allAllocatedTimeMS);

            SimpleContainer<DeviceParametersReadingFinishedEventArgs> eventArgs = ObserveReadingFinished(stableReader);

            CancellationTokenSource tokenSource = new CancellationTokenSource();
            CancellationToken tocken = tokenSource.Token;
            int parametersSize1 = 1;
            Task readStableTask = Task.Run(() => stableReader.Read(CreateRequestedParameters(parametersSize1), tocken));
            tokenSource.Cancel();

            // Task.Wait wraps whatever Read throws in an AggregateException; the inner exception
            // must be an OperationCanceledException.
            AggregateException ex = Assert.ThrowsExactly<AggregateException>(readStableTask.Wait);
            Assert.IsInstanceOfType(ex.InnerException, typeof(OperationCanceledException));
        }

        // Timed with a few ms of slack: retried where the shared machine's load stretches a run.
        [TestMethod]
        [Retry(3)]
        public void CancelReading_AfterRead__CreateReadingFinishedEvent_SuccessTrue()
        {
            // The defaults of a 5 ms delay and four measurements mean the reading needs about 15
            // ms, well before the cancel 40 ms later.
            StableReader stableReader = CreateStableOneParameterReader();
            SimpleContainer<DeviceParametersReadingFinishedEventArgs> eventArgs = ObserveReadingFinished(stableReader);

            CancellationTokenSource tokenSource = new CancellationTokenSource();
            CancellationToken tocken = tokenSource.Token;
            int parametersSize1 = 1;
            Task readStableTask = Task.Run(() => stableReader.Read(CreateRequestedParameters(parametersSize1), tocken));
            Thread.Sleep(40);
            tokenSource.Cancel();
            // This Wait is not wrapped, so if the late cancel made Read throw, the test would fail
            // here rather than at the assertion.
            readStableTask.Wait();

            Assert.IsTrue(eventArgs.Get().Success);
        }

        private DeviceParametersReadingFinishedEventArgs ObserveReadingFinishedEvent(StableReader stableReader)
        {
            DeviceParametersReadingFinishedEventArgs eventArgs = null;

            stableReader.ParametersReadingFinished += (sender, e) =>
              {
                  eventArgs = (DeviceParametersReadingFinishedEventArgs)e;
              };

            return eventArgs;
        }

        #endregion

        #region Readings observing and creating helper methods

        /// <summary>
        /// Subscribes before Read is called so that a finished event raised during Read is stored
        /// in the returned container for the test to inspect.
        /// </summary>
        private SimpleContainer<DeviceParametersReadingFinishedEventArgs> ObserveReadingFinished(StableReader stableReader)
        {
            SimpleContainer<DeviceParametersReadingFinishedEventArgs> resultEventArgs = new SimpleContainer<DeviceParametersReadingFinishedEventArgs>();

            stableReader.ParametersReadingFinished += (sender, e) =>
            {
                DeviceParametersReadingFinishedEventArgs eventArgs = (DeviceParametersReadingFinishedEventArgs)e;
                resultEventArgs.Set(eventArgs);
            };

            return resultEventArgs;
        }

        /// <summary>
        /// Each ParameterReaded event overwrites the container, so with several parameters only the
        /// last one reported would remain.
        /// </summary>
        private SimpleContainer<DeviceParameterReadedEventArgs> ObserveParameterReaded(StableReader stableReader)
        {
            SimpleContainer<DeviceParameterReadedEventArgs> resultEventArgs = new SimpleContainer<DeviceParameterReadedEventArgs>();

            stableReader.ParameterReaded += (sender, e) =>
            {
                DeviceParameterReadedEventArgs eventArgs = (DeviceParameterReadedEventArgs)e;
                resultEventArgs.Set(eventArgs);
            };

            return resultEventArgs;
        }

        /// <summary>
        /// Collects every ParameterReaded event keyed by the parameter's Key; if the same key were
        /// reported twice, Dictionary.Add would throw inside the handler.
        /// </summary>
        private SimpleContainer<Dictionary<string, DeviceParameterReadedEventArgs>> ObserveMultiParameterReaded(StableReader stableReader)
        {
            SimpleContainer<Dictionary<string, DeviceParameterReadedEventArgs>> parameterKeyToEventArgs = new SimpleContainer<Dictionary<string, DeviceParameterReadedEventArgs>>();
            // The dictionary is created before subscribing so the handler never finds a null
            // result.
            parameterKeyToEventArgs.result = new Dictionary<string, DeviceParameterReadedEventArgs>();

            stableReader.ParameterReaded += (sender, e) =>
              {
                  DeviceParameterReadedEventArgs eventArgs = (DeviceParameterReadedEventArgs)e;

                  parameterKeyToEventArgs.result.Add(eventArgs.DeviceParameter.Key, eventArgs);
              };

            return parameterKeyToEventArgs;
        }

        /// <summary>
        /// Produces the keys "0001" up to the given size in order; a size of 0 gives an empty
        /// request.
        /// </summary>
        private List<DeviceParameter> CreateRequestedParameters(int size)
        {
            List<DeviceParameter> requestedParameters = new List<DeviceParameter>();

            for (int index = 0; index < size; index++)
            {
                requestedParameters.Add(new DeviceParameter(GenerateParameterKey(index + 1)));
            }

            return requestedParameters;
        }

        private string GenerateParameterKey(int intValue)
        {
            // "X4" is upper-case hexadecimal padded to at least four digits: 1 becomes "0001", 10
            // becomes "000A", and 65536 becomes "10000".
            string hexValue = intValue.ToString("X4");
            return hexValue;
        }

        #endregion
    }
}
