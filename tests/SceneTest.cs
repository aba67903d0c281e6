using System;
using System.Reflection;
using Cross.WebService;
using UnityEngine;
using Xunit;

// The scripts keep static state (PlayerPrefs, Service.User, Time).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets its own stand-in game server, a clean PlayerPrefs and clock, and no player.
/// </summary>
public abstract class SceneTest : IDisposable
{
	protected readonly GameServer.GameServer server = new GameServer.GameServer();

	protected SceneTest()
	{
		Environment.SetEnvironmentVariable(JsonOperation.ServerSetting, server.Url);
		PlayerPrefs.DeleteAll();
		UnityEngine.Time.time = 0;
		typeof(Service).GetProperty("User").SetValue(null, null);
	}

	public void Dispose()
	{
		server.Dispose();
	}

	const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	/// <summary>
	/// Sets a serialized field as the scene would.
	/// </summary>
	protected static T Set<T>(object component, string field, T value)
	{
		component.GetType().GetField(field, Fields).SetValue(component, value);
		return value;
	}

	protected static T Get<T>(object component, string field)
	{
		return (T)component.GetType().GetField(field, Fields).GetValue(component);
	}

	protected static T Child<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	/// <summary>
	/// One frame at the given time: Update then OnGUI; answers what the pass drew.
	/// </summary>
	protected static string Frame(GameObject go, float time)
	{
		UnityEngine.Time.deltaTime = time - UnityEngine.Time.time;
		UnityEngine.Time.time = time;
		GUI.drawn.Clear();
		go.SendMessage("Update");
		go.SendMessage("OnGUI");
		return string.Join("|", GUI.drawn);
	}

	protected static string Register()
	{
		string id = null;
		Service.UserRegister(u => id = u.generateId);
		return id;
	}
}
