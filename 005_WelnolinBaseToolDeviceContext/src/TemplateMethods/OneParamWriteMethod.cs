/*
 * Writes one parameter's value to the device through a ProtocolDevice and, when asked, reads it
 * back and compares. WriteAndCheck picks a path by parameter shape: a short-hex index array
 * (flattened into index form and written as one), a plain index array written element by element,
 * a symbol array written byte by byte, or a simple parameter written in one call. Each path raises
 * Writting, then Written, then CheckingByReading and Checked if checking is on. Read-back results
 * always go into the destination parameter, never the source. Nothing is written or raised when
 * the source value is null or empty.
 */
using System;
using System.Linq;
using System.Threading;
using Welnolin.Base.Tool.ProjectInterfaces.Enums;
using Welnolin.M2M.Base.Protocols.Base;
using Welnolin.Common;
using Welnolin.Base.Tool.DeviceContext.TemplateMethods.MethodEvents;
using IValueParam = Welnolin.Base.Tool.ProjectInterfaces.Interfaces.IValueParam;

namespace Welnolin.Base.Tool.DeviceContext.TemplateMethods
{
    public class OneParamWriteMethod
    {
        /// <summary>
        /// Public static and mutable, these addresses decide which simple parameters get a fresh
        /// clock value before writing.
        /// </summary>
        public static string DateAddress = "F017";
        public static string TimeAddress = "F018";
        /// <summary>
        /// After a successful write to this address, the process-wide serial in DeviceUtilsService
        /// is replaced.
        /// </summary>
        private const string SERIAL_NUMBER = "F001";

        protected ProtocolDevice _protocolDevice;

        public OneParamWriteMethod(ProtocolDevice protocolDevice)
        {
            _protocolDevice = protocolDevice;
        }

        /// <summary>
        /// Index arrays are tested before symbol arrays, so a parameter flagged as both goes the
        /// index way. Passing false for isNeedToCheck skips the read-back and the Checked event.
        /// The token source may be null.
        /// </summary>
        public virtual void WriteAndCheck(IValueParam sourceValueParam, IValueParam destinationValueParam, CancellationTokenSource stopWriteTokenSource = null, bool isNeedToCheck = true)
        {

            if (sourceValueParam.IsIndexArray)
            {
                if (sourceValueParam.IsShortHexIndexArray)
                {
                    WriteAndCheckShortHexIndexArray(sourceValueParam, destinationValueParam,
                        stopWriteTokenSource, isNeedToCheck);
                    return;
                }
                WriteAndCheckIndexArray(sourceValueParam, destinationValueParam, stopWriteTokenSource, isNeedToCheck);
                return;
            }

            if (sourceValueParam.IsSymbolArray)
            {
                WriteAndCheckSymbolArray(sourceValueParam, destinationValueParam, stopWriteTokenSource, isNeedToCheck);
                return;
            }

            // The simple path never receives the token, so it cannot be cancelled between steps.
            WriteAndCheckSimpleParam(sourceValueParam, destinationValueParam, isNeedToCheck);

        }

        /// <summary>
        /// Converts the flat Value and ReadedValue into index-array form via Utils.Combine, runs
        /// the generic index-array path, then converts the destination's results back to flat form.
        /// </summary>
        private void WriteAndCheckShortHexIndexArray(IValueParam sourceValueParam, IValueParam destinationValueParam,
            CancellationTokenSource stopWriteTokenSource, bool isNeedToCheck = true)
        {
            if (sourceValueParam.Value != null && sourceValueParam.Value.Length > 0)
            {
                // в данном случае массив параметров плоский, как и
                // индексный массив
                sourceValueParam.IndexArrayValue = Utils.Combine(sourceValueParam.Value);
                sourceValueParam.ReadedIndexArrayValue = Utils.Combine(sourceValueParam.ReadedValue);
                WriteAndCheckIndexArray(sourceValueParam, destinationValueParam,
                    stopWriteTokenSource, isNeedToCheck);

                // Порядок имеет значение
                if (destinationValueParam.ReadedIndexArrayValue != null &&
                    destinationValueParam.ReadedIndexArrayValue.Length > 0)
                {
                    // Must follow WriteAndCheckIndexArray, because that call is what fills the
                    // destination's ReadedIndexArrayValue; when checking is off and no earlier
                    // read-back exists, the flat values are left as they were.
                    destinationValueParam.Value = Utils.Combine(destinationValueParam.IndexArrayValue);
                    destinationValueParam.ReadedValue = Utils.Combine(destinationValueParam.ReadedIndexArrayValue);
                }
            }
        }

