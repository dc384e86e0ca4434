/*
 * Runs the whole game against a GameServer started in-process on a free loopback port, which reads
 * its players from a temporary JSON file. The server and the file path are static and set up once
 * for the class. Each test writes the file with Save, and Start then points the game at the server
 * through environment variables and boots it. Dispose, which xUnit calls after each test, clears
 * those variables and deletes the file. The tests check what the game loaded, the leaderboard and
 * the naming dialog.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using MainScene;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ServerTests : IDisposable
{
	/// <summary>
	/// A fresh GUID keeps this file apart from other runs in the temp folder.
	/// </summary>
	static readonly string file = Path.Combine(Path.GetTempPath(), "players-" + Guid.NewGuid() + ".json");
	/// <summary>
	/// Static initialisation starts the server once, when the class is first used.
	/// </summary>
	static readonly int port = StartServer(file);

	MainContext context;
	WindowManager askName;

	static int StartServer(string players)
	{
		// Binding port 0 makes the OS pick a free port. The probe is stopped so that the server
		// can bind that port.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int free = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		new Thread(() => GameServer.Program.Main(new[]{free.ToString(), players})){IsBackground = true}.Start();
		// Tries to connect up to 100 times, 50 ms apart (about 5 s), until a connection succeeds.
		// The port is returned even if none does.
		for(int i = 0; i < 100; i++)
		{
			try
			{
				new TcpClient("127.0.0.1", free).Dispose();
				break;
			}
			catch(SocketException)
			{
				Thread.Sleep(50);
			}
		}
		return free;
	}

	static void Save(params object[] players)
	{
		// Writes the players as a JSON array, with one element per argument.
		File.WriteAllText(file, JsonConvert.SerializeObject(players));
	}

	/// <summary>
	/// Launches the game as the player, as the example host does.
	/// </summary>
	void Start(string player)
	{
		Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port + "/");
		Environment.SetEnvironmentVariable("GAME_PLAYER", player);
		// StartCommand keeps these values as statics, so they are reset before each start; a value
		// left by an earlier test then cannot pass the checks.
		StartCommand.UserName = "unset";
		StartCommand.OfflineReward = 0;
		context = Game.Play();
		// Kept so that tests can read whether the naming dialog is shown.
		askName = GameObject.Find("Canvas/SetUserName").GetComponent<WindowManager>();
	}

	public void Dispose()
	{
		Environment.SetEnvironmentVariable("GAME_SERVER", null);
		Environment.SetEnvironmentVariable("GAME_PLAYER", null);
		File.Delete(file);
	}

	[Fact]
	public void StartResumesTheStoredPlayer()
	{
		// A past use time, from which the loaded cooldown end is checked below.
		DateTime used = DateTime.Now.AddSeconds(-10);
		// A protection end 30 minutes ahead must come back unchanged and reapply the 17302 buff of
		// -100.
		DateTime protect = DateTime.Now.AddMinutes(30);
		Save(new
		{
			id = "ann", name = "Ann", score = 10, offlineReward = 250.0,
			hero = new ServerHeroModel{level = 42, copper = 1234.5, ingot = 7, quakebit = 3,
				openPartners = new HashSet<string>{"13101"}, alivePartners = new HashSet<string>{"13101"},
				deathPartners = new HashSet<string>(), quakes = new HashSet<string>(),
				quakeLevel = new Dictionary<string, int>(), skillLevel = new Dictionary<string, int>{{"14101", 2}}},
			skills = new ServerHeroSkillStatusModel{UseTime = new Dictionary<string, DateTime>{{"14101", used}}},
			monster = new ServerMonsterModel{BigCheckpoint = 12, SmallCheckpoint = 4, HP = 99, id = 12103, challengeBossFailure = true},
			partners = new[]{new ServerPartnersModel{id = "13101", level = 15, resetlevel = 15}},
			props = new ServerPropsMode{logEndTime = {{"16104", protect}}}
		});
		Start("ann");
		IHeroModel hero = context.Get<IHeroModel>();
		IMonsterModel monster = context.Get<IMonsterModel>();
		IHeroSkillStatusModel skills = context.Get<IHeroSkillStatusModel>();
		// A name is stored for this player, so the naming dialog stays hidden.
		Assert.Equal("Ann", StartCommand.UserName);
		Assert.Equal(250, StartCommand.OfflineReward);
		Assert.Equal(42, hero.level);
		Assert.Equal(1234.5, hero.copper);
		Assert.Equal(7, hero.ingot);
		Assert.Equal(2, hero.skillLevel["14101"]);
		Assert.Equal(12, monster.BigCheckpoint);
		Assert.Equal(4, monster.SmallCheckpoint);
		Assert.Equal(15, context.Get<IPartnersModel>().GetPlayerPartner("13101").level);
		// The cooldown runs as from UseSkill: cd plus the active time.
		Assert.Equal(used + TimeSpan.FromSeconds(skills.getSkillConfig("14101").cd + skills.getSkillConfig("14101").time), skills.LogTime["14101"]);
		Assert.Equal(protect, context.Get<IPropsMode>().logEndTime["16104"]);
		Assert.Equal(-100, GlobalProperty.GetBuff("17302"));
		Assert.False(askName.isShow);
		// The boss challenge had failed: its button is back, and brings the boss.
		EngineHost.Frame();
		Game.Click("Canvas/Monster/ChallengeBoss");
		Assert.True(monster.isBOSS);
		Assert.NotNull(GameObject.Find("Canvas/Monster/LeaveBoss"));
	}

	[Fact]
	public void LeaderboardShowsTheFirstTenByScoreAndThePlayersRank()
	{
		List<object> players = new List<object>();
		for(int i = 0; i < 12; i++)
		{
			// Because 5 and 12 share no factor, i * 5 % 12 takes each value from 0 to 11 once. The
			// scores are therefore 0 to 110 in steps of 10, one player each.
			int score = i * 5 % 12 * 10;
			players.Add(new{id = "p" + score, name = "S" + score, score});
		}
		Save(players.ToArray());
		Start("p10");
		Game.Click("Canvas/Tabs/Top");
		var rows = GameObject.Find("Canvas/Top/Rows").transform.Cast<Transform>()
			.Select(r => string.Join(" ", r.GetComponentsInChildren<Text>().Select(t => t.text)));
		// Each row reads rank, name and score. The top ten run from S110 down to S20, and p10
		// ranks 11 because ten players score above it.
		Assert.Equal(Enumerable.Range(0, 10).Select(k => (k + 1) + " S" + (110 - 10 * k) + " " + (110 - 10 * k)), rows);
		Assert.Equal("11", Game.Text("Canvas/Top/MyTop"));
	}

	[Fact]
	public void PlayerMissingFromTheFileStartsFreshUnrankedAndNamesThemselves()
	{
		// Only ann is stored, so bob starts from the defaults checked below.
		Save(new{id = "ann", name = "Ann", score = 10});
		Start("bob");
		Assert.Equal(1, context.Get<IHeroModel>().level);
		Assert.Equal(0, context.Get<IHeroModel>().copper);
		Assert.Equal(1, context.Get<IMonsterModel>().BigCheckpoint);
		Game.Click("Canvas/Top/Refresh");
		// Bob has no entry in the file, so his rank shows the unranked label while Ann heads the
		// rows.
		Assert.Equal("未入榜", Game.Text("Canvas/Top/MyTop"));
		Assert.Equal("Ann", Game.Text("Canvas/Top/Rows/Row/Name"));
		Assert.True(askName.isShow);
		EngineHost.SetText(GameObject.Find("Canvas/SetUserName/Input").GetComponent<InputField>(), "Bob");
		Game.Click("Canvas/SetUserName/OK");
		// The frame after OK lets the new name reach the hero panel.
		EngineHost.Frame();
		Assert.Equal("Bob", Game.Text("Canvas/Hero/List/Upgrade/Name"));
	}
}
