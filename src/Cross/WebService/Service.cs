/*
 * Wraps each game-server REST endpoint in static methods that build a JsonOperation through
 * JsonManager.Create, start it and return it. Most endpoints come as a chain of overloads: typed
 * overloads wrap a lambda that parses the response with GetJson and hands the object on, middle
 * overloads fill in values read from Utility, and the last overload posts the key/value pairs.
 * Overloads that need the player's generateId check it first; when it is null or empty they call
 * failure and then finally with null at once and return null without making a request. The typed
 * user overloads store the parsed User in the static User property.
 */
using LitJson;
using System;
using UnityEngine;

namespace Cross.WebService
{
	public class Service
	{
		/// <summary>
		/// Base URL; every endpoint path below is appended to it by plain concatenation, so it must
		/// keep its trailing slash.
		/// </summary>
		private const string HOST = "https://game-server.example/SmartBasketball3DWeb/";

		/// <summary>
		/// Sent to the server as its integer value (None 0, Success 1, Failure 2, Interruption 3),
		/// so reordering the members changes the recorded results.
		/// </summary>
		public enum StageResultType
		{
			None,
			Success,
			Failure,
			Interruption
		}

		/// <summary>
		/// Last user parsed by a typed login, register, status-success or user-name wrapper, and
		/// set to null when such a wrapper receives a null operation. The overloads that take
		/// JsonOperation callbacks leave it unchanged.
		/// </summary>
		public static User User { get; private set; }

		/// <summary>
		/// Fires the request with no result callback.
		/// </summary>
		public static JsonOperation LoadMain() { return Service.LoadMain(null); }

		/// <summary>
		/// The parsing lambda is passed in the third (finally) slot, not as success. It accepts a
		/// null operation and then hands a null Main to result.
		/// </summary>
		public static JsonOperation LoadMain(System.Action<Main> result)
		{
			System.Action<JsonOperation> success = (JsonOperation jo) =>
			{
				Main main = jo != null ? jo.GetJson<Main>() : null;
				if (result != null) result(main);
			};
			return Service.LoadMain(null, null, success);
		}

		/// <summary>
		/// Passing null for the params array sends an empty id.
		/// </summary>
		public static JsonOperation LoadMain(System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			return Service.LoadMain(success, failure, @finally, null);
		}

		public static JsonOperation LoadMain(System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally, params int[] id)
		{
			// Joins the ids with underscores, e.g. {3, 7, 12} gives "3_7_12". The first id is
			// appended bare while the string is still empty; every int prints at least one
			// character, so each later id gets the separator. A null or empty array leaves the
			// string empty.
			var idString = string.Empty;
			if(id != null && id.Length > 0)
			{
				for(int i = 0, len = id.Length; i < len; ++i)
				{
					if (string.IsNullOrEmpty(idString)) idString += id[i];
					else idString += "_" + id[i];
				}
			}

			// Create takes the URL, the three callbacks, then alternating key and value arguments
			// for the request.
			JsonOperation jo = JsonManager.Create(
				HOST + "rest/main/loadMain",
				success, failure, @finally,
				"id", idString
			);
			jo.Start();
			return jo;
		}


		/// <summary>
		/// As in LoadMain, the parsing wrapper runs from the finally slot with no success or
		/// failure handler.
		/// </summary>
		public static JsonOperation LoadDialog(System.Action<DialogJsonObject> result)
		{
			System.Action<JsonOperation> success = (JsonOperation jo) =>
			{
				DialogJsonObject dialogJO = jo != null ? jo.GetJson<DialogJsonObject>() : null;
				if (result != null) result(dialogJO);
			};
			return Service.LoadDialog(null, null, success);
		}

		public static JsonOperation LoadDialog(System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			// Posts only a fixed key/value pair.
			JsonOperation jo = JsonManager.Create(
				HOST + "rest/dialog/loadDialog",
				success, failure, @finally,
				"a", "a"
			);
			// Unlike most methods here, Start is skipped when Create returns null, and that null
			// is returned to the caller.
			if (jo != null) jo.Start();
			return jo;
		}


