// Stand-in for the ad/data SDK (GBNHZinit, GBNHZshow): nothing is fetched and no ad is shown.
// Loading ends at the end of the first frame after a listener asks; later listeners are told at once.
using System;
using UnityEngine;

public static class GBNHZinit
{
    static bool loading, loaded;
    static Action<bool> listeners;

    public static void AddOnLoadListener(Action<bool> listener)
    {
        if (loaded)
        {
            listener(true);
            return;
        }
        listeners += listener;
        if (!loading)
        {
            loading = true;
            Engine.Later(() =>
            {
                loaded = true;
                if (listeners != null) listeners(true);
            });
        }
    }

    public static void RemoveOnLoadListener(Action<bool> listener) { listeners -= listener; }
}

public class GBNHZshow
{
    public static readonly GBNHZshow Instance = new GBNHZshow();

    public void Show(string placement) { Debug.Log("Ad asked for: " + placement); }
}
