using System;
using System.Threading;

namespace Welnolin.M2M.Base.Protocols.Base
{
	/// <summary>
	/// Base of every protocol device. A device overrides the members it supports; the others
	/// throw NotSupportedException.
	/// </summary>
	public abstract class ProtocolDevice
	{
		/// <summary>
		/// Receives progress and log lines of an exchange; may stay null.
		/// </summary>
		public IProtocolLogger Logger { get; set; }

		public virtual byte[] ReadByteArrValue(string deviceParameterKey)
		{
			throw new NotSupportedException();
		}

		public virtual int GetLevel()
		{
			throw new NotSupportedException();
		}

		public virtual bool WriteValue(string hexStrParamAddress, byte[] paramNewValue)
		{
			throw new NotSupportedException();
		}

		public virtual bool WriteIndexArrayValue(string hexStrParamAddress, int index, byte[] paramNewValue)
		{
			throw new NotSupportedException();
		}

		public virtual bool CommunicationTest()
		{
			throw new NotSupportedException();
		}

		public virtual void ThrowIfCommunicationTestFailed()
		{
			throw new NotSupportedException();
		}

		public virtual void ThrowIfDeviceMismatch(string requiredModuleName)
		{
			throw new NotSupportedException();
		}

		public virtual void ThrowIfDeviceUnsuitableStateForWriting(IDeviceState deviceState)
		{
			throw new NotSupportedException();
		}

		public virtual void RefreshDeviceState(IDeviceState deviceState)
		{
			throw new NotSupportedException();
		}

		public virtual byte[] ReadMemoryValue(string deviceParameterKey, int startIndex, int size)
		{
			throw new NotSupportedException();
		}

		public virtual byte[] ReadMemoryValueFast(string deviceParameterKey, int startIndex, int size)
		{
			throw new NotSupportedException();
		}

		public virtual byte[][] ReadArray(string deviceParameterKey, int startIndex, int size, int Length, Action<int, byte[]> callbackOnIndexReaded = null, CancellationTokenSource cancellationTokenSource = null)
		{
			throw new NotSupportedException();
		}
	}
}
