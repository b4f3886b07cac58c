// A stand-in for the Unity engine (not Unity): WWW, reading file:// URLs; there is no network.
using System;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		public string url { get; private set; }
		public byte[] bytes { get; private set; } = new byte[0];
		public string error { get; private set; }
		public bool isDone { get; private set; }
		public float progress { get { return isDone ? 1f : 0f; } }
		public string text { get { return new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF'); } }

		public WWW(string url)
		{
			this.url = url;
			if (url != null && url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
			{
				string path = new Uri(url).LocalPath;
				try { bytes = File.ReadAllBytes(path); }
				catch (Exception) { error = "Couldn't open file " + path; }
			}
			else error = "no network";
			isDone = true;
		}

		public void Dispose() { }
	}
}