		/// <summary>
		/// Unlike the other typed wrappers, this one maps success and failure separately and passes
		/// no finally. Only success stores the parsed User; failure parses into a separate object
		/// and leaves User alone.
		/// </summary>
		public static JsonOperation LoadUserStatus(System.Action<User> success, System.Action<User> failure)
		{
			System.Action<JsonOperation> successhandler = (JsonOperation jo) =>
			{
				User = jo != null ? jo.GetJson<User>() : null;
				if (success != null) success(User);
			};
			System.Action<JsonOperation> failurehandler = (JsonOperation jo) =>
			{
				User u = jo != null ? jo.GetJson<User>() : null;
				if (failure != null) failure(u);
			};
			// GenerateId is read here; if it is null or empty the next overload calls
			// failurehandler with null, so failure receives a null User.
			return Service.LoadUserStatus(Utility.GenerateId, successhandler, failurehandler, null);
		}

		public static JsonOperation LoadUserStatus(string generateId, System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			JsonOperation jo = null;
			// No id means no request: failure and then finally get null, and the method returns
			// null, so callers must null-check both the callback argument and the return value.
			if (string.IsNullOrEmpty(generateId))
			{
				if (failure != null) failure(null);
				if (@finally != null) @finally(null);
			}
			else
			{
				jo = JsonManager.Create(
					HOST + "rest/user/loadStatus",
					success, failure, @finally,
					"generateId", generateId
				);
				jo.Start();
			}
			return jo;
		}


		/// <summary>
		/// Same finally-slot pattern; a completed register overwrites User with the new account.
		/// </summary>
		public static JsonOperation UserRegister(System.Action<User> result)
		{
			System.Action<JsonOperation> success = (JsonOperation jo) =>
			{
				User = jo != null ? jo.GetJson<User>() : null;
				if (result != null) result(User);
			};
			return Service.UserRegister(null, null, success);
		}

		public static JsonOperation UserRegister(System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			// Registers with an empty user name plus the country code, app version code and device
			// model taken from Utility.
			return Service.UserRegister(
				Utility.CountryCodeSim,
				string.Empty,
				Utility.VersionCode,
				Utility.DeviceModel,
				success, failure, @finally);
		}

		public static JsonOperation UserRegister(
			string countryCode,
			string userName,
			int appVer,
			string model,
			System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			// appVer goes out as its decimal string. There is no generateId guard here, so a
			// request is made on every call.
			JsonOperation jo = JsonManager.Create(
				HOST + "rest/user/register",
				success, failure, @finally,
				"countryCode", countryCode, "userName", userName, "appVer", appVer.ToString(), "model", model
			);
			jo.Start();
			return jo;
		}


		/// <summary>
		/// The UserLogin overloads all end in the five-argument one, filling generateId and appVer
		/// from Utility when they are not given.
		/// </summary>
		public static JsonOperation UserLogin(System.Action<User> result)
		{
			return Service.UserLogin(Utility.GenerateId, Utility.VersionCode, result);
		}

		public static JsonOperation UserLogin(string generateId, System.Action<User> result)
		{
			return Service.UserLogin(generateId, Utility.VersionCode, result);
		}

		/// <summary>
		/// Wraps result in the finally slot; each login that reaches the wrapper replaces User,
		/// with null if the operation is null.
		/// </summary>
		public static JsonOperation UserLogin(string generateId, int appVer, System.Action<User> result)
		{
			System.Action<JsonOperation> success = (JsonOperation jo) =>
			{
				User = jo != null ? jo.GetJson<User>() : null;
				if (result != null) result(User);
			};
			return Service.UserLogin(generateId, appVer, null, null, success);
		}

		public static JsonOperation UserLogin(System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			return Service.UserLogin(Utility.GenerateId, Utility.VersionCode, success, failure, @finally);
		}

		public static JsonOperation UserLogin(string generateId, int appVer, System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			JsonOperation jo = null;
			// Missing id: the same immediate failure/finally with null and null return as
			// LoadUserStatus.
			if (string.IsNullOrEmpty(generateId))
			{
				if (failure != null) failure(null);
				if (@finally != null) @finally(null);
			}
			else
			{
				jo = JsonManager.Create(
					HOST + "rest/user/login",
					success, failure, @finally, "generateId", generateId, "appVer", appVer.ToString()
				);
				jo.Start();
			}
			return jo;
		}

		/// <summary>
		/// Stores the updated user in User once the operation completes, again through the finally
		/// slot.
		/// </summary>
		public static JsonOperation UpdateUserName(string userName, System.Action<User> result)
		{
			System.Action<JsonOperation> success = (JsonOperation jo) =>
			{
				User = jo != null ? jo.GetJson<User>() : null;
				if (result != null) result(User);
			};
			return Service.UpdateUserName(userName, null, null, success);
		}

