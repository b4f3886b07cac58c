// A fresh engine world for each test: its own data folder, the host's scenes registered.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tallowmere.Tests
{
	public abstract class World : IDisposable
	{
		protected readonly string dataPath;

		protected World()
		{
			dataPath = Path.Combine(Path.GetTempPath(), "tallowmere-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dataPath);
			Environment.SetEnvironmentVariable("TALLOWMERE_DATA", dataPath);
			Engine.Reset();
			UnityEngine.Random.seed = 1;
			Host.Scenes.Register();
		}

		protected static void Frames(int count)
		{
			for (int i = 0; i < count; i++) Engine.Step(Host.Program.FrameTime);
		}

		protected static void Press(KeyCode key)
		{
			Engine.Press(key);
			Frames(1);
			Engine.Release(key);
			Frames(1);
		}

		public void Dispose()
		{
			Engine.Reset();
			try { Directory.Delete(dataPath, true); } catch (IOException) { }
		}
	}
}
