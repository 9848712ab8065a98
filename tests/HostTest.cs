using System.Collections.Generic;
using System.Linq;
using FarmGame.Host;
using UnityEngine;

// Runs the host in-process, as `dotnet run --project example` does, and keeps what it prints.
public abstract class HostTest
{
	protected readonly List<string> log = new List<string>();
	protected readonly Host host = new Host();

	protected HostTest()
	{
		StandInHost.Print = log.Add;
		PlayerPrefs.DeleteAll();
	}

	protected void Start()
	{
		host.Start();
	}

	protected void Run(params string[] commands)
	{
		foreach (string c in commands) host.Execute(c);
	}

	/// <summary>What `show PATH` prints.</summary>
	protected string Show(string path)
	{
		log.Clear();
		host.Execute("show " + path);
		return string.Join("\n", log);
	}

	protected T Find<T>(string path) where T : Component
	{
		return Host.FindObject(path).GetComponent<T>();
	}

	protected IEnumerable<string> Problems()
	{
		return log.Where(l => l.StartsWith("[Error]") || l.StartsWith("[host]") || l.Contains("is null"));
	}
}
