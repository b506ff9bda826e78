/*
 * Maps a value to one of eight highlight sprites and flashes that sprite for the shared duration,
 * which the sprite uses to show itself at full alpha and then hide again.
 */
using UnityEngine;

public class HighlightBoxs : MonoBehaviour
{

    public FadeInAndOutAnimation_Tk2dSpriteSelf h0;
    public FadeInAndOutAnimation_Tk2dSpriteSelf h1;
    public FadeInAndOutAnimation_Tk2dSpriteSelf h2;
    public FadeInAndOutAnimation_Tk2dSpriteSelf h3;
    public FadeInAndOutAnimation_Tk2dSpriteSelf h4;
    public FadeInAndOutAnimation_Tk2dSpriteSelf h5;
    public FadeInAndOutAnimation_Tk2dSpriteSelf h6;
    public FadeInAndOutAnimation_Tk2dSpriteSelf h7;

    /// <summary>
    /// Passed to every box; calling the same box again restarts its timer.
    /// </summary>
    public float seconds = 0.1f;

    // Use this for initialization
    void Start() { }

    // Update is called once per frame
    void Update() { }

    public void setHightlighted(int value)
    {
        // Only exact multiples of 60 from -240 to 180 match, giving h0 to h7 in order; for example
        // 60 selects h5, while 30 or 240 match no case and nothing is shown.
        switch (value)
        {
            case -240:
                h0.setHightlightedForSeconds(seconds);
                break;

            case -180:
                h1.setHightlightedForSeconds(seconds);
                break;
            
            case -120:
                h2.setHightlightedForSeconds(seconds);
                break;
            
            case -60:
                h3.setHightlightedForSeconds(seconds);
                break;
            
            case 0:
                h4.setHightlightedForSeconds(seconds);
                break;
            
            case 60:
                h5.setHightlightedForSeconds(seconds);
                break;
            
            case 120:
                h6.setHightlightedForSeconds(seconds);
                break;
            
            case 180:
                h7.setHightlightedForSeconds(seconds);
                break;
        }
    }
}
