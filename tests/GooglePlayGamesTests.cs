using GooglePlayGames;
using Xunit;

public class GooglePlayGamesTests
{
	[Fact]
	public void SignedInScoreIsKeptAndSignedOutRefused()
	{
		bool called = false;
		// The callback runs before SignIn returns.
		GooglePlayGamesManager.SignIn(() => called = true);
		Assert.True(called);
		Assert.True(GooglePlayGamesManager.googlePlaySignIn);

		GooglePlayGamesManager.GooglePlayScoreSet(55, "board");
		Assert.Equal(55, PlayGamesPlatform.Instance.leaderboards["board"]);

		GooglePlayGamesManager.SignOut();
		Assert.False(GooglePlayGamesManager.googlePlaySignIn);
		// Refused while signed out, so the board keeps 55.
		GooglePlayGamesManager.GooglePlayScoreSet(77, "board");
		Assert.Equal(55, PlayGamesPlatform.Instance.leaderboards["board"]);
	}
}