		public static JsonOperation UpdateUserName(string userName, System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			// Targets the current player's id from Utility.
			return Service.UpdateUserName(Utility.GenerateId, userName, success, failure, @finally);
		}

		public static JsonOperation UpdateUserName(string generateId, string userName, System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			JsonOperation jo = null;
			if (string.IsNullOrEmpty(generateId))
			{
				if (failure != null) failure(null);
				if (@finally != null) @finally(null);
			}
			else
			{
				jo = JsonManager.Create(
					HOST + "rest/user/updateUserName",
					success, failure, @finally,
					"generateId", generateId, "userName", userName
				);
				jo.Start();
			}
			return jo;
		}





		/// <summary>
		/// Generic history row: a type code, three string slots and thirty nullable int slots, each
		/// posted under its own name. Unlike most calls here, the values go to Create as nullable
		/// ints rather than strings, and no generateId is checked.
		/// </summary>
		public static JsonOperation InsertCommonHistory
		(
			int? type,
			string string01, string string02, string string03,
			int? int01, int? int02, int? int03, int? int04, int? int05, int? int06, int? int07, int? int08, int? int09, int? int10,
			int? int11, int? int12, int? int13, int? int14, int? int15, int? int16, int? int17, int? int18, int? int19, int? int20,
			int? int21, int? int22, int? int23, int? int24, int? int25, int? int26, int? int27, int? int28, int? int29, int? int30,
			System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally
		)
		{
			var jo = JsonManager.Create
			(
				HOST + "rest/history/insertCommonHistory",
				success, failure, @finally,
				"type", type,
				"string01", string01, "string02", string02, "string03", string03,
				"int01", int01, "int02", int02, "int03", int03, "int04", int04, "int05", int05,
				"int06", int06, "int07", int07, "int08", int08, "int09", int09, "int10", int10,
				"int11", int11, "int12", int12, "int13", int13, "int14", int14, "int15", int15,
				"int16", int16, "int17", int17, "int18", int18, "int19", int19, "int20", int20,
				"int21", int21, "int22", int22, "int23", int23, "int24", int24, "int25", int25,
				"int26", int26, "int27", int27, "int28", int28, "int29", int29, "int30", int30
			);
			jo.Start();
			return jo;
		}

		/// <summary>
		/// Records one stage attempt. stageId, stageVer and playTime go to Create as ints and
		/// resultType as its number string, e.g. Failure sends "2"; the five extra slots stay
		/// nullable.
		/// </summary>
		public static JsonOperation AddStageHistoryPlay
		(
			int stageId, int stageVer, int playTime, StageResultType resultType,
			int? int01, int? int02, int? int03, int? int04, int? int05,
			System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally
		)
		{
			JsonOperation jo = JsonManager.Create(
				HOST + "rest/history/addStageHistoryPlay",
				success, failure, @finally,
				"stageId", stageId, "stageVer", stageVer, "playTime", playTime, "resultType", ((int)resultType).ToString(),
				"int01", int01, "int02", int02, "int03", int03, "int04", int04, "int05", int05
			);
			jo.Start();
			return jo;
		}

		public static JsonOperation UpdateStageHistoryContinue(int stageId, int stageVer,
			System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			// Sends only the stage id and version, both converted to strings, with no player id
			// and no guard.
			JsonOperation jo = JsonManager.Create(
				HOST + "rest/history/updateStageHistoryContinue",
				success, failure, @finally,
				"stageId", stageId.ToString(), "stageVer", stageVer.ToString()
			);
			jo.Start();
			return jo;
		}


		/// <summary>
		/// Uses the current player's id; the next overload refuses an empty one.
		/// </summary>
		public static JsonOperation UpdateUserDailyHistory(System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			return Service.UpdateUserDailyHistory(Utility.GenerateId, success, failure, @finally);
		}

		public static JsonOperation UpdateUserDailyHistory(string generateId, System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			JsonOperation jo = null;
			if (string.IsNullOrEmpty(generateId))
			{
				if (failure != null) failure(null);
				if (@finally != null) @finally(null);
			}
			else
			{
				jo = JsonManager.Create(
					HOST + "rest/history/updateUserDailyHistory",
					success, failure, @finally, "generateId", generateId
				);
				jo.Start();
			}
			return jo;
		}







