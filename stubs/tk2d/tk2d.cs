// Stand-in for the 2D Toolkit sprite add-on (tk2dSprite, tk2dCamera, tk2dSpriteAnimator): no drawing,
// only the members the game's scripts call; a sprite keeps its colour and the name it was set to.
using System;
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public Color color = new Color(1, 1, 1);
    public string spriteName { get; private set; }
    public void SetSprite(string name) { spriteName = name; }
}

public class tk2dCamera : MonoBehaviour
{
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    public void Play() { Console.WriteLine("animation: " + name + " plays"); }
}
