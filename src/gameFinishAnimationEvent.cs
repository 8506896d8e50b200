/*
 * Runs a post-finish action at most once while uiView's finishAniEventDoOnce flag stays set. The
 * action is chosen by uiView.buttonPressFrom and can restart the scene, advance a level, switch to
 * a temporary scene or share.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class gameFinishAnimationEvent : SingletonMonoBehavior<gameFinishAnimationEvent>
{
    public void finishedButtonAni(int pressFrom)
    {
        // The guard makes repeated calls do nothing until something resets the flag.
        if (SingletonMonoBehavior<uiView>.instance.finishAniEventDoOnce)
        {
            return;
        }
        SingletonMonoBehavior<uiView>.instance.finishAniEventDoOnce = true;

        switch (SingletonMonoBehavior<uiView>.instance.buttonPressFrom)
        {
            case 0:
                SingletonMonoBehavior<uiModel>.instance.restartScene();
                SingletonMonoBehavior<uiView>.instance.toGameScene();
                break;
            case 1:
                SingletonMonoBehavior<uiView>.instance.toNextLevel();
                break;
            case 2:
                SingletonMonoBehavior<uiModel>.instance.temporaryScene();
                break;
            case 3:
                // Sharing clears the guard again, so a later button press can still run its
                // action.
                SingletonMonoBehavior<uiView>.instance.finishAniEventDoOnce = false;
                SingletonMonoBehavior<facebookScript>.instance.Share();
                break;
        }
    }
    public IEnumerator wait05sec()
    {
        yield return new WaitForSeconds(0.5f);
    }
}
