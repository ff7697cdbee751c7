using System;

namespace PelroLix
{
	/// <summary>
	/// The outcome of a server call or a load: Result is true when it succeeded.
	/// </summary>
	public class ResultEventArgs : EventArgs
	{
		public bool Result { get; private set; }

		public ResultEventArgs(bool result)
		{
			Result = result;
		}
	}
}
