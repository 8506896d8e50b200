/*
 * Height-change marker that stores its starting local height on init. startLerp registers Lerp
 * with gameController as a per-update callback, and endLerp unregisters it. endLerp runs Lerp once
 * more first, so the final slide state is applied.
 */
using UnityEngine;
public class heightChangeMarkBox : boxClass
{
    public float curLocalViewHeight;//現在的local

    public int initHeight;//從哪開始

    public override void init()
    {
        boxTag = boxTag.heightChangeMark;
        // The local y is truncated to an int.
        initHeight = (int)transform.localPosition.y;
    }

    public override void DeepCopy<T>(T boxChildClass)
    {
        var output = boxChildClass as heightChangeMarkBox;
        MeshTransform = output.MeshTransform;
    }

    public void startLerp()
    {
        SingletonMonoBehavior<gameController>.instance.registerUpdateDg(Lerp);
    }

    public void endLerp()
    {
        Lerp();
        SingletonMonoBehavior<gameController>.instance.UnregisterUpdateDg(Lerp);
    }

    void Lerp()
    {
        // isUp is the negation of gameModel's height reading for the slide's fixed local rotation.
        GetComponentInChildren<gearUpAnimtorScript>().setAnimatorBool(!SingletonMonoBehavior<gameModel>.instance.getSlideAnglesHeightValueTwo(SingletonMonoBehavior<circleSlide>.instance.fixedLocalRotation), "isUp");
        GetComponentInChildren<gearUpAnimtorScript>().updateSlideProgress();
    }
}
