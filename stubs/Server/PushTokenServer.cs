// Stand-in for the push-notification server that the game registers its device token with: it
// receives the posted form on this machine and keeps the token of each user.
using System.Collections.Generic;
using UnityEngine;

public static class PushTokenServer
{
    public const string Url = "http://127.0.0.1:11891/";

    // The registered token by user (Kakao) ID.
    public static readonly Dictionary<string, string> Tokens = new Dictionary<string, string>();

    public static void Start()
    {
        WWW.Serve(Url, form =>
        {
            Tokens[form["idx"]] = form["token"];
            Debug.Log("push token registered for " + form["idx"] + " (" + form["os"] + ")");
            return "OK";
        });
    }
}
