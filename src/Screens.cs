/*
 * Logs the request, runs a per-scene hook, then loads the matching scene. Names not listed in the
 * switch do nothing, and all hooks are empty.
 */
using System.Collections.Generic;
using UnityEngine;
public class Screens
{
    static Dictionary<string, int> fv;
    public static void gotoScreen(string sceneName)
    {
        Debugger.d("gotoScreen " + sceneName);
        switch (sceneName)
        {
            case "GamePlayScene":
                Game_Play_Scene();
                Application.LoadLevel("GamePlayScene");
                break;
            case "MainMenu":
                Main_Menu_Scene();
                Application.LoadLevel("MainMenu");
                break;
            case "TutorialScene":
                Tutorial_Scene();
                // The tutorial loads the same GamePlayScene as normal play.
                Application.LoadLevel("GamePlayScene");
                break;

        }

    }

    static void Game_Play_Scene()
    {

    }
    static void Main_Menu_Scene()
    {

    }
    static void Tutorial_Scene()
    {

    }

    static void Game_Over()
    {

    }

}
