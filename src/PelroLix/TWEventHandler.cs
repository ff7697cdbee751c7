/*
 * Declares a generic event delegate that takes EventArgs-derived data plus an extra object
 * argument.
 */
using System;

namespace PelroLix
{
	[Serializable]
	public delegate void TWEventHandler<TEventArgs>(TEventArgs e, object addArg) where TEventArgs : System.EventArgs;
}
