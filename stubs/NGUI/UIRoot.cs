// Stand-in for NGUI 2.x's UIRoot and UIGrid, written for this project from the game's calls; not NGUI's code.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
    public bool automatic = true;
    public int manualHeight = 960;
}

// Nothing is laid out: a reposition request is kept as set, so it stays readable.
public class UIGrid : MonoBehaviour
{
    public bool repositionNow;
}
