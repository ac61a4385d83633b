// Stand-ins for NGUI's HUDText add-on: floating text over a unit, printed as it comes.
using UnityEngine;

public class HUDText : MonoBehaviour
{
    public void Add(object obj, Color c, float stayDuration)
    {
        Debug.Log("[HUD] " + obj + " " + c);
    }
}

public class UIFollowTarget : MonoBehaviour
{
    public Transform target;
}
