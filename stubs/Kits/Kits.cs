// Stand-ins for the renderer and UI kits (not served): 2D Toolkit (tk2d*), NGUI (UILabel, UISprite) and
// EasyTouch Controls (ETCButton). Plain components that keep what the scripts set; nothing is drawn.
using UnityEngine;
using UnityEngine.Events;

public class tk2dSpriteAnimator : MonoBehaviour
{
    public string CurrentClip { get; private set; }
    public void Play(string clipName) => CurrentClip = clipName;
}

public class tk2dSprite : MonoBehaviour
{
    public int SortingOrder;
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text;
    public int SortingOrder;
}

public class tk2dButton : MonoBehaviour { }

public class UILabel : MonoBehaviour
{
    public string text;
    public Color color = Color.white;
}

public class UISprite : MonoBehaviour
{
    public string spriteName;
}

/// <summary>An on-screen button; the host invokes its events for a press.</summary>
public class ETCButton : MonoBehaviour
{
    public UnityEvent onDown = new UnityEvent(), onUp = new UnityEvent(), onPressed = new UnityEvent();
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        event UnityAction listeners;
        public void AddListener(UnityAction call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }
}
