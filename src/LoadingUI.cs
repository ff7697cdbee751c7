/*
 * Supplies only the registration name for the loading manager.
 */
using UnityEngine;

public class LoadingUI
{
	public static string UIName	{ get { return typeof(LoadingUI).Name; } }
}
