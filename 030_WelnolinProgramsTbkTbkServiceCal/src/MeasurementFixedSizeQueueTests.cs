/*
 * Unit tests for MeasurementFixedSizeQueue, which is built from a window size and a margin of
 * error, fed through Enqueue with nullable numbers, and read through HasValue and ReadedValue.
 * Each test builds a fresh instance, enqueues a sequence, and checks one of those two properties.
 * Together the tests expect a reading only once the last maxSize entries are all numbers lying
 * close together within the margin, and that reading is their mean. They also expect zero or
 * negative sizes never to give a value. Once a reading has been accepted, later disagreeing or
 * null entries are expected not to replace ReadedValue.
 */
using Welnolin.Programs.Tbk.TbkService.Calibration.Base;
using Microsoft.VisualStudio.TestTools.UnitTesting;

namespace Welnolin.Programs.Tbk.TbkService.CalibrationTests
{
    [TestClass]
    public class MeasurementFixedSizeQueueTests
    {
        /// <summary>
        /// Before any Enqueue call the queue is expected to report no value, and the next two tests
        /// check the same for negative and zero sizes.
        /// </summary>
        [TestMethod]
        public void PositivMaxSize_NoEnqueue_HasValueFalse()
        {
            /// - arrange 
            var maxSize = 4;
            var marginError = 0.01;
            var sut = new MeasurementFixedSizeQueue(maxSize, marginError);

            /// - act - result
            /// - assert
            Assert.IsFalse(sut.HasValue);
        }

        /// <summary>
        /// A negative window size must not make the constructor throw, because the test reaches its
        /// assert only if construction succeeds.
        /// </summary>
        [TestMethod]
        public void NegativMaxSize_NoEnqueue_HasValueFalse()
        {
            /// - arrange 
            var maxSize = -1;
            var marginError = 0.01;
            var sut = new MeasurementFixedSizeQueue(maxSize, marginError);

            /// - act - result
            /// - assert
            Assert.IsFalse(sut.HasValue);
        }

        [TestMethod]
        public void ZerroMaxSize_NoEnqueue_HasValueFalse()
        {
            /// - arrange 
            var maxSize = 0;
            var marginError = 0.01;
            var sut = new MeasurementFixedSizeQueue(maxSize, marginError);

            /// - act - result
            /// - assert
            Assert.IsFalse(sut.HasValue);
        }

        #region oneMaxSize

        /// <summary>
        /// Even after an entry, a zero-sized window is expected never to produce a value.
        /// </summary>
        [TestMethod]
        public void ZerroMaxSize_OneEnqueue_HasValueFalse()
        {
            /// - arrange 
            var maxSize = 0;
            var marginError = 0.01;
            var sut = new MeasurementFixedSizeQueue(maxSize, marginError);

            /// - act - result
            sut.Enqueue(1);

            /// - assert
            Assert.IsFalse(sut.HasValue);
        }

        /// <summary>
        /// A window of one is full after a single number, so one entry is enough for a reading.
        /// </summary>
        [TestMethod]
        public void OneMaxSize_OneEnqueue_HasValueTrue()
        {
            /// - arrange 
            var maxSize = 1;
            var marginError = 0.01;
            var sut = new MeasurementFixedSizeQueue(maxSize, marginError);

            /// - act - result
            sut.Enqueue(1);

            /// - assert
            Assert.IsTrue(sut.HasValue);
        }

        [TestMethod]
        public void OneMaxSize__oneVariableA_toEnqueue__ReadedValueEqualsVariableA()
        {
            /// - arrange 
            var maxSize = 1;
            var marginError = 0.01;
            var sut = new MeasurementFixedSizeQueue(maxSize, marginError);
            // With size one the reading is that entry itself, and AreEqual without a delta needs
            // the exact same double back.
            var testValue = 157.971;
            sut.Enqueue(testValue);

            /// - act - result
            /// - assert
            Assert.AreEqual(sut.ReadedValue, testValue);
        }

        [TestMethod]
        public void OneMaxSize__oneNull_toEnqueue__HasValueFalse()
        {
            /// - arrange 
            var maxSize = 1;
            var marginError = 0.01;
            var sut = new MeasurementFixedSizeQueue(maxSize, marginError);

            /// - act - enqueue
            sut.Enqueue(null);

            /// - assert
            Assert.IsFalse(sut.HasValue);
        }

