/*
 * Sets a button Animator's changeSize and comeBack bools and fires its trigger, selecting one of
 * three transitions: scale up, hide, or come back.
 */
using UnityEngine;

public class buttonAnimationScript : SingletonMonoBehavior<buttonAnimationScript>
{
    // Update is called once per frame
    void Update()
    {

    }

    public void isClickCurrentButtonScaleUp(Animator buttonMovement)
    {
        buttonMovement.SetBool("changeSize", true);
        buttonMovement.SetBool("comeBack", false);
        buttonMovement.SetTrigger("trigger");
    }

    public void hideWhenOpenAchievement(Animator buttonMovement)
    {
        buttonMovement.SetBool("changeSize", false);
        buttonMovement.SetBool("comeBack", false);
        buttonMovement.SetTrigger("trigger");
    }

    /// <summary>
    /// Leaves changeSize as it was, so the transition taken also depends on whichever of the other
    /// two methods ran last.
    /// </summary>
    public void showTheAchievement(Animator buttonMovement)
    {
        buttonMovement.SetBool("comeBack", true);
        buttonMovement.SetTrigger("trigger");
    }

}
