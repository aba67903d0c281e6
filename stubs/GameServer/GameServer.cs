// Stand-in for the game's server: an HTTP server on 127.0.0.1 that keeps its players and history
// rows in memory for as long as it runs. It answers the paths that the game posts to, matched on
// the part from "rest/" on, whatever host the game names.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;
using System.Web;

namespace GameServer
{
	public class GameServer : IDisposable
	{
		readonly HttpListener listener = new HttpListener();

		/// <summary>
		/// Each player's record by its generateId.
		/// </summary>
		public readonly Dictionary<string, Dictionary<string, object>> players = new Dictionary<string, Dictionary<string, object>>();

		/// <summary>
		/// The form of each history row, by the last part of its path (insertCommonHistory, addStageHistoryPlay ...).
		/// </summary>
		public readonly Dictionary<string, List<NameValueCollection>> rows = new Dictionary<string, List<NameValueCollection>>();

		/// <summary>
		/// The server's address, for the game's GAME_SERVER setting.
		/// </summary>
		public string Url { get; private set; }

		public GameServer()
		{
			var probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			Url = "http://127.0.0.1:" + port;
			listener.Prefixes.Add(Url + "/");
			listener.Start();
			new Thread(Serve) { IsBackground = true }.Start();
		}

		public List<NameValueCollection> Rows(string path)
		{
			lock (this)
			{
				List<NameValueCollection> list;
				return rows.TryGetValue(path, out list) ? list.ToList() : new List<NameValueCollection>();
			}
		}

		public void Dispose()
		{
			listener.Close();
		}

		void Serve()
		{
			while (true)
			{
				HttpListenerContext context;
				try { context = listener.GetContext(); }
				catch (Exception) { return; }
				var form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
				string path = context.Request.Url.AbsolutePath;
				int rest = path.IndexOf("rest/", StringComparison.Ordinal);
				object answer;
				lock (this) { answer = rest < 0 ? null : Answer(path.Substring(rest), form); }
				context.Response.StatusCode = answer == null ? 404 : 200;
				var body = Encoding.UTF8.GetBytes(answer == null ? string.Empty : JsonSerializer.Serialize(answer));
				context.Response.ContentType = "application/json";
				context.Response.OutputStream.Write(body, 0, body.Length);
				context.Response.Close();
			}
		}

		/// <summary>
		/// The reply to path, or null for a 404.
		/// </summary>
		object Answer(string path, NameValueCollection form)
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			Dictionary<string, object> player;
			players.TryGetValue(form["generateId"] ?? string.Empty, out player);
			switch (path.Substring(0, path.LastIndexOf('/')))
			{
				case "rest/user":
					// updateInt01 to updateInt10 store the form's int01 to int10.
					string slot = name.Replace("updateInt", "int");
					if (name == "register")
					{
						player = new Dictionary<string, object> { { "generateId", Guid.NewGuid().ToString("N") }, { "appVer", int.Parse(form["appVer"]) } };
						foreach (var field in new[] { "countryCode", "userName", "model" }) player[field] = form[field];
						for (int i = 1; i <= 10; i++) player["int" + i.ToString("00")] = 0;
						players[(string)player["generateId"]] = player;
					}
					else if (name == "login" || name == "loadStatus") return player;
					else if (player == null) return null;
					else if (name == "updateUserName") player["userName"] = form["userName"];
					else if (name.StartsWith("updateInt")) player[slot] = int.Parse(form[slot]);
					else return null;
					player["updateDatetime"] = DateTime.Now.ToString("s");
					return player;
				case "rest/history":
					if (!rows.ContainsKey(name)) rows[name] = new List<NameValueCollection>();
					rows[name].Add(form);
					return new Dictionary<string, object> { { "status", true } };
				case "rest/main":
				case "rest/dialog":
					return new Dictionary<string, object>();
				case "rest/loadHistoryCommon":
					return new Dictionary<string, object> { { "list", HistoryFigures(form["stageNum"], name == "loadHistoryCommonUserData" ? form["generate_id"] : null) } };
				case "rest/ranking":
					return new Dictionary<string, object> { { "list", Ranking(name.Substring("loadRanking".Length).ToLowerInvariant()) } };
			}
			return null;
		}

		/// <summary>
		/// The stage rows (common history of type 1): int01 is the stage, string01 the player,
		/// int03 and int04 the success and failure flags, int10 the score.
		/// </summary>
		IEnumerable<NameValueCollection> StageRows()
		{
			List<NameValueCollection> list;
			if (!rows.TryGetValue("insertCommonHistory", out list)) return new NameValueCollection[0];
			return list.Where(r => r["type"] == "1");
		}

		static int Int(NameValueCollection row, string field)
		{
			int value;
			return int.TryParse(row[field], out value) ? value : 0;
		}

		/// <summary>
		/// The average score and the failures' share of the results, in percent, over the stage's
		/// rows of one player, or of all when generateId is null.
		/// </summary>
		object[] HistoryFigures(string stage, string generateId)
		{
			var stageRows = StageRows().Where(r => r["int01"] == stage && (generateId == null || r["string01"] == generateId)).ToList();
			if (stageRows.Count == 0) return new object[0];
			int failures = stageRows.Count(r => Int(r, "int04") == 1);
			int results = failures + stageRows.Count(r => Int(r, "int03") == 1);
			return new object[]
			{
				new Dictionary<string, object>
				{
					{ "avgScore", stageRows.Average(r => Int(r, "int10")) },
					{ "failureRate", results == 0 ? 0.0 : failures * 100.0 / results }
				}
			};
		}

		/// <summary>
		/// Every player, highest first by board: score (best stage score), total (sum of the stage
		/// scores), int01, int02 or int03.
		/// </summary>
		object[] Ranking(string board)
		{
			var list = new List<Dictionary<string, object>>();
			foreach (var player in players.Values)
			{
				var scores = StageRows().Where(r => r["string01"] == (string)player["generateId"]).Select(r => Int(r, "int10")).ToList();
				var row = new Dictionary<string, object>();
				foreach (var field in new[] { "generateId", "userName", "countryCode", "updateDatetime", "int01", "int02", "int03" }) row[field] = player.GetValueOrDefault(field);
				row["score"] = scores.Count == 0 ? 0 : scores.Max();
				row["total"] = scores.Sum();
				list.Add(row);
			}
			return list.OrderByDescending(r => (int)r[board]).ToArray();
		}
	}
}
