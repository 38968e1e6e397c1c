using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
	/// <summary>Fresh saves with a machine picked, then the example's scene at that build index, one frame in.</summary>
	public static void Open(int level, string selected = "Exca0", params (string key, int value)[] prefs)
	{
		Open(RuntimePlatform.WindowsEditor, level, selected, prefs);
	}

	/// <summary>The same on the given platform, which the scripts read at Start.</summary>
	public static void Open(RuntimePlatform platform, int level, string selected = "Exca0", params (string key, int value)[] prefs)
	{
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetString("SelectedTractor", selected);
		foreach ((string key, int value) in prefs) PlayerPrefs.SetInt(key, value);
		Engine.Start(level, Scenes.All);
		Application.platform = platform;
		Engine.Frame();
	}

	/// <summary>A finger on the named HUD object.</summary>
	public static Touch Touch(string name, TouchPhase phase)
	{
		return new Touch { position = Get<Camera>("HUD Camera").WorldToScreenPoint(GameObject.Find(name).transform.position), phase = phase };
	}

	/// <summary>An empty scene to build the fewest objects a script needs in.</summary>
	public static void Empty()
	{
		Engine.Start(0, ("Empty", () => { }));
	}

	public static T Get<T>(string path) where T : Component { return GameObject.Find(path).GetComponent<T>(); }
	public static bool Shown(string path) { return GameObject.Find(path); }
	public static WheelCollider Wheel(int i) { return Get<WheelCollider>("Excavator/Exca0/Wheel" + i); }
	public static ParkScript Level() { return Get<ParkScript>("Excavator/Exca0"); }

	/// <summary>Sets the machine over the spot, as a drive there would, and lets it park.</summary>
	public static void Park()
	{
		GameObject.Find("Excavator/Exca0").transform.position = GameObject.FindWithTag("Parking").transform.position + new Vector3(1, 1, 1);
		Engine.Frame();
	}
}
