/*
 * Builds one background segment of circle enemies and side clouds, and removes it or its contents
 * as the player moves away vertically. Start toggles the shared parallexChange flag, so
 * consecutive segments alternate between two sets of x tables, and finds the player by the "Body"
 * tag. Other code must call spawningCircles, which starts a coroutine. That coroutine chooses row
 * tables from Constant.noOfGears, then places one enemy per row at a random unused x, with a
 * mirrored pair of clouds at the same height. Update measures the player's vertical distance to
 * this segment to decide on clearing the enemies and clouds, destroying the segment, or ending the
 * game.
 */
using UnityEngine;
using System.Collections;

public class ParallexBG : MonoBehaviour {

	

	public CircleEnemy circleEnemy;
	
	public Cloud cloud;

	private PlayerParent pParent;
	
	/// <summary>
	/// Static, so it is shared by every segment. With its default of false, the first Start sets it
	/// to true and that segment uses the unprefixed x tables, the next uses the underscore tables,
	/// and so on.
	/// </summary>
	public static bool parallexChange;
	
	/// <summary>
	/// Both arrays stay null until spawingCircles runs, and the destroy loops check for that.
	/// </summary>
	private CircleEnemy[] circleEnemies;
	private Cloud[] Clouds;
	

	/// <summary>
	/// Each x table has the same length as the y table for that row count, so every row takes a
	/// different x and the x list runs out exactly on the last row.
	/// </summary>
	private  int[] xPositions3 = { -200, -75 , 125};
	private  int[] xPositions_3 = { -125, 75, 200};

	private  int[] xPositions4 = { -200, -120, 0, 100 };
	private  int[] xPositions_4 = { -160, -40, 140, 200 };

	private  int[] xPositions5 = { -200, -120, -40, 40, 120 };
	private  int[] xPositions_5 = { -160, -100, 0, 100, -200 };

	private  int[] xPositions6 = { -200, -140,-80, 0, 60, 120 };
	private  int[] xPositions_6 = { 170, -110, -10, 70, 130, 200 };

	private  int[] yPositions3 = { -250, 0, 250 };
	private  int[] yPositions4 = { -300, -100, 100, 300 };
	private  int[] yPositions5 = { -350, -150, 0, 150, 350 };
	private  int[] yPositions6 = { -350, -220, -90,90, 220, 350 };
	
	private  int[] yPositionsClouds3 = { -250, 0, 250};
	private  int[] yPositionsClouds4 = { -300, -100, 100, 300 };
	private  int[] yPositionsClouds5 = { -350, -150, 0, 150, 350 };
	private  int[] yPositionsClouds6 = { -350, -220, -90, 90, 220, 350 };
	
	/// <summary>
	/// Horizontal cloud distances from the segment centre; spawnCloud picks one at random and
	/// applies the side sign.
	/// </summary>
	private  int[] xCloudPosings ={ 250, 280, 350, 400, 450};
	
	
	
    void Start () {
		// Runs once per new segment, which makes neighbouring segments use different x layouts.
		parallexChange = !parallexChange;
		Debugger.d("parallexChange = " + parallexChange);
		// Needs an object tagged "Body" in the scene; if none exists, FindGameObjectWithTag
		// returns null and the GetComponent call throws.
		pParent = GameObject.FindGameObjectWithTag ("Body").GetComponent<PlayerParent> ();

	}

	void Update() {
		// After game over, segments are neither cleaned up nor checked.
		if (!Constant.gameOver) {
			if (pParent != null) {
				// The 3300 check must come before the 900 check, because any gap over 3300 also
				// exceeds 900. For example, with the player 1000 above, only the children are
				// cleared; at 3400 above, the whole segment is destroyed.
				if (pParent.transform.position.y - transform.position.y > 3300) {
					Destroy (gameObject);
					return;
				}
			}
			if (pParent != null) {
				if (pParent.transform.position.y - transform.position.y > 900) {
					destroyCircleEnemies ();
					destroyClouds ();
					return;
				}
			}
			if (pParent != null) {
				// The segment is more than 2500 above the player. GameOverScreen(false) is called
				// again on every frame while this holds.
				if (transform.position.y - pParent.transform.position.y > 2500) {
					pParent.GameOverScreen (false);
				}
			}
		}
	}

    private void destroyCircleEnemies() {
        // The null check in the condition makes this a no-op if spawning never ran.
        for (int i = 0; circleEnemies != null && i < circleEnemies.Length; i++) {
            circleEnemies[i].destroy();
        }
    }
    
    private void destroyClouds() {
        for (int i = 0; Clouds != null && i < Clouds.Length; i++) {
            Clouds[i].destroy();
        }
    }

    /// <summary>
    /// The coroutine runs on this MonoBehaviour, so destroying the segment stops any spawning that
    /// is still in progress.
    /// </summary>
    public void spawningCircles() {
        StartCoroutine(spawingCircles());    
    }

