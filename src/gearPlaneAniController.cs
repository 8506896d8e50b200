/*
 * Scrubs paused gear animators to follow rotations read from circleSlide. init caches the roll
 * count and freezes every assigned animator at time zero. GearBoardAction maps the board's Y
 * rotation onto entry 5. GearAniAction maps the selected loop's rotation onto the entries that
 * this roll count assigns to that loop. Because playback speed stays at zero, the clip shows only
 * the frame at the time each Play call sets.
 */
using System.Collections.Generic;
using UnityEngine;

public class gearPlaneAniController : SingletonMonoBehavior<gearPlaneAniController>
{
    public List<Animator> circleAnimatorList;
    /// <summary>
    /// Copied from circleSlide in init, so init must run after circleSlide sets its count and
    /// before GearAniAction reads this value.
    /// </summary>
    public int maxRollNumber;
    public void init()
    {
        maxRollNumber = SingletonMonoBehavior<circleSlide>.instance.maxRollNumber;
        for (int i = 0; i < circleAnimatorList.Count; i++)
        {
            Animator anim_thisloop = circleAnimatorList[i];
            // Unassigned list slots are skipped here, but the Play calls below index their entries
            // without this check.
            if (!anim_thisloop) continue;
            anim_thisloop.speed = 0;
            anim_thisloop.Play("ani", 0, 0);
        }
    }
    public void GearBoardAction()
    {
        // Uses the board's world Y angle passed through circleSlide's general helper, scaled by
        // 1/360 and inverted, so a result of 180 gives 0.5.
        float percentage = 1 - SingletonMonoBehavior<circleSlide>.instance.getGeneralFixedLocalRotation(SingletonMonoBehavior<mapdata>.instance.usingBoard.transform.rotation.eulerAngles.y)/360;
        // The list needs at least six entries, because index 5 is reserved for the board.
        circleAnimatorList[5].Play("ani", 0, percentage);
    }
    public void GearAniAction()
    {
        // Loops 0 and 1 move no gear animators.
        if (SingletonMonoBehavior<circleSlide>.instance.selectedLoop < 2)
        {
            return;
        };
        float percentage = 1- SingletonMonoBehavior<circleSlide>.instance.getFixedLocalRotation()/360;
        // The mapping from loop to animators depends on the level's roll count. For example, with
        // 4 rolls, loop 3 drives entries 1 and 2 and loop 4 drives entries 0 and 3. A roll count
        // outside 2 to 5, or an empty case, plays nothing.
        switch (maxRollNumber)
        {
            case 2:
                switch (SingletonMonoBehavior<circleSlide>.instance.selectedLoop)
                {
                    // With only 2 rolls, loop 2 turns all five circle animators together.
                    case 2:
                        circleAnimatorList[0].Play("ani", 0, percentage);
                        circleAnimatorList[1].Play("ani", 0, percentage);
                        circleAnimatorList[2].Play("ani", 0, percentage);
                        circleAnimatorList[3].Play("ani", 0, percentage);
                        circleAnimatorList[4].Play("ani", 0, percentage);
                        break;
                    case 3:
                        break;
                    case 4:
                        break;
                    case 5:
                        break;
                }
                break;
            case 3:
                switch (SingletonMonoBehavior<circleSlide>.instance.selectedLoop)
                {
                    // With 3 rolls, loop 2 drives entry 4 alone and loop 3 drives entries 0
                    // through 3.
                    case 2:
                        circleAnimatorList[4].Play("ani", 0, percentage);
                        break;
                    case 3:
                        circleAnimatorList[0].Play("ani", 0, percentage);
                        circleAnimatorList[1].Play("ani", 0, percentage);
                        circleAnimatorList[2].Play("ani", 0, percentage);
                        circleAnimatorList[3].Play("ani", 0, percentage);
                        break;
                    case 4:
                        break;
                    case 5:
                        break;
                }
                break;
            case 4:
                switch (SingletonMonoBehavior<circleSlide>.instance.selectedLoop)
                {
                    case 2:
                        circleAnimatorList[4].Play("ani", 0, percentage);
                        break;
                    case 3:
                        circleAnimatorList[1].Play("ani", 0, percentage);
                        circleAnimatorList[2].Play("ani", 0, percentage);
                        break;
                    case 4:
                        circleAnimatorList[0].Play("ani", 0, percentage);
                        circleAnimatorList[3].Play("ani", 0, percentage);
                        break;
                    case 5:
                        break;
                }
                break;
            case 5:
                // With 5 rolls, each loop from 2 to 5 drives its own subset, and entry 0 follows
                // the outermost loop.
                switch (SingletonMonoBehavior<circleSlide>.instance.selectedLoop)
                {
                    case 2:
                        circleAnimatorList[4].Play("ani", 0, percentage);
                        break;
                    case 3:
                        circleAnimatorList[1].Play("ani", 0, percentage);
                        circleAnimatorList[2].Play("ani", 0, percentage);
                        break;
                    case 4:
                        circleAnimatorList[3].Play("ani", 0, percentage);
                        break;
                    case 5:
                        circleAnimatorList[0].Play("ani", 0, percentage);
                        break;
                }
                break;
        }
    }
}
