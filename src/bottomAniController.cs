/*
 * Drives the bottom circle animators as paused clips that are scrubbed by hand. init hides unused
 * bottom pieces and freezes each usable animator at time zero. GearAniAction then seeks one
 * animator to match the selected loop's rotation.
 */
using System.Collections.Generic;
using UnityEngine;

public class bottomAniController : SingletonMonoBehavior<bottomAniController>
{
    public List<Animator> circleAnimatorList;
    public List<Transform> bottomTransformList;

    public void init() {
        // Hides entries maxRollNumber-1 through 3. For example, a maxRollNumber of 3 hides entries
        // 2 and 3, and a maxRollNumber of 0 would index -1.
        for(int i = SingletonMonoBehavior<circleSlide>.instance.maxRollNumber; i < 5; i++)
        {
            bottomTransformList[i - 1].gameObject.SetActive(false);
        }

        for (int i = 0; i < circleAnimatorList.Count; i++)
        {
            Animator anim_thisloop = circleAnimatorList[i];
            if (!checkThisCircleAniCanWork(i)) continue;
            anim_thisloop.speed = 0;
            anim_thisloop.Play("ani", 0, 0);
        }
    }
    public void GearAniAction(){
        
        // Loops 0 and 1 have no circle animator, and loop n drives entry n-2.
        if (SingletonMonoBehavior<circleSlide>.instance.selectedLoop < 2 ||
            !checkThisCircleAniCanWork(SingletonMonoBehavior<circleSlide>.instance.selectedLoop - 2))
        {
            return;
        };

        // Maps rotation inversely to normalized time, so 90 degrees gives 1 - 90/360 = 0.75.
        float percentage = 1- SingletonMonoBehavior<circleSlide>.instance.getFixedLocalRotation()/360;
        circleAnimatorList[SingletonMonoBehavior<circleSlide>.instance.selectedLoop - 2].Play("ani", 0, percentage);
    }

    bool checkThisCircleAniCanWork(int roll) {
        if (!circleAnimatorList[roll] || !bottomTransformList[roll].gameObject.activeSelf) return false;
        return true;
    }
}