        #endregion

        #region twoMaxSize
        [TestMethod]
        public void TwoMaxSize__multiEnqueueStartWith_twoVariableA_and_twoVariableB__ReadedValueEqualsVariableB()
        {
            /// - arrange 
            var maxSize = 2;
            var marginError = 0.01;
            var sut = new MeasurementFixedSizeQueue(maxSize, marginError);
            var testValueA = 157.971;
            var testValueB = 350.1;

            /// - act - enqueue
            sut.Enqueue(testValueA);
            // The last two entries go A,A, then A,B, then B,B, and the final agreeing B,B pair is
            // expected to decide the reading.
            sut.Enqueue(testValueA);
            sut.Enqueue(testValueB);
            sut.Enqueue(testValueB);

            /// - assert
            Assert.AreEqual(sut.ReadedValue, testValueB);
        }

        [TestMethod]
        public void TwoMaxSize__multiEnqueueStartWith_twoNumberWithinMarginError__HasValueTrue()
        {
            /// - arrange 
            var maxSize = 2;
            var marginError = 0.01;
            var sut = new MeasurementFixedSizeQueue(maxSize, marginError);
            var testValueA = 157.971;
            var testValueB = 157.975;

            /// - act - enqueue
            sut.Enqueue(testValueA);
            // 157.975 − 157.971 = 0.004, which is under the 0.01 margin, so the pair is expected
            // to count as a stable reading.
            sut.Enqueue(testValueB);

            /// - assert
            Assert.IsTrue(sut.HasValue);
        }

        [TestMethod]
        public void TwoMaxSize__multiEnqueueStartWith_twoNumberABWithinMarginError__ReadedValueEqualsAverage()
        {
            /// - arrange 
            var maxSize = 2;
            var marginError = 0.01;
            var sut = new MeasurementFixedSizeQueue(maxSize, marginError);
            var testValueA = 157.971;
            var testValueB = 157.975;

            /// - act - enqueue
            sut.Enqueue(testValueA);
            sut.Enqueue(testValueB);

            /// - assert
            Assert.AreEqual(sut.ReadedValue, (testValueA + testValueB) / maxSize);
        }

        [TestMethod]
        public void TwoMaxSize__multiEnqueueStartWith_chaosNumbers_EndWith_twoVariableA__ReadedValueEqualsVariableA()
        {
            /// - arrange 
            var maxSize = 2;
            var marginError = 0.01;
            var sut = new MeasurementFixedSizeQueue(maxSize, marginError);
            var testValueA = 350.1;
            var testValueB = 157.971;
            var testValueC = 677;

            /// - act - enqueue
            sut.Enqueue(testValueB);
            // B and C differ by far more than 0.01, so only the closing A,A pair agrees and the
            // reading is expected to be 350.1.
            sut.Enqueue(testValueC);
            sut.Enqueue(testValueA);
            sut.Enqueue(testValueA);

            /// - assert
            Assert.AreEqual(sut.ReadedValue, testValueA);
        }

        [TestMethod]
        public void TwoMaxSize__multiEnqueueWith_chaosNumbers__HasValueFalse()
        {
            /// - arrange 
            var maxSize = 2;
            var marginError = 0.01;
            var sut = new MeasurementFixedSizeQueue(maxSize, marginError);
            var testValueA = 157.971;
            var testValueB = 677;
            var testValueC = 1_000.1;
            var testValueD = 14;

            /// - act - enqueue
            sut.Enqueue(testValueA);
            sut.Enqueue(testValueB);
            sut.Enqueue(testValueC);
            sut.Enqueue(testValueD);

            /// - assert
            Assert.IsFalse(sut.HasValue);
        }

