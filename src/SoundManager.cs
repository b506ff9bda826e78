using UnityEngine;

/// <summary>
/// Plays sounds from fixed indices of SoundsArray unless Constant.mute is set.
/// </summary>
public class SoundManager : MonoBehaviour {
	//Sound List
	public AudioSource[] SoundsArray;

    /// <summary>
    /// SoundsArray needs at least eight sources in this order: first tap, circle move, hit wheel,
    /// die, over, after circle move, catch hook, die 2. A missing index throws.
    /// </summary>
    public void FirstTapSound()
    {
        if (!Constant.mute)
        SoundsArray[0].Play();
    }

    public void CircleMoveSoundStart()
    {
        if (!Constant.mute)
            SoundsArray[1].Play();

    }

    public void PlayerHitToWheel()
    {
        if (!Constant.mute)
            SoundsArray[2].Play();

    }

    public void PlayerDieSound()
    {
        if (!Constant.mute)
            SoundsArray[3].Play();

    }
    public void OverSound()
    {
        if (!Constant.mute)
            SoundsArray[4].Play();

    }
    public void afterCircleMoveSoundStart()
    {
        if (!Constant.mute)
            SoundsArray[5].Play();

    }
    public void catchHookSoundStart()
    {
        if (!Constant.mute)
            SoundsArray[6].Play();

    }
    public void PlayerDieSound2()
    {
        if (!Constant.mute)
            SoundsArray[7].Play();

    }
	 
}