    IEnumerator spawingCircles() {
        // These defaults mean that a noOfGears outside 3–6 still spawns three rows, using
        // xPositions3 whatever the flag says.
        int[] xPositions = xPositions3;
        int[] yPositions = yPositions3;
        int[] yPositionsClouds = yPositionsClouds3;
        if (Constant.noOfGears == 3) {
            if (ParallexBG.parallexChange) {
                xPositions = xPositions3;
            }else {
                xPositions = xPositions_3;
            }
			yPositions = yPositions3;
			yPositionsClouds = yPositionsClouds3;
        }else if (Constant.noOfGears == 4) {
            if (ParallexBG.parallexChange) {
                xPositions = xPositions4;
            }else {
                xPositions = xPositions_4;
            }
			yPositionsClouds = yPositionsClouds4;
            yPositions = yPositions4 ;
        }else if (Constant.noOfGears == 5) {
            if (ParallexBG.parallexChange) {
                xPositions = xPositions5;

            }else {
                xPositions = xPositions_5;
            }
			yPositionsClouds = yPositionsClouds5;
            yPositions = yPositions5;
        }else if (Constant.noOfGears == 6) {
            if (ParallexBG.parallexChange) {
                xPositions = xPositions6;
            }else {
                xPositions = xPositions_6;
            }
			yPositionsClouds = yPositionsClouds6;
            yPositions = yPositions6;
        }
        // One enemy slot per row and two cloud slots per row, one on each side.
        circleEnemies = new CircleEnemy[yPositions.Length];
		Clouds = new Cloud[yPositionsClouds.Length * 2];
			
			
		int cRange = Random.Range ( 0,5);
			
        int yPositionIndex = 0;
		int cYPosionIndex = 0;
        while (yPositionIndex < yPositions.Length) {
            // The pool shrinks after each row. With four rows the pick comes from 4, then 3, 2 and
            // 1 values, so each x is used once in random order.
            int xPositionIndex = Random.Range(0, xPositions.Length);
            circleEnemies[yPositionIndex] = spawnCircle(xPositions[xPositionIndex], yPositions[yPositionIndex]);
            // After the last row this returns null because one value is left, but the loop ends
            // there, since the x and y counts are equal.
            xPositions = deleteXPositionAt(xPositions, xPositionIndex);
				
				// Clouds share the row's height; +1 places one to the right and -1 places its
				// mirror to the left.
				Clouds[cYPosionIndex] = spawnCloud(1,yPositions[yPositionIndex]);
				cYPosionIndex++;
				Clouds[cYPosionIndex] = spawnCloud(-1,yPositions[yPositionIndex]);
				cYPosionIndex++;
         
            // The short wait spreads rows over frames instead of spawning them all at once.
            yield return new WaitForSeconds(0.005f);
            yPositionIndex++;
        }
    }

    /// <summary>
    /// Copies every element except the one at deleteAt. For example, {-200, -75, 125} with deleteAt
    /// 1 gives {-200, 125}. An input of length 1 or less returns null, not an empty array.
    /// </summary>
    int[] deleteXPositionAt(int[] xPositions, int deleteAt) {
        int[] xPositionsNew = null;
        if (xPositions.Length > 1) {
            xPositionsNew = new int[xPositions.Length - 1];
            int i = 0;
            int j = 0;
            for (; i < xPositions.Length; i++) {
                if (i != deleteAt) {
                    xPositionsNew[j] = xPositions[i];
                    j++;
                }
            }
        }
        return xPositionsNew;
    }
    
    /// <summary>
    /// Clones the circleEnemy prefab, gives it one of the three random sprites, and positions it
    /// relative to this segment's localPosition, 16 lower in z.
    /// </summary>
    CircleEnemy spawnCircle(float xPos, float yPos) {
        CircleEnemy circleEnemyClone = (CircleEnemy)Instantiate(circleEnemy);
        tk2dSprite tk2dsprite = circleEnemyClone.GetComponent<tk2dSprite>();
        setSprite(tk2dsprite);

        circleEnemyClone.transform.position = new Vector3(transform.localPosition.x + xPos,
            transform.localPosition.y + yPos, transform.localPosition.z - 16);
        // Constant.sizeOfGears is added to the prefab's scale, not multiplied: a scale of 1 with a
        // sizeOfGears of 0.2 becomes 1.2 on x and y.
        circleEnemyClone.transform.localScale = new Vector3(circleEnemyClone.transform.localScale.x + Constant.sizeOfGears,
			circleEnemyClone.transform.transform.localScale.y + Constant.sizeOfGears, circleEnemyClone.transform.localScale.z);
        return circleEnemyClone;
    }
    
    /// <summary>
    /// xValue is a side sign. With index 2 and xValue -1, the cloud sits 350 left of the segment.
    /// </summary>
    Cloud spawnCloud(int  xValue, float yPos) {
	 	
		 Cloud cloudClone = (Cloud)Instantiate(cloud);
		 
		int index = Random.Range (0, 5);
		

			// Clouds sit at z + 2, which is 18 units further along z than the enemies.
			cloudClone.transform.position = new Vector3(transform.localPosition.x + (xValue * xCloudPosings[index]),
	        transform.localPosition.y + yPos, transform.localPosition.z + 2);

        return cloudClone;
    }
    
    void setSprite(tk2dSprite tk2dsprite) {
        // The integer Random.Range excludes its upper bound, so this yields 1 to 3 and the default
        // branch never runs.
        int spriteValue = Random.Range(1, 4);
        switch(spriteValue) {
            case 1: tk2dsprite.SetSprite("grear1"); break;
            case 2: tk2dsprite.SetSprite("grear2"); break;
            case 3: tk2dsprite.SetSprite("grear3"); break;
            default: tk2dsprite.SetSprite("grear2"); break;
        }
    }
}
