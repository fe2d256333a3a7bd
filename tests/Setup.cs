using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Points the engine stand-in at the repository's Assets folder, wherever the tests are built.
/// </summary>
static class Setup
{
	[ModuleInitializer]
	internal static void init()
	{
		StandIn.dataPath = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(source()), "..", "Assets"));
	}

	static string source([CallerFilePath] string file = "")
	{
		return file;
	}
}
