// The start: does the engine's part for the outdoor scene. It builds the scene, runs its frames in
// real time, passes keys typed or piped in to Input, prints a line a second of what the scene does
// and, at the end, the music panel as GUI drew it.
// dotnet run --project example -- [seconds, 20] [quality level, 3]
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

var seconds = args.Length > 0 ? float.Parse(args[0], CultureInfo.InvariantCulture) : 20;
Player.Reset();
QualitySettings.SetQualityLevel(args.Length > 1 ? int.Parse(args[1]) : 3);
var scene = BeachScene.Build();
new Thread(ReadKeys) {IsBackground = true}.Start();

Player.Step(0.02f);
// The visitor starts 15 units short of the flock and walks toward it.
scene.avatar.transform.position = scene.landingCenter.position + new Vector3(6, 0, -15);
scene.walk.Play("walk");
var gulls = BeachScene.Children<Gull_behaviour>(scene.flock.transform);
var waves = BeachScene.Children<Wave_init>(scene.waves);
int[] states = new int[gulls.Length], changes = new int[4];
var approaching = new bool[waves.Length];
var arrivals = new System.Collections.Generic.List<string>();
var clock = Stopwatch.StartNew();
for (double last = 0, shown = 1; last < seconds;)
{
	Thread.Sleep(20);
	var now = clock.Elapsed.TotalSeconds;
	Player.Step((float)(now - last));
	last = now;
	Watch();
	if (now >= shown) Show(++shown - 2);
}
Console.WriteLine("Music panel:");
foreach (var row in GUI.drawn.GroupBy(d => d.Key.y - d.Key.y % 20).OrderBy(g => g.Key))
	Console.WriteLine(string.Join("  ", row.OrderBy(d => d.Key.x).Select(d => d.Value)));

// Counts the gulls' changes of state: 1 startled, 2 flew away, 3 went landing, 0 landed.
void Watch ()
{
	for (var i = 0; i < states.Length; i++)
	{
		var state = gulls[i].currentState;
		if (state != states[i]) changes[state]++;
		states[i] = state;
	}
	for (var i = 0; i < approaching.Length; i++)
	{
		var wave = waves[i].headNotS;
		if (wave.enabled && !approaching[i]) arrivals.Add(wave.transform.position.z.ToString("0"));
		approaching[i] = wave.enabled;
	}
}

void Show (double second)
{
	var mixer = scene.mixer;
	var flooding = waves.Count(w => w.foamReleaseS.flooding);
	Console.WriteLine("{0,3}s gulls standing {1,2} soaring {2,2} flying {3,2} landing {4} (startled {5}, landed {6}, flew away {7}) | avatar z {8:0.0} | waves arriving at z [{12}], flooding {9}, wet marks {10} | volumes {11}",
		second, states.Count(s => s == 0), states.Count(s => s == 1), states.Count(s => s == 2), states.Count(s => s == 3), changes[1], changes[0], changes[2],
		scene.avatar.transform.position.z, flooding, scene.beach.childCount, string.Join(" ", mixer.mTracks.Take(5).Select(t => t.volume.ToString("0.00"))), string.Join(" ", arrivals));
	arrivals.Clear();
}

void ReadKeys ()
{
	try
	{
		for (int c; (c = Console.IsInputRedirected ? Console.In.Read() : Console.ReadKey(true).KeyChar) >= 0;)
			if (!char.IsWhiteSpace((char)c)) Input.Release(((char)c).ToString());
	}
	catch (InvalidOperationException) {}
}
