/*
 * When the key is collected, it is removed from the view, its box entry is replaced in the model,
 * and then the win check runs. Only if winLoseDecider returns true does the core animator receive
 * its open trigger.
 */
using UnityEngine;

public class keyAnimatorEvent : MonoBehaviour
{
    public keyBox Box;
    public GameObject getEffect;

    public void get()
    {
         SingletonMonoBehavior<gameView>.instance.removekey(Box);
         SingletonMonoBehavior<gameModel>.instance.replaceSimpleBoxClass(Box);
        getAniFinish();
    }

    public void getAniFinish()
    {
        if (SingletonMonoBehavior<gameModel>.instance.winLoseDecider())
        {
            SingletonMonoBehavior<gameModel>.instance.getCoreAnimator().SetTrigger("open");
        }

    }

    /// <summary>
    /// Sets the InCrush bool on this object's own Animator rather than on the inherited field.
    /// </summary>
    public void isInCrush(bool crush)
    {
        GetComponent<Animator> ().SetBool("InCrush", crush);

    }
  

}
