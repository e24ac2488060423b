using System;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Data
{
	/// <summary>
	/// Mutable question entry; Identifier ties the selection back to its question, Message is only
	/// display text.
	/// </summary>
	public class QuestionData
	{
		public string Message
		{
			get;
			set;
		}

		public Guid Identifier
		{
			get;
			set;
		}

		public bool Selected
		{
			get;
			set;
		}

		public QuestionData(string message, Guid identifier, bool selected)
		{
			Message = message;
			Identifier = identifier;
			Selected = selected;
		}
	}
}
