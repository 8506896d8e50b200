/*
 * init holds the rockdown clip paused at its start, and action resumes normal speed.
 */
using UnityEngine;

public class rockAnimatorScript : AnimatorScript
{
    public void init()
    {
        animator.Play("rockdown", 0, 0);
        animator.speed = 0;
    }

    public void action()
    {
        animator.speed = 1;
    }
}
