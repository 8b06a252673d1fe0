using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts a fresh engine with the example's scenes and a data folder of its own.
public abstract class EngineTest : IDisposable
{
	readonly string m_Data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected EngineTest()
	{
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", m_Data);
		EngineHost.Reset();
		Program.RegisterScenes();
	}

	/// <summary>Starts the engine again on the same data folder, as the program's next run.</summary>
	protected void Relaunch()
	{
		EngineHost.Reset();
		Program.RegisterScenes();
	}

	public void Dispose()
	{
		EngineHost.Reset();
		if (Directory.Exists(m_Data)) Directory.Delete(m_Data, true);
	}
}
