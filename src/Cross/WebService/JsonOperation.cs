using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using LitJson;
using UnityEngine;

namespace Cross.WebService
{
	/// <summary>
	/// One form POST. Start sends it and waits for the answer, so the result can be read as soon as
	/// Start returns; then success (a 2xx answer) or failure (no answer, or another status) runs,
	/// then finally, each with this operation.
	/// </summary>
	public class JsonOperation
	{
		/// <summary>
		/// When set (e.g. http://127.0.0.1:8080), replaces the scheme, host and port of every URL.
		/// </summary>
		public const string ServerSetting = "GAME_SERVER";

		static readonly HttpClient client = new HttpClient();

		readonly string url;
		readonly List<KeyValuePair<string, string>> fields;
		readonly System.Action<JsonOperation> success, failure, @finally;

		/// <summary>
		/// The body of the answer; null before it comes or when none came.
		/// </summary>
		public string Text { get; private set; }

		public JsonOperation(string url, List<KeyValuePair<string, string>> fields,
			System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			this.url = url;
			this.fields = fields;
			this.success = success;
			this.failure = failure;
			this.@finally = @finally;
		}

		public void Start()
		{
			bool ok = false;
			try
			{
				var request = new HttpRequestMessage(HttpMethod.Post, ServerUrl(url)) { Content = new FormUrlEncodedContent(fields) };
				using (var response = client.Send(request))
				{
					Text = new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
					ok = response.IsSuccessStatusCode;
				}
			}
			catch (HttpRequestException e)
			{
				Debug.Log(url + ": " + e.Message);
			}
			if (ok)
			{
				if (success != null) success(this);
			}
			else if (failure != null) failure(this);
			if (@finally != null) @finally(this);
		}

		static Uri ServerUrl(string url)
		{
			string server = Environment.GetEnvironmentVariable(ServerSetting);
			if (string.IsNullOrEmpty(server)) return new Uri(url);
			var to = new Uri(server);
			return new UriBuilder(url) { Scheme = to.Scheme, Host = to.Host, Port = to.Port }.Uri;
		}

		public T GetJson<T>()
		{
			return string.IsNullOrEmpty(Text) ? default(T) : JsonMapper.ToObject<T>(Text);
		}
	}
}
