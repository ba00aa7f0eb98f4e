// Drives the game as the start does: the start's own scenes, frames of 0.02 s, clicks on objects.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class YouXi {
	public const float Step = 0.02f;

	// A new world with its own PlayerPrefs folder; prefs written after this and before KaiShi are the saved progress.
	public static void XinShiJie() {
		Host.Reset();
		Environment.SetEnvironmentVariable("PLAYERPREFS_DIR", Directory.CreateTempSubdirectory("prefs").FullName);
		Scenes.Register();
	}

	// Random is seeded, so each test draws the same boss attacks and dice every run.
	public static void KaiShi(string scene = "Level_01") {
		UnityEngine.Random.InitState(1);
		Host.LoadScene(scene);
		Host.Frame(Step);
	}

	// A returning player past the tutorial: the warrior recruited, no absence to reward.
	public static void LaoWanJia(params int[] heroes) {
		XinShiJie();
		PlayerPrefs.SetInt("Hero01Level_Key", 1);
		foreach (int n in heroes) PlayerPrefs.SetInt("Hero0" + n + "Level_Key", 1);
		KaiShi();
	}

	// Restarts the game on the same save, as quitting and starting again does.
	public static void ChongQi() {
		Host.Reset();
		KaiShi();
	}

	public static void Click(string name) {
		GameObject go = GameObject.Find(name);
		Assert.True(go != null, name + " is not shown");
		Assert.True(Host.Click(go), "the click on " + name + " missed");
		Host.Frame(Step);
	}

	public static void Wait(float seconds) => Host.Wait(seconds);

	public static string Text(string path) => GameObject.Find(path).GetComponent<Text>().text;

	public static bool Shown(string path) => GameObject.Find(path) != null;

	public static GameManager GM => GameManager.instance;

	public static DemonsManager Boss => GameObject.Find("Demons").GetComponent<DemonsManager>();

	public static HeroManager Hero(int n) => GM.heroGO[n - 1].GetComponent<HeroManager>();

	// What the game logs (Debug.Log) while a runs.
	public static string Log(Action a) {
		TextWriter old = Console.Out;
		var w = new StringWriter();
		Console.SetOut(w);
		try {
			a();
		} finally {
			Console.SetOut(old);
		}
		return w.ToString();
	}
}
