/*
 * Reads one parameter from the device through a ProtocolDevice and stores the result in the
 * parameter itself. Read chooses by shape: a short-hex index array (read as an index array, then
 * flattened), a plain index array (full, or only element 0 when configured), a symbol array, or a
 * simple non-archive parameter. The two flags are fixed at construction and change only the
 * index-array paths. For a full read with the empty-only flag set, elements already present in the
 * old IndexArrayValue are kept and only empty slots take the device's values. The static helpers
 * can be called without an instance.
 */
using System;
using System.Threading;
using Welnolin.Base.Tool.ProjectInterfaces.Enums;
using Welnolin.M2M.Base.Protocols.Base;
using Welnolin.Common;
using IValueParam = Welnolin.Base.Tool.ProjectInterfaces.Interfaces.IValueParam;

namespace Welnolin.Base.Tool.DeviceContext.TemplateMethods
{
    public class OneParameterReadMethod
    {
        /// <summary>
        /// Both flags come from the constructor and are not changed afterwards.
        /// </summary>
        protected bool _isReadOnlyEmptyElementsInIndexArray;
        protected bool _isReadOnlyFirstElementInIndexArray;

        protected ProtocolDevice _protocolDevice;

        public OneParameterReadMethod(ProtocolDevice protocolDevice, bool isReadOnlyFirstElementInIndexArray = false,
            bool isReadOnlyEmptyElementsInIndexArray = false)
        {
            _protocolDevice = protocolDevice;
            _isReadOnlyFirstElementInIndexArray = isReadOnlyFirstElementInIndexArray;
            _isReadOnlyEmptyElementsInIndexArray = isReadOnlyEmptyElementsInIndexArray;
        }


        /// <summary>
        /// The callback and cancellation token are passed on only for index arrays, either plain or
        /// short-hex.
        /// </summary>
        public virtual void Read(IValueParam param, Action<int, byte[]> callbackOnIndexReaded = null,
            CancellationTokenSource cancellationTokenSource = null)
        {
            if (param.IsIndexArray)
            {
                if (param.IsShortHexIndexArray)
                {
                    ReadShortHexIndexArray(param, _protocolDevice, _isReadOnlyEmptyElementsInIndexArray,
                        callbackOnIndexReaded, cancellationTokenSource);
                    return;
                }
                
                // Checked after the short-hex test, so a short-hex array is always read in full.
                if (_isReadOnlyFirstElementInIndexArray)
                {
                    ReadOnlyFirstElementInIndexArray(param, _protocolDevice);
                    return;
                }

                ReadIndexArray(param, _protocolDevice, _isReadOnlyEmptyElementsInIndexArray, callbackOnIndexReaded,
                    cancellationTokenSource);
                return;
            }

            if (param.IsSymbolArray)
            {
                ReadSymbolArray(param, _protocolDevice);
                return;
            }
            
            // Parameters whose ArchiveType is not NONE are left untouched here.
            if (param.ArchiveType == ArchiveType.NONE)
            {
                ReadSimpleParam(param, _protocolDevice);
            }
        }

        private void ReadShortHexIndexArray(IValueParam param, ProtocolDevice protocolDevice, bool isReadOnlyEmptyElementsInIndexArray, Action<int, byte[]> callbackOnIndexReaded, CancellationTokenSource cancellationTokenSource)
        {
            // в данном случае массив параметров плоский, как и
            // индексный массив
            ReadIndexArray(param, _protocolDevice, _isReadOnlyEmptyElementsInIndexArray, callbackOnIndexReaded,
                    cancellationTokenSource);

            // Порядок имеет значение
            if (param.ReadedIndexArrayValue != null && param.ReadedIndexArrayValue.Length > 0)
            {
                // Both flat values come from the raw read-back in ReadedIndexArrayValue, so the
                // empty-only merge stored in IndexArrayValue does not reach the flat Value.
                // Nothing changes when the read returned no elements.
                param.Value = Utils.Combine(param.ReadedIndexArrayValue);
                param.ReadedValue = Utils.Combine(param.ReadedIndexArrayValue);
            }
        }

