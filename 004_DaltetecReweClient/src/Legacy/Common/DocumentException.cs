using System;
using System.Linq;
using Daltetec.Rewe.Client.Core.Infrastructure;

namespace Daltetec.Rewe.Client.Legacy.Common
{
	/// <summary>
	/// BaseClass for document exceptions. ALl exceptions must be
	/// derived from this class.
	/// </summary>
	public class DocumentException : ApplicationException
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="message">fehlermeldung</param>
		/// <param name="innerException">innerexception</param>
		public DocumentException(string message, Exception innerException) : base(message, innerException)
		{
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="message">fehlermeldung</param>
		public DocumentException(string message) : base(message)
		{
		}
	}
}
