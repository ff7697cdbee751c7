using System;
using UnityEngine;

namespace PelroLix
{
	/// <summary>
	/// The state of one web request when its wait ends. IsDone tells whether the request finished
	/// (it is false when the wait gave up first); UserObject carries the text read from it, or null
	/// when there was an error or no text.
	/// </summary>
	public class WWWProgressEventArgs : EventArgs
	{
		public WWW Www { get; private set; }
		public bool IsDone { get; private set; }
		public object UserObject { get; private set; }

		public WWWProgressEventArgs(WWW www, object userObject)
		{
			Www = www;
			IsDone = www != null && www.isDone;
			UserObject = userObject;
		}
	}
}
