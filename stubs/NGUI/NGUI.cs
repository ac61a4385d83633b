// Stand-ins for the NGUI toolkit's widgets: they hold what the scripts set and what a player
// would see (text, sizes, bar values and fills as fractions from 0 to 1, sprites, button states).
// Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class UIWidget : MonoBehaviour
{
    public int width = 100;
    public int height = 100;
}

public class UISprite : UIWidget
{
    public string spriteName;
    [SerializeField] float fill = 1;
    public float fillAmount { get { return fill; } set { fill = Mathf.Clamp(value, 0, 1); } }
}

public class UILabel : UIWidget
{
    public string text = "";
}

/// <summary>A click runs the onClick handlers; the host wires them as a scene's buttons are wired.</summary>
public class UIButton : MonoBehaviour
{
    public bool isEnabled = true;
    public string normalSprite;
    public string hoverSprite;
    public string pressedSprite;
    public List<UnityAction> onClick = new List<UnityAction>();
}

public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200;
    public float cellHeight = 200;
}

public class UIProgressBar : MonoBehaviour
{
    [SerializeField] float fraction;
    public float value { get { return fraction; } set { fraction = Mathf.Clamp(value, 0, 1); } }
}

/// <summary>Plays its tweens; they take no time here, so Play runs the onFinished handlers at once.</summary>
public class UIPlayTween : MonoBehaviour
{
    public List<UnityAction> onFinished = new List<UnityAction>();

    public void Play(bool forward)
    {
        foreach (UnityAction handler in onFinished.ToArray()) handler();
    }
}

public class TweenAlpha : MonoBehaviour
{
    public float value = 1;
}
