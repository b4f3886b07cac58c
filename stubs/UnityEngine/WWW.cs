// A stand-in for the Unity engine (not Unity): WWW, reading file:// URLs; there is no network.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class WWW
	{
		public byte[] bytes { get; private set; } = new byte[0];
		public string error { get; private set; }
		public bool isDone { get; private set; }
		public string text { get { return new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF'); } }

		public WWW(string url)
		{
			if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				string path = new Uri(url).LocalPath;
				try { bytes = File.ReadAllBytes(path); }
				catch (Exception) { error = "Couldn't open file " + path; }
			}
			else error = "no network";
			isDone = true;
		}
	}
}
