using UnityEngine;

/// <summary>
/// Fades a TextMesh's alpha between 0 and 1 over and over, starting with a fade-out.
/// </summary>
public class FadeInAndOutAnimation : MonoBehaviour {

    //target
    private GameObject target;

    //color of the TextMesh
    private TextMesh textMesh;
    private Color color;

    //an alpha transparency offset value  to fadein and fadeout
    private float offset = -1f;
    public float intensity = 1f;

    //gets the target object and the color
    void Start()
    {
        textMesh = GetComponent<TextMesh>();
        color = textMesh.color;
    }
    
    //fadein and fadeout frame by frame
    void Update()
    {
        // At intensity 1 a full fade takes one second; at intensity 2 it takes half a second.
        color.a = color.a + offset * intensity * Time.deltaTime;

        // Alpha is clamped at each end and the direction is reversed.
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
        textMesh.color = color;
    }
}
