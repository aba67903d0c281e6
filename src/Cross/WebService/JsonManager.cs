using System;
using System.Collections.Generic;
using System.Globalization;

namespace Cross.WebService
{
	public static class JsonManager
	{
		/// <summary>
		/// fields are name, value pairs for the form; a pair whose value is null is left out.
		/// </summary>
		public static JsonOperation Create(string url,
			System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally,
			params object[] fields)
		{
			var form = new List<KeyValuePair<string, string>>();
			for (int i = 0; i + 1 < fields.Length; i += 2)
			{
				if (fields[i + 1] == null) continue;
				form.Add(new KeyValuePair<string, string>((string)fields[i], Convert.ToString(fields[i + 1], CultureInfo.InvariantCulture)));
			}
			return new JsonOperation(url, form, success, failure, @finally);
		}
	}
}
