using UnityEngine;
using GooglePlayGames;

public class GooglePlayGamesManager : Cross.SingletonDontDestroy<GooglePlayGamesManager>
{
    public static bool googlePlaySignIn = false;

    static System.Action<bool> reportScoreCallback;

    public static void Initialize(System.Action action )
    {
        SignIn(action);
    }

    public static void SignIn(System.Action action)
    {
#if UNITY_ANDROID && !UNITY_EDITOR

        PlayGamesPlatform.Activate();
#endif
        Social.localUser.Authenticate((bool success) => {
            Debug.Log("login: " + success);
            if (success)
            {
                googlePlaySignIn = true;
                action.Invoke();
            }
            else
            {
                action.Invoke();
            }

        });

    }


    public static void SignOut()
    {
        ((PlayGamesPlatform)Social.Active).SignOut();
        googlePlaySignIn = false;
    }

    public static void GooglePlayScoreSet(int score, string id)
    {
#if UNITY_ANDROID && !UNITY_EDITOR
        if(reportScoreCallback==null)
        {

            reportScoreCallback = (bool success) =>
            {
                Debug.Log("login: " + success);
                if (success)
                {

                }
            };

        }


        Social.ReportScore(score, id, reportScoreCallback);

       
#endif
    }

}
