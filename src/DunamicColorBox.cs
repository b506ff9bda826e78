/*
 * Gives this object's tk2dSprite a random color from six inspector choices each time it starts or
 * setBackgroundColor is called; unlike the background, it reads and changes no shared counter.
 */
using System;
using UnityEngine;

public class DunamicColorBox : MonoBehaviour
{

    public Color colorA;
    public Color colorB;
    public Color colorC;
    public Color colorD;
    public Color colorE;

    public Color colorF;

    public int colorCountRandom;

    // Use this for initialization
    void Start()
    {
        setBackgroundColor();
    }

    public void setBackgroundColor()
    {
        // Random.Range with int arguments excludes the upper bound, so only 0 to 5 come out, each
        // equally likely, and the else branch in chooseColor is not reached from here.
        colorCountRandom = UnityEngine.Random.Range(0, 6);



        chooseColor(colorCountRandom);
    }


    private void chooseColor(int colorCount)
    {

        if (colorCount == 0)
        {
            transform.GetComponent<tk2dSprite>().color = colorA;
        }
        else if (colorCount == 1)
        {
            transform.GetComponent<tk2dSprite>().color = colorB;
        }
        else if (colorCount == 2)
        {
            transform.GetComponent<tk2dSprite>().color = colorC;
        }
        else if (colorCount == 3)
        {
            transform.GetComponent<tk2dSprite>().color = colorD;
        }
        else if (colorCount == 4)
        {
            transform.GetComponent<tk2dSprite>().color = colorE;
        }else if (colorCount == 5)
        {
            transform.GetComponent<tk2dSprite>().color = colorF;
        }
        else
        {
            transform.GetComponent<tk2dSprite>().color = colorA;
        }
    }
}
