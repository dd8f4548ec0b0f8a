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

	/// <summary>The positions that the show steps printed for the object, in order.</summary>
	public static List<Vector3> Positions(List<string> lines, string name) =>
		lines.Where(line => line.StartsWith("object " + name + " pos=(")).Select(line =>
		{
			float[] xyz = line.Split('(', ')')[1].Split(',').Select(float.Parse).ToArray();
			return new Vector3(xyz[0], xyz[1], xyz[2]);
		}).ToList();

	/// <summary>Whether a show step printed the object with that part in its line.</summary>
	public static bool Shown(List<string> lines, string name, string part) => lines.Any(line => line.StartsWith("object " + name + " ") && line.Contains(part));

	/// <summary>The race's main script, as the last run left it.</summary>
	public static roadrunner Race => GameObject.Find("Main Camera").GetComponent<roadrunner>();
}
