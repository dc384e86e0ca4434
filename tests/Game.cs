using System;
using MainScene;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps much static state: the tests run one at a time, each from a known state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
	static int scenes;

	/// <summary>
	/// Loads a fresh scene that build fills; only DontDestroyOnLoad objects survive from before.
	/// </summary>
	public static void Scene(Action build)
	{
		string name = "test" + (++scenes);
		EngineHost.RegisterScene(name, build);
		EngineHost.LoadScene(name);
	}

	/// <summary>
	/// Drops the buffs of every id the game and the tests bind them to.
	/// </summary>
	public static void NoBuffs()
	{
		foreach(string id in new[]{"14101", "14102", "14103", "14104", "14105", "14106", "14107", "13101", "13102", "13103", "15101", "15102", "15103", "16104", "test", "a", "b"})
		{
			GlobalProperty.CleanBindIdBuff(id);
		}
	}

	/// <summary>
	/// The main context as MainContextRoot starts it: models, signals and commands, no views.
	/// </summary>
	public static MainContext Context()
	{
		Scene(() => new GameObject("ExecuteQueues").AddComponent<ExecuteQueues>());
		var context = new MainContext();
		context.Start();
		return context;
	}

	/// <summary>
	/// The game as the example host starts it: the loading scene, its Start button, then the main
	/// scene (changed by change, if given) with its views registered. Returns its context.
	/// </summary>
	public static MainContext Play(Action change = null)
	{
		NoBuffs();
		Scenes.Register();
		if (change != null)
		{
			EngineHost.RegisterScene("MainScene", () => { Scenes.Game(); change(); });
		}
		EngineHost.LoadScene("Loading");
		EngineHost.Frame();
		Click("Start");
		EngineHost.Frame();
		EngineHost.Frame();
		return (MainContext)strange.extensions.context.impl.Context.Current;
	}

	public static void Click(string path)
	{
		Assert.True(EngineHost.Click(GameObject.Find(path).GetComponent<Button>()), path);
	}

	public static string Text(string path)
	{
		return GameObject.Find(path).GetComponent<Text>().text;
	}
}
