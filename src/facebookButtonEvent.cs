/*
 * Starts a share through the facebookScript singleton, then plays the button click sound.
 */
using UnityEngine;

public class facebookButtonEvent : MonoBehaviour
{

    public facebookButtonEvent()
    {

    }

    public void share()
    {
        SingletonMonoBehavior<facebookScript>.instance.Share();
        SingletonMonoBehavior<audioEffectScript>.instance.playButtonSound();
    }
}
