// Stand-in for the game's ad service (MyAdvertisement): records the requests, no ad SDK.
using UnityEngine;

public static class MyAdvertisement
{
    public static int FullShown { get; internal set; }

    public static void ShowFullNormal()
    {
        FullShown++;
        Debug.Log("MyAdvertisement: full-screen ad requested (" + FullShown + ")");
    }
}