        /// <summary>
        /// Reads ArrayDimensions elements starting at index 0, each of a size derived from
        /// DataFormat, and updates the parameter only when at least one element came back.
        /// </summary>
        public static void ReadIndexArray(IValueParam param, ProtocolDevice protocolDevice, bool readOnlyEmpty, Action<int, byte[]> callbackOnIndexReaded = null, CancellationTokenSource cancellationTokenSource = null)
        {
            // Captured before the parameter is overwritten, because the empty-only merge needs the
            // previous elements.
            var oldIndexArrayValue = param.IndexArrayValue;

            // Formats 0, 4, 5 and 6 give 1, 4, 4 and 4 bytes; a format with bit 128 set takes its
            // low three bits, so 131 gives 3; any other format keeps 1.
            int size = 1;
            if (param.DataFormat == 0)
            {
                size = 1;
            }
            else if (param.DataFormat == 4 || param.DataFormat == 5 || param.DataFormat == 6)
            {
                size = 4;
            }
            else if ((param.DataFormat & 128) == 128)
            {
                size = param.DataFormat & 7;
            }

            byte[][] indexArrayValue = protocolDevice.ReadArray(param.Address, 0, param.ArrayDimensions, size, callbackOnIndexReaded, cancellationTokenSource);
            // On a null or empty result the parameter keeps all of its previous values.
            if (indexArrayValue != null && indexArrayValue.Length > 0)
            {
                // ReadedIndexArrayValue always holds the raw device result, before any merge.
                param.ReadedIndexArrayValue = indexArrayValue;

                byte[][] resultIndexArrayValue;
                if (readOnlyEmpty && oldIndexArrayValue != null)
                {
                    // Clone copies only the outer array, so ReplaceEmptyArchives can swap slots in
                    // it without altering the outer array just stored in ReadedIndexArrayValue;
                    // the inner byte arrays are still shared.
                    resultIndexArrayValue = ReplaceEmptyArchives(oldIndexArrayValue, (byte[][])indexArrayValue.Clone());
                }
                else
                {
                    resultIndexArrayValue = indexArrayValue;
                }

                // The flat Value and ReadedValue both take element 0 of the merged or raw result.
                param.Value = resultIndexArrayValue[0];
                param.ReadedValue = resultIndexArrayValue[0];
                param.IndexArrayValue = resultIndexArrayValue;
            }
        }

        public static void ReadSimpleParam(IValueParam param, ProtocolDevice protocolDevice)
        {
            // Value is emptied first, so if the read throws, the parameter holds an empty value
            // rather than the previous one.
            param.Value = new byte[] { };

            var value = protocolDevice.ReadByteArrValue(param.Address);
            param.ReadedValue = value;
            param.Value = value;
        }

        /// <summary>
        /// Reads ArrayDimensions bytes from index 0 in one call and stores them as both Value and
        /// ReadedValue.
        /// </summary>
        public static void ReadSymbolArray(IValueParam param, ProtocolDevice protocolDevice)
        {
            param.Value = new byte[] { };

            var value = protocolDevice.ReadMemoryValueFast(param.Address, 0, param.ArrayDimensions);
            param.ReadedValue = value;
            param.Value = value;
        }

        /// <summary>
        /// Reads only element 0 and puts it into Value, ReadedValue and slot 0 of both index
        /// arrays, keeping the other slots and creating one-element arrays when the old ones are
        /// null or empty.
        /// </summary>
        public static void ReadOnlyFirstElementInIndexArray(IValueParam param, ProtocolDevice protocolDevice)
        {
            param.Value = new byte[] { };

            var value = protocolDevice.ReadMemoryValue(param.Address, 0, 1);
            param.ReadedValue = value;
            param.Value = value;
            if (param.IndexArrayValue != null && param.IndexArrayValue.Length > 0)
            {
                param.IndexArrayValue[0] = value;
            }
            else
            {
                param.IndexArrayValue = new byte[1][];
                param.IndexArrayValue[0] = value;
            }

            if (param.ReadedIndexArrayValue != null && param.ReadedIndexArrayValue.Length > 0)
            {
                param.ReadedIndexArrayValue[0] = value;
            }
            else
            {
                param.ReadedIndexArrayValue = new byte[1][];
                param.ReadedIndexArrayValue[0] = value;
            }
        }
        
        /// <summary>
        /// Merges old and new elements, keeping non-empty old ones and filling empty ones from the
        /// new read; the elements of source must be non-null, since their Length is read. Old
        /// [{1},{},{3}] with new [{7},{8},{9},{10}] gives [{1},{8},{3},{10}].
        /// </summary>
        private static byte[][] ReplaceEmptyArchives(byte[][] source, byte[][] newValue)
        {
            byte[][] result;
            if (source.Length < newValue.Length)
            {
                result = newValue;
                for (int i = 0; i < result.Length; i++)
                {
                    if (i < source.Length && source[i].Length > 0)
                    {
                        result[i] = source[i];
                    }
                }
            }
            else
            {
                // Here the old array itself is modified and returned: old [{1},{}] with new
                // [{5},{6}] becomes [{1},{6}], and elements of newValue beyond source's length are
                // dropped.
                result = source;
                for (int i = 0; i < result.Length; i++)
                {
                    if (i < newValue.Length && source[i].Length == 0)
                    {
                        result[i] = newValue[i];
                    }
                }
            }

            return result;
        }
    }
}
