using UnityEngine;

/// <summary>
/// Fades a tk2dSprite's alpha between 0 and 1 over and over.
/// </summary>
public class FadeInAndOutAnimation_Tk2dSprite : MonoBehaviour
{
    //target
    private tk2dSprite target;

    //color of the sprite
    private Color color;

    //an alpha transparency offset value  to fadein and fadeout
    private float offset = -1f;
    public float intensity = 1f;

    //gets the target object and the color
    void Start()
    {
        target = GetComponent<tk2dSprite>();
        color = target.color;
    }

    //fadein and fadeout frame by frame
    void Update()
    {
        color.a = color.a + offset * intensity * Time.deltaTime;

        if (color.a > 1)
        {
            color.a = 1;
            offset = -1;
        }

        else if (color.a < 0)
        {
            color.a = 0;
            offset = 1;
        }
        target.color = color;
    }

    /// <summary>
    /// Sets the alpha to full opaque; the fade keeps going from there.
    /// </summary>
    public void setOrignal()
    {
        color.a = 1f;
    }
}
