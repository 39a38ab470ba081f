// Stand-in for the maker's SDK receiver (UnityHandler): the object the device's messages reach, handing them to the game.
using System.Collections.Generic;
using UnityEngine;

public class UnityHandler : MonoBehaviour
{
    static UnityHandler instance;

    public static UnityHandler Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("UnityHandler");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<UnityHandler>();
            }
            return instance;
        }
    }

    public System.Action<int> onPurchaseSuccess;
    public List<EventDelegate> onFullScreenClosed = new List<EventDelegate>();

    /// The store's message: product `id` is paid.
    public void PurchaseSuccess(string id)
    {
        if (onPurchaseSuccess != null) onPurchaseSuccess(int.Parse(id));
    }
}
