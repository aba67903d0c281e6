using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartLoadsTitle()
	{
		// Cleared so the assertion sees only the load made by this Start.
		Application.loadedLevelName = null;
		new GameObject("Main").AddComponent<Main>().gameObject.SendMessage("Start");
		Assert.Equal("Title", Application.loadedLevelName);
	}
}
