using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows a sprite for a short time, fading it only while Constant.startHightlight is set.
/// </summary>
public class FadeInAndOutAnimation_Tk2dSpriteSelf : MonoBehaviour
{
    //target
    private tk2dSprite target;

    //color of the sprite
    private Color color;

    private float valueSeconds = 0.1f;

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
        if (Constant.startHightlight)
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
    }

    public void setOrignal()
    {
        color.a = 1f;
        if (target != null)
        {
            target.color = color;
        }
    }

    public void setHightlightedForSeconds(float value)
    {
        // Alpha is reset to full so each highlight starts visible.
        setOrignal();
        valueSeconds = value;
        // The object must be active before StartCoroutine is called, since Unity cannot start a
        // coroutine on an inactive object.
        this.gameObject.SetActive(true);
        StopAllCoroutines();
        StartCoroutine(setInactive());
    }

    IEnumerator setInactive()
    {
        // The delay is read when the wait begins; a later call stops this wait and starts its own.
        yield return new WaitForSeconds(valueSeconds);
        this.gameObject.SetActive(false);
    }
}
