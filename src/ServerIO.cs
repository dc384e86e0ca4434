// The game's client of its server: loads the player's saved state and the leaderboard (address from GAME_SERVER).
using System;
using System.Collections.Generic;
using System.Net.Http;
using MainScene;
using Newtonsoft.Json;

/// <summary>
/// Reads the server's address from the environment variable GAME_SERVER (e.g. http://127.0.0.1:5050/)
/// and the player id from GAME_PLAYER (default "player"). Without an address, or when the server
/// cannot be reached, nothing is loaded and the game starts fresh.
/// </summary>
public static class ServerIO
{
	/// <summary>
	/// A player as the server keeps it. A player without a saved state has null parts (and Name null
	/// when it has no name yet).
	/// </summary>
	public class PlayerState
	{
		public string Name;
		public ServerHeroModel Hero;
		public ServerHeroSkillStatusModel Skills;
		public ServerMonsterModel Monster;
		public List<ServerPartnersModel> Partners;
		public ServerPropsMode Props;
		public double OfflineReward;
	}

	/// <summary>
	/// One leaderboard row: L is the score, R the name.
	/// </summary>
	public class TopRow
	{
		public long L;
		public string R;
	}

	/// <summary>
	/// The player's rank; 0 or less is unranked.
	/// </summary>
	public static int mytop = 0;
	public static List<TopRow> TopList = new List<TopRow>();

	private static HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

	// Stored times are turned into local time, as the models compare them with DateTime.Now.
	private static JsonSerializerSettings settings = new JsonSerializerSettings { DateTimeZoneHandling = DateTimeZoneHandling.Local };

	private class TopAnswer
	{
		public int mytop;
		public List<TopRow> TopList;
	}

	public static string PlayerId
	{
		get
		{
			return Environment.GetEnvironmentVariable("GAME_PLAYER") ?? "player";
		}
	}

	/// <summary>
	/// The player's stored state, or null when there is no server.
	/// </summary>
	public static PlayerState LoadPlayer()
	{
		string json = Get("player");
		if (json == null)
		{
			return null;
		}
		return JsonConvert.DeserializeObject<PlayerState>(json, settings);
	}

	/// <summary>
	/// Fills mytop and TopList; both stay as they were when there is no server.
	/// </summary>
	public static void LoadTopList()
	{
		string json = Get("top");
		if (json == null)
		{
			return;
		}
		TopAnswer answer = JsonConvert.DeserializeObject<TopAnswer>(json, settings);
		mytop = answer.mytop;
		TopList = answer.TopList;
	}

	private static string Get(string request)
	{
		string server = Environment.GetEnvironmentVariable("GAME_SERVER");
		if (string.IsNullOrEmpty(server))
		{
			UnityEngine.Debug.Log("ServerIO: GAME_SERVER is not set, starting without the server");
			return null;
		}
		string url = server.TrimEnd('/') + "/" + request + "?id=" + Uri.EscapeDataString(PlayerId);
		try
		{
			return client.GetStringAsync(url).GetAwaiter().GetResult();
		}
		catch (Exception e)
		{
			UnityEngine.Debug.Log("ServerIO: " + url + " failed (" + e.Message + "), starting without the server");
			return null;
		}
	}
}