        /// <summary>
        /// Sends each byte of Value to its own index of the array address, then reads the whole
        /// array back in one call.
        /// </summary>
        private void WriteAndCheckSymbolArray(IValueParam sourceValueParam, IValueParam destinationValueParam, CancellationTokenSource stopWriteTokenSource = null, bool isNeedToCheck = true)
        {
            if (sourceValueParam.Value != null && sourceValueParam.Value.Length > 0)
            {
                OnWritting(new ParameterWriteEventArgs(sourceValueParam, destinationValueParam));

                for (int i = 0; i < sourceValueParam.Value.Length; i++)
                {
                    // Bytes past ArrayDimensions are dropped: with a 10-byte Value and
                    // ArrayDimensions 8, only indices 0 to 7 are written.
                    if (i < sourceValueParam.ArrayDimensions)
                    {
                        if (stopWriteTokenSource != null)
                        {
                            // A cancellation throws OperationCanceledException between elements,
                            // leaving the earlier ones written and Written unraised.
                            stopWriteTokenSource.Token.ThrowIfCancellationRequested();
                        }

                        var b = sourceValueParam.Value[i];
                        _protocolDevice.WriteIndexArrayValue(sourceValueParam.Address, i, new byte[] { b });
                    }
                }

                OnWritten(new ParameterWriteEventArgs(sourceValueParam, destinationValueParam));

                if (isNeedToCheck)
                {
                    OnCheckingByReading(new ParameterReadEventArgs(sourceValueParam, destinationValueParam));

                    // Reads ArrayDimensions elements starting at index 0.
                    var resultIndexArrayValue = _protocolDevice.ReadMemoryValueFast(sourceValueParam.Address, 0, sourceValueParam.ArrayDimensions);

                    // Compared before the code words below are blanked in the source.
                    bool success = Enumerable.SequenceEqual(sourceValueParam.Value, resultIndexArrayValue);

                    if(sourceValueParam.Address == "F02E")
                    {
                        sourceValueParam.Value = new byte[0];
                    }

                    if (sourceValueParam.Address == "F02F")
                    {
                        sourceValueParam.Value = new byte[0];
                    }

                    // Set before OnChecked so handlers see the read-back on the destination; the
                    // same bytes also travel in RawValue.
                    destinationValueParam.ReadedValue = resultIndexArrayValue;

                    OnChecked(new CheckWriteResultsEventArgs(success, sourceValueParam, destinationValueParam, resultIndexArrayValue));
                }
            }
        }

        /// <summary>
        /// Writes Value to the address in one call and, if checking, reads the whole value back and
        /// compares it as a hex string.
        /// </summary>
        private void WriteAndCheckSimpleParam(IValueParam sourceValueParam, IValueParam destinationValueParam,
            bool isNeedToCheck = true)
        {
            if (sourceValueParam.Value != null && sourceValueParam.Value.Length > 0)
            {
                OnWritting(new ParameterWriteEventArgs(sourceValueParam, destinationValueParam));
                
                // Проверка на auxiliary_flag
                if (sourceValueParam.WelnolinAuxiliaryFlag == 1) {
                  if (sourceValueParam.Address == DateAddress) {
                    sourceValueParam.ViewValue = DateTime.Now.AddMilliseconds(500).ToString("dd.MM.yyyy HH:mm:ss");
                  } else if (sourceValueParam.Address == TimeAddress) {
                    sourceValueParam.ViewValue = DateTime.Now.AddMilliseconds(500).ToString("HH:mm:ss");
                  }
                }

                // The boolean result only gates the serial update; Written is raised and the check
                // still runs when it returns false.
                if (_protocolDevice.WriteValue(sourceValueParam.Address, sourceValueParam.Value))
                {
                    if(sourceValueParam.Address == SERIAL_NUMBER)
                    {
                        // The bytes are reversed before hex conversion, so the last byte of Value
                        // leads the string. A later CheckSerialNumberChange then compares against
                        // this new serial.
                        DeviceUtilsService.SetGlobalSerial(Utils.BytesToHex(sourceValueParam.Value.Reverse().ToArray()));
                    }
                } 

                OnWritten(new ParameterWriteEventArgs(sourceValueParam, destinationValueParam));

                if (isNeedToCheck)
                {
                    OnCheckingByReading(new ParameterReadEventArgs(sourceValueParam, destinationValueParam));

                    var paramValue = _protocolDevice.ReadByteArrValue(sourceValueParam.Address);

                    destinationValueParam.ReadedValue = paramValue;

                    // Both sides go through BytesToHex, so equal bytes give equal strings.
                    bool success = Utils.BytesToHex(sourceValueParam.Value) == Utils.BytesToHex(paramValue);
                    OnChecked(new CheckWriteResultsEventArgs(success, sourceValueParam, destinationValueParam));
                }
            }
        }