		/// <summary>
		/// UpdateInt01 through UpdateInt10 each come as a pair: the short form reads
		/// Utility.GenerateId, and the long form forwards its fixed slot number to UpdateInt(index,
		/// ...).
		/// </summary>
		public static JsonOperation UpdateInt01(int value, System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			return Service.UpdateInt01(Utility.GenerateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt01(string generateId, int value, System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			return Service.UpdateInt(1, generateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt02(int value, System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			return Service.UpdateInt02(Utility.GenerateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt02(string generateId, int value, System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			return Service.UpdateInt(2, generateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt03(int value, System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			return Service.UpdateInt03(Utility.GenerateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt03(string generateId, int value, System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			return Service.UpdateInt(3, generateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt04(int value, System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			return Service.UpdateInt04(Utility.GenerateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt04(string generateId, int value, System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			return Service.UpdateInt(4, generateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt05(int value, System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			return Service.UpdateInt05(Utility.GenerateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt05(string generateId, int value, System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			return Service.UpdateInt(5, generateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt06(int value, System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			return Service.UpdateInt06(Utility.GenerateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt06(string generateId, int value, System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			return Service.UpdateInt(6, generateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt07(int value, System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			return Service.UpdateInt07(Utility.GenerateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt07(string generateId, int value, System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			return Service.UpdateInt(7, generateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt08(int value, System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			return Service.UpdateInt08(Utility.GenerateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt08(string generateId, int value, System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			return Service.UpdateInt(8, generateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt09(int value, System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			return Service.UpdateInt09(Utility.GenerateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt09(string generateId, int value, System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			return Service.UpdateInt(9, generateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt10(int value, System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			return Service.UpdateInt10(Utility.GenerateId, value, success, failure, @finally);
		}

		public static JsonOperation UpdateInt10(string generateId, int value, System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			return Service.UpdateInt(10, generateId, value, success, failure, @finally);
		}

		/// <summary>
		/// Maps a slot number to its endpoint and post key, e.g. 7 gives rest/user/updateInt07 with
		/// key int07.
		/// </summary>
		public static JsonOperation UpdateInt(int index, string generateId, int value, System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			switch (index)
			{
				case 1: return Service.UpdateInt(HOST + "rest/user/updateInt01", "int01", generateId, value, success, failure, @finally);
				case 2: return Service.UpdateInt(HOST + "rest/user/updateInt02", "int02", generateId, value, success, failure, @finally);
				case 3: return Service.UpdateInt(HOST + "rest/user/updateInt03", "int03", generateId, value, success, failure, @finally);
				case 4: return Service.UpdateInt(HOST + "rest/user/updateInt04", "int04", generateId, value, success, failure, @finally);
				case 5: return Service.UpdateInt(HOST + "rest/user/updateInt05", "int05", generateId, value, success, failure, @finally);
				case 6: return Service.UpdateInt(HOST + "rest/user/updateInt06", "int06", generateId, value, success, failure, @finally);
				case 7: return Service.UpdateInt(HOST + "rest/user/updateInt07", "int07", generateId, value, success, failure, @finally);
				case 8: return Service.UpdateInt(HOST + "rest/user/updateInt08", "int08", generateId, value, success, failure, @finally);
				case 9: return Service.UpdateInt(HOST + "rest/user/updateInt09", "int09", generateId, value, success, failure, @finally);
				case 10: return Service.UpdateInt(HOST + "rest/user/updateInt10", "int10", generateId, value, success, failure, @finally);
				// An index outside 1 to 10 returns null without calling success, failure or
				// finally.
				default: return null;
			}
		}

		/// <summary>
		/// post names the field that carries value, sent as its decimal string alongside
		/// generateId; an empty id gives the same immediate failure/finally with null.
		/// </summary>
		public static JsonOperation UpdateInt(string url, string post, string generateId, int value, System.Action<JsonOperation> success, System.Action<JsonOperation> failure, System.Action<JsonOperation> @finally)
		{
			JsonOperation jo = null;
			if (string.IsNullOrEmpty(generateId))
			{
				if (failure != null) failure(null);
				if (@finally != null) @finally(null);
			}
			else
			{
				jo = JsonManager.Create(
					url,
					success, failure, @finally,
					"generateId", generateId, post, value.ToString()
				);
				jo.Start();
			}
			return jo;
		}
	}
}
