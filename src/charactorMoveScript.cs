/*
 * Moves a UI character marker between level-select button positions by easing its anchored
 * position over time. moveToNextPt fires the animator trigger, takes start and end points from the
 * level-select singleton, and starts a fresh lerp helper. Update then writes each frame's value to
 * this object's RectTransform while the helper reports it is lerping.
 */
using UnityEngine;

public class charactorMoveScript : SingletonMonoBehavior<charactorMoveScript>
{

    public Vector2 startPoint;
    public Vector2 endPoint;
    public Animator takeCharactor;
    public AnimationCurve curve;
    public float lerpTime;
    vector3Lerp vector3Lerp = new vector3Lerp();


    public charactorMoveScript()
    {

    }




    public void init() {
        SingletonMonoBehavior<temporaryLevelSelectScript>.instance.testPeople.GetComponent<RectTransform>().anchoredPosition = SingletonMonoBehavior<temporaryLevelSelectScript>.instance.getButtonRectTransformPos(SingletonMonoBehavior<playerSetting>.instance.playerSaveGameData.currentLevel);
    }

    // Update is called once per frame
    void Update()
    {
        if (vector3Lerp.isLerping)
        {
            GetComponent<RectTransform>().anchoredPosition = vector3Lerp.update();
        }
    }

    public void moveToNextPt() {
        takeCharactor.SetTrigger("charactorTake");
        nextPoint();
        vector3Lerp = new vector3Lerp();
        vector3Lerp.startLerp(startPoint,endPoint,curve,lerpTime);
    }

    public void nextPoint()
    {
        startPoint = SingletonMonoBehavior<temporaryLevelSelectScript>.instance.testPeople.GetComponent<RectTransform>().anchoredPosition;
        // The start is testPeople's current position and the end is the button at levelFloor, so
        // levelFloor must already hold the target level before this runs.
        endPoint = SingletonMonoBehavior<temporaryLevelSelectScript>.instance.getButtonRectTransformPos(SingletonMonoBehavior<temporaryLevelSelectScript>.instance.levelFloor);
    }
}
