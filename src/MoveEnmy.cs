using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves a block 430 units sideways and back using iTween, tilting it at the same time.
/// </summary>
public class MoveEnmy : MonoBehaviour
{
    private Vector3 orignalPosition;

    public float time = 1.7f; // speed of the block.
    private float zValue = -800.0f; //rotary direction.

    // Update is called once per frame
    void Update()
    {

    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine(moveEnemy(time, this.gameObject));
    }

    //moving the enemy blocks.
    private IEnumerator moveEnemy(float time, GameObject gameObject)
    {
        float xRange = 430.0f;  //distance to travel horizontally.

        //checking which side the block starts on.
        if ((transform.localPosition.x) < 0.0f)
        {
            xRange = -xRange;
            zValue = -zValue;
        }

        Debug.Log("transform.localPosition.x = " + transform.localPosition.x);

        // Example: a block starting at x = 200 moves between 200 and -230, and one at -200 moves
        // between -200 and 230.
        iTween.MoveTo(gameObject, iTween.Hash("name", "Car",
                   "position", new Vector3(transform.localPosition.x - xRange, transform.localPosition.y, -1.0f),
                   "time", time,
                   "easetype", iTween.EaseType.linear,
                   "looptype", iTween.LoopType.pingPong,
                   "islocal", true));
        iTween.RotateTo(gameObject, iTween.Hash(
            "rotation", new Vector3(this.transform.localRotation.eulerAngles.x, this.transform.localRotation.eulerAngles.y, this.transform.localRotation.eulerAngles.z - zValue),
             "time", time,
             "looptype", iTween.LoopType.pingPong,
            "easetype", iTween.EaseType.linear,
            "islocal", true
          ));

        //checking whether rotated properly.
        Debug.Log("angle : " + zValue);
        yield return new WaitForSeconds(0.0f);
    }

    //set visibility of each enemy blocks.
    public void setBarEnemyVisibility(GameObject obj, bool visibility)
    {
        obj.SetActive(visibility);
    }

    //setting enemy bar speed.
    public void setBarEnemySpeed(GameObject obj, float time)
    {
        iTween[] tweens = this.GetComponents<iTween>();
        foreach (iTween tween in tweens)
        {
            tween.time = time;
        }
    }

}
