/*
 * Wraps a serialized Unity Animator: each setter forwards a value or trigger to it by parameter
 * name, and subclasses build named animation calls on these.
 */
using UnityEngine;

public class AnimatorScript : MonoBehaviour
{
    [SerializeField]
    public Animator animator;


    public void setAnimatorFloat(float var, string name)
    {
        animator.SetFloat(name, var);
    }

    public void setAnimatorInt(int var,string name)
    {
        animator.SetInteger(name, var);
    }

    public void setAnimatorBool(bool var, string name)
    {
        animator.SetBool(name, var);
    }

    public void setAnimatorTrigger( string name)
    {
        animator.SetTrigger(name);
    }

    public void setRunning(bool var)
    {
        setAnimatorBool(var, "isRunning");
    }
    /// <summary>
    /// Writes the same isRunning parameter as a float rather than a bool, so the controller must
    /// declare it with the matching type.
    /// </summary>
    public void setRunning(float var)
    {
        setAnimatorFloat(var, "isRunning");
    }
}
