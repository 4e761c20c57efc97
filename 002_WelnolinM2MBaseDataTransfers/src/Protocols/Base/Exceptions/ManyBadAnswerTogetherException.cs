using System;

namespace Welnolin.M2M.Base.Protocols.Base.Exceptions
{
	/// <summary>
	/// Too many bad answers in a row: the link is taken as lost.
	/// </summary>
	public class ManyBadAnswerTogetherException : Exception
	{
		public ManyBadAnswerTogetherException()
		{
		}
	}
}
