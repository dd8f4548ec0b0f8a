// Runs a command line of the example host, as the tests' way into the game: the scripts run in
// the example's scene layouts, and the test reads what the host printed.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
	/// <summary>The printed lines of "SCENE STEP ..." from a fresh save; no script may throw.</summary>
	public static List<string> Run(params string[] args)
	{
		StringWriter output = new StringWriter();
		Assert.Equal(0, Host.Run(args, output));
		Assert.Empty(Engine.errors);
		return output.ToString().Split('\n').Select(line => line.TrimEnd('\r')).Where(line => line != "").ToList();
	}
}
