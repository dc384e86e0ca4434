// Stand-in for the game's server: a small loopback HTTP server that keeps players in one JSON file and answers the player's state and the leaderboard.
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GameServer
{
	/// <summary>
	/// Usage: GameServer PORT [FILE]. FILE (default players.json in the current directory) is a JSON array of
	/// players {id, name, score, hero, skills, monster, partners, props, offlineReward}; it is read again on every
	/// request and never written. Requests:
	///   GET /player?id=X  the stored player object, or {"id": X} (no name, no state) for a player not in the file;
	///   GET /top?id=X     {"mytop": rank, "TopList": [{"L": score, "R": name}, ...]}: the first ten by score, and
	///                     X's 1-based position by score (0 when X is not in the file).
	/// </summary>
	public static class Program
	{
		public static void Main(string[] args)
		{
			string prefix = "http://127.0.0.1:" + int.Parse(args[0]) + "/";
			string file = args.Length > 1 ? args[1] : "players.json";
			var listener = new HttpListener();
			listener.Prefixes.Add(prefix);
			listener.Start();
			Console.WriteLine("Game server stand-in listening on " + prefix + " with " + Path.GetFullPath(file));
			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				string id = context.Request.QueryString["id"];
				JToken answer = null;
				if (context.Request.Url.AbsolutePath == "/player")
				{
					answer = Read(file).FirstOrDefault(p => (string)p["id"] == id) ?? new JObject { ["id"] = id };
				}
				else if (context.Request.Url.AbsolutePath == "/top")
				{
					// OrderByDescending is stable: equal scores keep their order in the file.
					var sorted = Read(file).OrderByDescending(p => Score(p)).ToList();
					answer = new JObject
					{
						["mytop"] = sorted.FindIndex(p => (string)p["id"] == id) + 1,
						["TopList"] = new JArray(sorted.Take(10).Select(p => new JObject { ["L"] = Score(p), ["R"] = (string)p["name"] ?? "" }))
					};
				}
				if (answer == null)
				{
					context.Response.StatusCode = 404;
				}
				else
				{
					byte[] body = Encoding.UTF8.GetBytes(answer.ToString(Formatting.None));
					context.Response.ContentType = "application/json; charset=utf-8";
					context.Response.OutputStream.Write(body, 0, body.Length);
				}
				context.Response.Close();
			}
		}

		static JArray Read(string file)
		{
			// Dates stay strings, so the stored state goes back exactly as written.
			var settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };
			return File.Exists(file) ? JsonConvert.DeserializeObject<JArray>(File.ReadAllText(file), settings) : new JArray();
		}

		static long Score(JToken player)
		{
			return (long?)player["score"] ?? 0;
		}
	}
}
