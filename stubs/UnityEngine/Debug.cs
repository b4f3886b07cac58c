// A stand-in for the Unity engine (not Unity): Debug, writing to the console.
using System;

namespace UnityEngine
{
	public sealed class Debug
	{
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }

		/// <summary>
		/// Unity logs to its console and log file. Here every level goes to standard output, along
		/// with the printed screen.
		/// </summary>
		public static void Log(object message) { Console.Out.WriteLine(Text(message)); }
		public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + Text(message)); }
		public static void LogError(object message) { Console.Out.WriteLine("Error: " + Text(message)); }
	}
}
