/*
 * Copies circleSlide's slideProgress into the animator's slideProgress float parameter.
 */
using UnityEngine;

public class gearUpAnimtorScript: AnimatorScript
{
    public void updateSlideProgress() {
        setAnimatorFloat( SingletonMonoBehavior<circleSlide>.instance.slideProgress, "slideProgress");
    }
}
