/*
 * Log hands its text unchanged to Unity's Debug.Log and adds nothing.
 */
using UnityEngine;

namespace Crosspromo
{
	public static class Debugger
	{
		public static void Log(string text)
		{
			Debug.Log(text);
		}
	}
}
