// Stand-in for the Umeng analytics SDK (not the SDK itself): it logs what it is given and sends nothing.
using UnityEngine;

namespace Umeng
{
    public static class Analytics
    {
        public static void StartWithAppKeyAndChannelId(string appKey, string channelId) => Debug.Log("Umeng start " + appKey + " " + channelId);
        public static void Event(string eventId) => Debug.Log("Umeng event " + eventId);
    }

    public static class GA
    {
        public static void ProfileSignIn(string userId) => Debug.Log("Umeng sign-in " + userId);
        public static void Pay(double cash, int source, double coin) => Debug.Log("Umeng pay " + cash + " " + source + " " + coin);
    }
}
