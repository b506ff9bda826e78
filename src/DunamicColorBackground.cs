/*
 * Tints this object's tk2dSprite with one of six inspector colors, chosen by the shared
 * Constant.ColorNumber counter, and then advances that counter, so each background that starts or
 * is re-tinted through setBackgroundColor takes the next color in the cycle.
 */
using UnityEngine;

public class DunamicColorBackground : MonoBehaviour
{
    public Color colorA;
    public Color colorB;
    public Color colorC;
    public Color colorD;
    public Color colorE;
    public Color colorF;

    // Use this for initialization
    void Start ()
    {
        setBackgroundColor();
    }

    public void setBackgroundColor()
    {
        chooseColor();
    }


    private void chooseColor()
    {

        // Any value outside 0 to 5, such as a negative counter, falls through to colorA.
        if(Constant.ColorNumber == 0)
        {
            transform.GetComponent<tk2dSprite>().color = colorA;
        }else if (Constant.ColorNumber == 1)
        {
            transform.GetComponent<tk2dSprite>().color = colorB;
        }else if (Constant.ColorNumber == 2)
        {
            transform.GetComponent<tk2dSprite>().color = colorC;
        }else if (Constant.ColorNumber == 3)
        {
            transform.GetComponent<tk2dSprite>().color = colorD;
        }else if (Constant.ColorNumber == 4)
        {
            transform.GetComponent<tk2dSprite>().color = colorE;
        }else if (Constant.ColorNumber == 5)
        {
            transform.GetComponent<tk2dSprite>().color = colorF;
        }
        else
        {
            transform.GetComponent<tk2dSprite>().color = colorA;
        }

        updateColorCounter();
    }

    /// <summary>
    /// The counter wraps to 0 after 5, so the sections take colorA to colorF in turn.
    /// </summary>
    private void updateColorCounter()
    {
       // Example: counter 4 gives colorE and becomes 5, then counter 5 gives colorF and resets to
       // 0; any value above 5 also resets to 0.
       if(Constant.ColorNumber >= 5)
        {
            Constant.ColorNumber = 0;
        }else
        {
            Constant.ColorNumber++;
        }
    }
}
