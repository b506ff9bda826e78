using UnityEngine;

public class SplashScript : MonoBehaviour {

    // Use this for initialization
    void Start () {

         // Waits one second on the splash before opening the main menu.
         Invoke("loadScene", 1);
    }

    // Update is called once per frame
    void Update () {
	
	}

    void loadScene()
    {
        Screens.gotoScreen("MainMenu");
    }
}
