/*
 * Stacks background sections upward: each addBG call clones the template section above the last
 * one placed, starts its circles, and makes it the reference for the next call.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnManager : MonoBehaviour
{
    public PlayerParent player;
    public ParallexBG parallexBG;
    public ParallexBG preParallexBG;

    public bool Pause;

    private float spawnTimeDelay = 1.3f;
    private int iterations;

    // Use this for initialization
    void Start()
    {
        iterations = 0;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void addBG()
    {
        StartCoroutine(spawnParallexBG());
    }

    IEnumerator spawnParallexBG()
    {
        preParallexBG.rigidbody2D.collider2D.enabled = false;
        ParallexBG parallexBGNew = (ParallexBG)Instantiate(parallexBG);
        // Example: a previous section at local y 0 puts the clone at y 800, and the call after
        // that puts the next one at 1600.
        parallexBGNew.transform.position = new Vector3(preParallexBG.transform.localPosition.x,
            (preParallexBG.transform.localPosition.y + 800.0f),
            preParallexBG.transform.localPosition.z);

        // Must follow the placement, because the next call measures from this clone.
        preParallexBG = parallexBGNew;
        preParallexBG.spawningCircles(); //spawning circle inside 2 BG

        yield return new WaitForSeconds(0.1f);
    }
}