        [TestMethod]
        public void TwoMaxSize__multiEnqueueEverySecond_Null__HasValueFalse()
        {
            /// - arrange 
            var maxSize = 2;
            var marginError = 0.01;
            var sut = new MeasurementFixedSizeQueue(maxSize, marginError);
            var testValueA = 350.1;

            /// - act - enqueue
            sut.Enqueue(testValueA);
            // Nulls alternate with A, so the last two entries are never both numbers, and that is
            // expected to block a reading even though A repeats.
            sut.Enqueue(null);
            sut.Enqueue(testValueA);
            sut.Enqueue(null);

            /// - assert
            Assert.IsFalse(sut.HasValue);
        }
        [TestMethod]
        public void TwoMaxSize__multiEnqueueStartWith_twoVariableA_and_twoNull__ReadedValueEqualsVariableA()
        {
            /// - arrange 
            var maxSize = 2;
            var marginError = 0.01;
            var sut = new MeasurementFixedSizeQueue(maxSize, marginError);
            var testValueA = 157.971;

            /// - act - enqueue
            sut.Enqueue(testValueA);
            sut.Enqueue(testValueA);
            // After A,A gives a reading, two trailing nulls are expected to leave that reading in
            // place.
            sut.Enqueue(null);
            sut.Enqueue(null);

            /// - assert
            Assert.AreEqual(sut.ReadedValue, testValueA);
        }

        [TestMethod]
        public void TwoMaxSize__multiEnqueueStartWith_twoNull_and_twoVariableA___ReadedValueEqualsVariableA()
        {
            /// - arrange 
            var maxSize = 2;
            var marginError = 0.01;
            var sut = new MeasurementFixedSizeQueue(maxSize, marginError);
            var testValueA = 157.971;

            /// - act - enqueue
            sut.Enqueue(null);
            sut.Enqueue(null);
            // Leading nulls are expected to stop mattering once two A entries follow them.
            sut.Enqueue(testValueA);
            sut.Enqueue(testValueA);

            /// - assert
            Assert.AreEqual(sut.ReadedValue, testValueA);
        }

        [TestMethod]
        public void TwoMaxSize__multiEnqueue_withChaosNumbers_and_twoNumberAB_WithinMarginError_in_middleEnqueue___ReadedValueEqualsAverage()
        {
            /// - arrange 
            var maxSize = 2;
            var marginError = 0.01;
            var sut = new MeasurementFixedSizeQueue(maxSize, marginError);
            var testValueA = 157.971;
            var testValueB = 157.975;

            /// - act - enqueue
            sut.Enqueue(677);
            sut.Enqueue(10_677);
            sut.Enqueue(1_000.1);
            sut.Enqueue(14);
            sut.Enqueue(0);
            sut.Enqueue(null);
            // Among the twelve entries only this adjacent pair agrees within 0.01, and the later
            // numbers and null are expected to keep its mean as the reading.
            sut.Enqueue(testValueA);
            sut.Enqueue(testValueB);
            sut.Enqueue(677);
            sut.Enqueue(10_677);
            sut.Enqueue(null);
            sut.Enqueue(1_000.1);
            /// - assert
            Assert.AreEqual(sut.ReadedValue, (testValueA + testValueB) / maxSize);
        }

        [TestMethod]
        public void TwoMaxSize__multiEnqueueStartWith_twoNumberOutsideMarginError__HasValueFalse()
        {
            /// - arrange 
            var maxSize = 2;
            // With a 0.001 margin the same 0.004 gap is too wide, so the pair is rejected.
            var marginError = 0.001;
            var sut = new MeasurementFixedSizeQueue(maxSize, marginError);
            var testValueA = 157.971;
            var testValueB = 157.975;

            /// - act - enqueue
            sut.Enqueue(testValueA);
            sut.Enqueue(testValueB);

            /// - assert
            Assert.IsFalse(sut.HasValue);
        }

        [TestMethod]
        public void TwoMaxSize_negativMarginError_multiEnqueueStartWith_twoNumberOutsideMarginError___HasValueFalse()
        {
            /// - arrange 
            var maxSize = 2;
            // The negative margin is expected to behave like its magnitude here, since −0.001
            // still rejects the 0.004 gap.
            var marginError = -0.001;
            var sut = new MeasurementFixedSizeQueue(maxSize, marginError);
            var testValueA = 157.971;
            var testValueB = 157.975;

            /// - act - enqueue
            sut.Enqueue(testValueA);
            sut.Enqueue(testValueB);

            /// - assert
            Assert.IsFalse(sut.HasValue);
        }

