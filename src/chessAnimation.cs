/*
 * Animator wrapper for game pieces: each method fires one named trigger (death, loss, take, fall,
 * high fall) through the base trigger setter.
 */
using UnityEngine;

public class chessAnimation: AnimatorScript
{
    public void setDead()
    {
        setAnimatorTrigger("isDead");
    }
    public void setLose()
    {
        setAnimatorTrigger("isLose");
    }
    public void setTake()
    {
        setAnimatorTrigger("take");
    }
    public void setfallDown()
    {
        setAnimatorTrigger("falldown");
    }
    public void setfallDownHigh()
    {
        setAnimatorTrigger("falldownHigh");
    }
}
