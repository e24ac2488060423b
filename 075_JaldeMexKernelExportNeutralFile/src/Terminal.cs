using System;

namespace JaldeMex.Kernel.ExportNeutralFile
{
	/// <summary>
	/// Pairs an existing component terminal id with the new terminal name it maps to; both start
	/// empty rather than null.
	/// </summary>
	public sealed class Terminal
	{
		private Guid _currentComponentTerminal = Guid.Empty;
		private string _newComponentTerminal = string.Empty;

		public Guid CurrentComponentTerminal
		{
			get => _currentComponentTerminal;
        set => _currentComponentTerminal = value;
    }

		public string NewComponentTerminal
		{
			get => _newComponentTerminal;
        set => _newComponentTerminal = value;
    }
	}
}
