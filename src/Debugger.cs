using UnityEngine;

/// <summary>
/// Writes logs only when Constant.DEV is set.
/// </summary>
public class Debugger : MonoBehaviour {

	public Debugger () {
		
	}
    
    //print info if debugger is on
    public static void d(string message)
    {
        if (Constant.DEV)
        {
            Debug.Log(message);
        }
    }
    
    //print error if debugger is on
    public static void e(string message)
    {
        if (Constant.DEV)
        {
            Debug.LogError(message);
        }
    }
}