        /// <summary>
        /// Writes each non-empty element of IndexArrayValue to its index and, if checking, reads
        /// those indices back one by one into the destination's ReadedIndexArrayValue.
        /// </summary>
        private void WriteAndCheckIndexArray(IValueParam sourceValueParam, IValueParam destinationValueParam,
            CancellationTokenSource stopWriteTokenSource = null, bool isNeedToCheck = true)
        {
            if (sourceValueParam.IndexArrayValue != null && sourceValueParam.IndexArrayValue.Length > 0)
            {
                OnWritting(new ParameterWriteEventArgs(sourceValueParam, destinationValueParam));
                for (int i = 0; i < sourceValueParam.IndexArrayValue.Length; i++)
                {
                    if (i < sourceValueParam.ArrayDimensions)
                    {
                        if (stopWriteTokenSource != null)
                        {
                            stopWriteTokenSource.Token.ThrowIfCancellationRequested();
                        }

                        var paramValue = sourceValueParam.IndexArrayValue[i];
                        // Empty elements mean "not to write" and are also skipped during the
                        // read-back below.
                        if (paramValue.Length > 0)
                        {
                            _protocolDevice.WriteIndexArrayValue(sourceValueParam.Address, i, paramValue);
                        }
                    }
                }

                OnWritten(new ParameterWriteEventArgs(sourceValueParam, destinationValueParam));

                if (isNeedToCheck)
                {
                    OnCheckingByReading(new ParameterReadEventArgs(sourceValueParam, destinationValueParam));

                    // The read-back covers every element of IndexArrayValue, without the
                    // ArrayDimensions bound used while writing.
                    for (int i = 0; i < sourceValueParam.IndexArrayValue.Length; i++)
                    {
                        var paramSrcValue = sourceValueParam.IndexArrayValue[i];

                        // Replaces a missing or too short destination array with one sized to the
                        // source, discarding earlier read-back. After that the lengths match, so
                        // this happens at most once per call.
                        if (destinationValueParam.ReadedIndexArrayValue == null ||
                            destinationValueParam.ReadedIndexArrayValue.Length <
                            sourceValueParam.IndexArrayValue.Length)
                        {
                            destinationValueParam.ReadedIndexArrayValue =
                                new byte[sourceValueParam.IndexArrayValue.Length][];
                        }

                        // Skipped indices keep whatever the destination array held, which is null
                        // right after a reallocation.
                        if (paramSrcValue.Length > 0)
                        {
                            var paramDstReadValue =
                                _protocolDevice.ReadMemoryValue(sourceValueParam.Address, i, 1);

                            destinationValueParam.ReadedIndexArrayValue[i] = paramDstReadValue;

                            // Element 0 is also copied to the flat ReadedValue.
                            if (i == 0)
                            {
                                // Первый массив всегда единственный и всегда читается
                                destinationValueParam.ReadedValue = paramDstReadValue;
                            }
                        }
                    }

                    var resultIndexArrayValue = destinationValueParam.ReadedIndexArrayValue;
                    // The comparison covers the whole two-dimensional source against the
                    // read-back, including the skipped empty elements.
                    var success =
                        Utils.TwoDimmensionArrayEquals(sourceValueParam.IndexArrayValue,
                            resultIndexArrayValue);
                    destinationValueParam.ReadedIndexArrayValue = resultIndexArrayValue;

                    OnChecked(new CheckWriteResultsEventArgs(success, sourceValueParam, destinationValueParam));
                }
            }
        }

        /// <summary>
        /// The events are raised synchronously on the calling thread, in the order Writting,
        /// Written, CheckingByReading, Checked.
        /// </summary>
        public event EventHandler<CheckWriteResultsEventArgs> Checked;

        /// <summary>
        /// Each On method is protected virtual so a subclass can intercept or suppress the
        /// notification.
        /// </summary>
        protected virtual void OnChecked(CheckWriteResultsEventArgs e)
        {
            Checked?.Invoke(this, e);
        }

        public event EventHandler<ParameterReadEventArgs> CheckingByReading;

        protected virtual void OnCheckingByReading(ParameterReadEventArgs e)
        {
            CheckingByReading?.Invoke(this, e);
        }

        public event EventHandler<ParameterWriteEventArgs> Written;

        protected virtual void OnWritten(ParameterWriteEventArgs e)
        {
            Written?.Invoke(this, e);
        }

        public event EventHandler<ParameterWriteEventArgs> Writting;

        protected virtual void OnWritting(ParameterWriteEventArgs e)
        {
            Writting?.Invoke(this, e);
        }
    }
}
