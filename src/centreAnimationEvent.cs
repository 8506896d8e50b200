/*
 * Exposes a public method that plays the shared audio script's chain-broken sound.
 */
using UnityEngine;
using UnityEngine.UI;

public class centreAnimationEvent : MonoBehaviour
{
    public centreAnimationEvent()
    {

    }

    public void doSound()
    {
        SingletonMonoBehavior<audioEffectScript>.instance.chainBroken();
    }
}
