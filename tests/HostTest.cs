using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The stand-ins are shared state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the program at its title scene, with progress in a new, empty file.
public abstract class HostTest : IDisposable
{
	private readonly string prefs = Path.GetTempFileName();
	protected readonly Host host;

	protected HostTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
		host = new Host();
	}

	public void Dispose()
	{
		File.Delete(prefs);
	}

	protected static T Get<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static int Count(string report, string word)
	{
		return Regex.Matches(report, Regex.Escape(word) + @"\b").Count;
	}

	// Opens level N (from 0), and waits there past the pickups' and the trigger's first second.
	protected SkaterControl Ride(int level)
	{
		host.Do("open Level" + level);
		host.Do("wait 1.5");
		return Get<SkaterControl>("Role");
	}

	// Clears level 0: speed, one coin, past OverPos, and the reward clip's end. Returns the results.
	protected string Finish()
	{
		Ride(0);
		host.Do("tap fire");
		host.Do("touch GoldCoin1");
		host.Do("move Role 40100 0");
		return host.Do("send Role RewardOver");
	}
}