        [TestMethod]
        public void TwoMaxSize_negativMarginError__multiEnqueueStartWith_twoNumberABWithinMarginError__ReadedValueEqualsAverage()
        {
            /// - arrange 
            var maxSize = 2;
            // Likewise −0.01 still accepts the 0.004 gap, matching the positive 0.01 case.
            var marginError = -0.01;
            var sut = new MeasurementFixedSizeQueue(maxSize, marginError);
            var testValueA = 157.971;
            var testValueB = 157.975;

            /// - act - enqueue
            sut.Enqueue(testValueA);
            sut.Enqueue(testValueB);

            /// - assert
            Assert.AreEqual(sut.ReadedValue, (testValueA + testValueB) / maxSize);
        }

        [TestMethod]
        public void TwoMaxSize_ZerroMarginError__ReadedValueEquals_LastRepeatNotNullNumbers()
        {
            /// - arrange 
            var maxSize = 2;
            // With a zero margin only identical neighbours qualify, and the int arguments convert
            // to Enqueue's numeric parameter type.
            var marginError = 0;
            var sut = new MeasurementFixedSizeQueue(maxSize, marginError);
            var testValueA = 100;
            var testValueB = 200;

            /// - act - enqueue
            sut.Enqueue(testValueA);
            sut.Enqueue(testValueA);
            sut.Enqueue(300);
            sut.Enqueue(400);
            // Both 100,100 and 200,200 qualify while 300/400 and 500/600 do not, so the later 200
            // pair is expected to be the reading.
            sut.Enqueue(testValueB);
            sut.Enqueue(testValueB);
            sut.Enqueue(500);
            sut.Enqueue(600);

            /// - assert
            Assert.AreEqual(sut.ReadedValue, (double)testValueB);
        }

        [TestMethod]
        public void TwoMaxSize_ZerroMarginError__ReadedValueEquals_LastRepeatNotNullNumbers2()
        {
            /// - arrange 
            var maxSize = 2;
            var marginError = 0;
            var sut = new MeasurementFixedSizeQueue(maxSize, marginError);
            var testValueA = 100;
            var testValueB = 200;

            /// - act - enqueue
            sut.Enqueue(null);
            sut.Enqueue(null);
            sut.Enqueue(400);
            sut.Enqueue(null);
            sut.Enqueue(500);
            sut.Enqueue(testValueA);
            sut.Enqueue(testValueA);
            sut.Enqueue(300);
            sut.Enqueue(400);
            sut.Enqueue(null);
            sut.Enqueue(400);
            sut.Enqueue(null);
            sut.Enqueue(500);
            // The sequence 500, null, 500 does not match because a null sits between the two 500s,
            // so 200,200 stays the last accepted pair.
            sut.Enqueue(testValueB);
            sut.Enqueue(testValueB);
            sut.Enqueue(null);
            sut.Enqueue(400);
            sut.Enqueue(500);
            sut.Enqueue(null);
            sut.Enqueue(500);
            /// - assert
            Assert.AreEqual(sut.ReadedValue, (double)testValueB);
        }

        [TestMethod]
        public void TwoMaxSize_ZerroMarginError__multiEnqueueNotRepeatNumbers___HasValueFalse()
        {
            /// - arrange 
            var maxSize = 2;
            var marginError = 0;
            var sut = new MeasurementFixedSizeQueue(maxSize, marginError);
            var testValueA = 100;
            var testValueB = 200;

            /// - act - enqueue
            sut.Enqueue(testValueA);
            // No value appears twice in a row, so with zero margin nothing qualifies.
            sut.Enqueue(300);
            sut.Enqueue(400);
            sut.Enqueue(testValueB);
            sut.Enqueue(500);
            sut.Enqueue(600);

            /// - assert
            Assert.IsFalse(sut.HasValue);
        }

        #endregion

        #region FloatPointErrors

        [TestMethod]
        public void FloatPointError__Fail()
        {
            /// - arrange 
            var maxSize = 4;
            var marginError = 0.1;
            var sut = new MeasurementFixedSizeQueue(maxSize, marginError);

            /// - act - enqueue
            sut.Enqueue(2.9);
            sut.Enqueue(3);
            sut.Enqueue(3);
            sut.Enqueue(3.1);

            /// - assert
            Assert.IsFalse(sut.HasValue);
        }
        #endregion
    }
}
