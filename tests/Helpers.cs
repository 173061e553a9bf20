using System;
using System.IO;
using Xunit;

// jwRead keeps static state, reads from the current folder, and the records go to Console.Out.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Helpers
{
	// what an action prints, one record a line
	public static string[] Output(Action action)
	{
		// Console.Out is restored even when the action throws; empty lines are dropped.
		TextWriter old = Console.Out;
		var sw = new StringWriter();
		Console.SetOut(sw);
		try { action(); }
		finally { Console.SetOut(old); }
		return sw.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
	}

	public static string TempFolder()
	{
		// A random name keeps runs apart; the caller deletes the folder.
		string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		Directory.CreateDirectory(dir);
		return dir;
	}
}
