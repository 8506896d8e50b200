/*
 * Shooter box that counts steps up to countDownNumberSetting. Each shooterActionProgress call adds
 * one to curCountDown and then rechecks through modelAndView. When the count reaches the setting,
 * it fires the shoot trigger and sound, sets haveShoot and resets the count; one step earlier it
 * fires ready.
 */
using UnityEngine;

//gamecontroller 按下改變draw legal move即是操作
public class arrowShooterBox : boxClass
{
    public int id;

    public genericMovement.Direction faceDir = genericMovement.Direction.Left;

    public int countDownNumberSetting;

    public int curCountDown;

    public bool haveShoot;


    public override void init()
    {
        print("init");
        boxTag = boxTag.arrowShooter;
        // Running the check at spawn means a setting of 0 shoots at once, and a setting of 1 shows
        // ready.
        modelAndView();
    }
    public override void DeepCopy<T>(T boxChildClass)
    {
        var output = boxChildClass as arrowShooterBox;
        MeshTransform = output.MeshTransform;
        faceDir = output.faceDir;
        countDownNumberSetting = output.countDownNumberSetting;
        curCountDown = output.curCountDown;
    }

    public void shooterActionProgress()
    {
        curCountDown += 1;
        modelAndView();
    }

    public void modelAndView()
    {
        // Cleared on every call, so it reports only a shot from the latest step.
        haveShoot = false;
        // With a setting of 3, the counts go 1 nothing, 2 ready, then 3 shoot and reset to 0.
        if (curCountDown >= countDownNumberSetting)
        {
            gameObject.GetComponentInChildren<Animator>().SetTrigger("shoot");
            SingletonMonoBehavior<audioEffectScript>.instance.shot();
            haveShoot = true;

            curCountDown = 0;
        }
        else if (curCountDown + 1 >= countDownNumberSetting)
        {
            gameObject.GetComponentInChildren<Animator>().SetTrigger("ready");
        }
    }
}
