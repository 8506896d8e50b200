/*
 * Singleton whose two methods pass calls to the uiView singleton, opening or closing the
 * achievement UI.
 */
using UnityEngine;

public class animationEvent : SingletonMonoBehavior<animationEvent>
{
    public void animationEventAchievementOpen()
    {
        SingletonMonoBehavior<uiView>.instance.UIachievementOpen();
    }
    public void animationEventAchievementOff()
    {
        SingletonMonoBehavior<uiView>.instance.UIachievementOff();
    }
}
