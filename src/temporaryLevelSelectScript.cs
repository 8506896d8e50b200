/*
 * Runs the scrolling level-select map. On Start it restores each level's achievement stars from
 * the save data and shifts the map according to the current level's button, then two seconds later
 * replays the stars of the level just returned from. Each frame Update enables level buttons up to
 * maxLevel, swaps the play button by whether currentLevel is unlocked, and calls mouseSlide. While
 * pressed, mouseSlide makes the map follow the pointer; otherwise it coasts at a speed that
 * friction decays, clamped between lockleft.x and lockright.x. The arrow CanvasGroups fade in or
 * out depending on where the map sits against those limits, and temporaryLevel,
 * pressCharactorToLevel and ToStart pick a level and set the next scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Animations;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class temporaryLevelSelectScript : SingletonMonoBehavior<temporaryLevelSelectScript>
{
    /// <summary>
    /// One entry per level: index i lines up with levelSaveArray[i], and each entry's
    /// starListPerLevel index lines up with that level's achievementCompletedstatement.
    /// </summary>
    [SerializeField]
    public List<achievementStarStar> achievementStarStar;
    public GameObject mapGroup;
    public int levelFloor;
    public AnimationCurve curveForAdjustCharactorMovementLerp;

    public CanvasGroup leftArrowDisplay;
    public CanvasGroup rightArrowDisplay;

    public GameObject inGameButtonOn;
    public GameObject inGameButtonoff;
    public GameObject soundOn;
    public GameObject soundOff;
    public GameObject testPeople;
    /// <summary>
    /// Indexed by level number: Start reads the entry at currentLevel, buttonLockArrayGet enables
    /// the entries up to maxLevel, and getButtonRectTransformPos reads positions from them.
    /// </summary>
    public GameObject[] levelButtonForCharactorMovement;
    public GameObject[] levelAchievementPos;

    //數值區

    public float increaseValues;
    /// <summary>
    /// leftButton and rightButton are set by lockLeft and lockRight and cleared by Update on every
    /// touch release.
    /// </summary>
    public bool leftButton;
    public bool rightButton;
    public RectTransform rightButtonObject;

    //互動符號
    private bool someClick;
    
    //魔法數值
    public Vector3 pressDownV3;
    /// <summary>
    /// pressDownV3 and pressUpV3 hold the pointer at press and at release; their x order sets the
    /// coast direction and their distance sets the fling speed, and toNextPage overwrites them with
    /// unit vectors only to pick a direction.
    /// </summary>
    public Vector3 pressUpV3;
    /// <summary>
    /// Coasting speed in canvas units per second; mouseSlide lowers it by Friction each second and
    /// pins it at 0 once it is no longer positive.
    /// </summary>
    public float slideSpeed;
    /// <summary>
    /// Copied into Friction on every press, which undoes the larger friction set by toNextPage.
    /// </summary>
    public float orlFriction;

    private float Friction;
    /// <summary>
    /// Pointer x at press, scaled to the canvas reference width and negated.
    /// </summary>
    private float orlMousPos;
    /// <summary>
    /// Map anchoredPosition.x at press; while dragging, map x is this value plus the pointer's
    /// movement since the press.
    /// </summary>
    private float orlAnchedX;
    /// <summary>
    /// Only x is used: lockleft.x is the largest map x allowed and lockright.x the smallest, and
    /// mouseSlide clamps the map between them.
    /// </summary>
    public Vector2 lockleft = new Vector2();
    public Vector2 lockright = new Vector2();

    /// <summary>
    /// A press held longer than this counts as a hold, and a release after a hold does not fling
    /// the map.
    /// </summary>
    private float HOLDsecond = 0.5f;
    private float HoldCountDown;
    private bool isHold;
    /// <summary>
    /// Reset to 1 by the arrow button handlers; Update counts it down and clears someClick and
    /// onClick when it reaches 0, so pointer presses and releases are ignored for about a second
    /// after an arrow press.
    /// </summary>
    private float countDownTime = 1;
    private float finalSpeed;
    /// <summary>
    /// True from a pointer press until its release, unless Update clears it first at the end of the
    /// arrow countdown.
    /// </summary>
    private bool onClick;

    /// <summary>
    /// Shared by the fade coroutines: fade-ins set their flag true, fade-outs set it false, and
    /// each loop runs only while the flag still matches its own direction, so starting the opposite
    /// fade stops a running one.
    /// </summary>
    public bool fadeLeftLock;
    public bool fadeRightLock;
    void Start()
    {
        // If the save has no level entries, mapDataBase.Start runs before
        // achievementStarFuctionPart1 indexes levelSaveArray.
        if (playerSetting.instance.playerSaveGameData.levelSaveArray.Length <= 0)                    //奇怪，照說不應該為負的？
        {
            mapDataBase.instance.Start();
        }
        achievementStarFuctionPart1();

        // Newly earned stars are animated only after this two-second wait.
        StartCoroutine(delay());


        charactorMoveScript.instance.init();
        // switchToRectTransform expresses the current level's button position in mapGroup's
        // anchored space; the map x is then moved by minus that x and a further 100 units, and y
        // is set to 424.5.
        RectTransform targetPos = levelButtonForCharactorMovement[playerSetting.instance.playerSaveGameData.currentLevel].GetComponent<RectTransform>();
        mapGroup.GetComponent<RectTransform>().anchoredPosition =
            new Vector2(mapGroup.GetComponent<RectTransform>().anchoredPosition.x - switchToRectTransform(targetPos, mapGroup.GetComponent<RectTransform>()).x - 100f, 424.50f);
        // Recorded so the map position is known before the first press.
        orlAnchedX = mapGroup.GetComponent<RectTransform>().anchoredPosition.x;
    }

    IEnumerator delay()
    {

        yield return new WaitForSeconds(2F);

        // An index of -1 means there is nothing to replay; resetting it after the replay makes the
        // stars animate only once per return.
        if (toNextLevelScript.instance.lastTimeLevelIndex >= 0)
        {
            achievementStarFuctionPart2(toNextLevelScript.instance.lastTimeLevelIndex);
            toNextLevelScript.instance.lastTimeLevelIndex = -1;
        }
    }


    public void storeTheAchievementToLevelSelect()
    {
    }

    /// <summary>
    /// Completed stars are jumped to their last frame (normalized time 1, speed 0), so they show as
    /// already earned without animating; incomplete stars are hidden. levelSaveArray and each
    /// achievementCompletedstatement must be at least as long as the star lists.
    /// </summary>
    public void achievementStarFuctionPart1()
    {
        for (int i = 0; i < achievementStarStar.Count; i++)
        {
            achievementStarStar achievementPerLevel = achievementStarStar[i];
            for (int x = 0; x < achievementPerLevel.starListPerLevel.Count; x++)
            {
                Animator achievementStarInPerLevel = achievementPerLevel.starListPerLevel[x];
                if (playerSetting.instance.playerSaveGameData.levelSaveArray[i].achievementCompletedstatement[x] == true)
                {
                    achievementStarInPerLevel.speed = 0f;
                    achievementStarInPerLevel.Play("Ach_ani", 0, 1);
                }
                else
                {
                    achievementStarInPerLevel.gameObject.SetActive(false);
                }
            }
        }

    }

    //驗證區


    public void achievementStarFuctionPart2(int levelIndex)
    {

        // Replays one level's stars from frame 0 at speed 1 for completed achievements and keeps
        // incomplete ones hidden at frame 0 with speed 0.
        achievementStarStar _achievement = achievementStarStar[levelIndex];


        for (int x = 0; x < _achievement.starListPerLevel.Count; x++)
        {


            Animator achievementStarInPerLevel = _achievement.starListPerLevel[x];


            //驗證這個關卡成就x是否已完成 ，是就把animation從頭以速度1進行播放
            if (playerSetting.instance.playerSaveGameData.levelSaveArray[levelIndex].achievementCompletedstatement[x] == true)
            {
                achievementStarInPerLevel.gameObject.SetActive(true);
                achievementStarInPerLevel.speed = 1f;
                achievementStarInPerLevel.Play("Ach_ani", 0, 0);

                
            }
            else
            {
                achievementStarInPerLevel.gameObject.SetActive(false);
                achievementStarInPerLevel.speed = 0;
                achievementStarInPerLevel.Play("Ach_ani", 0, 0);
            }
        }

    }

    public void achievementStarFuctionPart3()
    {

    }


    /// <summary>
    /// Debug keys read each frame through mouseSlide: "O" prints the drag origin and a
    /// map-to-character x offset, "M" prints level 2's first achievement, and the other keys do
    /// nothing.
    /// </summary>
    void keyboardTestFunction()
    {
        if (Input.anyKeyDown)
        {
            switch (Input.inputString)
            {
                case "O":
                    print(orlAnchedX);
                    print(charactorMoveScript.instance.startPoint.x);
                    print("x offset : " + (Mathf.Abs(mapGroup.transform.position.x) - charactorMoveScript.instance.transform.position.x ) );
                    break;
                case "D":
                    break;
                case "F":
                    break;
                case "H":
                    break;
                case "M":
                    print(mapDataBase.instance.getLevelAchievements(2)[0]);
                    break;
                case "L":
                    break;
                default:
                    break;


            }
        }

    }

    /// <summary>
    /// Takes from's world position to the screen with a null camera, adds from's pivot offset, maps
    /// that point into to's local space, then adds to.anchoredPosition and subtracts to's own pivot
    /// offset, giving a point in the same space as to.anchoredPosition. Example: width 200, pivot.x
    /// 0.5 and xMin -100 give an offset of 200*0.5 - 100 = 0.
    /// </summary>
    Vector2 switchToRectTransform(RectTransform from, RectTransform to)
    {
        Vector2 localPoint;
        Vector2 fromPivotDerivedOffset = new Vector2(from.rect.width * from.pivot.x + from.rect.xMin, from.rect.height * from.pivot.y + from.rect.yMin);
        Vector2 screenP = RectTransformUtility.WorldToScreenPoint(null, from.position);
        screenP += fromPivotDerivedOffset;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(to, screenP, null, out localPoint);
        Vector2 pivotDerivedOffset = new Vector2(to.rect.width * to.pivot.x + to.rect.xMin, to.rect.height * to.pivot.y + to.rect.yMin);
        return to.anchoredPosition + localPoint - pivotDerivedOffset;
    }//這個函式由某物件起始位置轉換到合法區域上的座標位置。
    /// <summary>
    /// Pointer press, release and position are read from mousePosData.
    /// </summary>
    bool playerTouchDown => mousePosData.playerTouchDown;
    bool playerTouchUp => mousePosData.playerTouchUp;
    public Vector2 PlayerClickPosition => mousePosData.PlayerClickPosition;

    public void mouseSlide()
    {
        float final = 0;
        keyboardTestFunction();

        // During a press, once the hold timer runs out the press counts as a hold and slideSpeed
        // drops to 2, so a held press does not coast on release.
        if (onClick)
        {
            if (HoldCountDown <= 0)
            {
                isHold = true;
                slideSpeed = 2f;
            }

            HoldCountDown -= Time.deltaTime;
        }

        // While an arrow button's someClick is set, pointer presses and releases are skipped, and
        // the drag branch further down is skipped too.
        if (!someClick)
        {
            if (playerTouchDown)
            {
                HoldCountDown = HOLDsecond;

                isHold = false;
                Friction = orlFriction;
                this.pressDownV3 = PlayerClickPosition;
                CanvasScaler CsD = GetComponentInParent<CanvasScaler>();
                // Scales the pointer from screen pixels to reference units and negates it.
                // Example: reference width 1920, Screen.width 960, pointer x 300 gives
                // 300*1920/960 = 600, stored as -600.
                orlMousPos = (PlayerClickPosition.x) * CsD.referenceResolution.x / Screen.width * (-1f);

                orlAnchedX = mapGroup.GetComponent<RectTransform>().anchoredPosition.x;
                onClick = true;
            }

            if (playerTouchUp)
            {
                this.pressUpV3 = PlayerClickPosition;
                // A hold or a move of 90 units or less gives speed 2; a longer swipe adds twice
                // its length. Example: a 200-unit swipe adds 400.
                if (isHold || Vector3.Distance(pressDownV3, pressUpV3) <= 90)
                {
                    slideSpeed = 2f;
                }
                else
                {
                    slideSpeed += Vector3.Distance(pressDownV3, pressUpV3) * 2f;
                }

                onClick = false;
            }
        }



        // Friction lowers the speed linearly: with Friction 1000 and deltaTime 0.02 the speed
        // falls by 20 per frame.
        if (slideSpeed > 0)
        {
            slideSpeed -= Friction * Time.deltaTime;
        }
        else
        {
            slideSpeed = 0;
        }
        finalSpeed = slideSpeed * Time.deltaTime;
        // Press x at or right of release x means a leftward swipe, so the map moves toward smaller
        // x; equal x also counts as leftward.
        if (pressDownV3.x >= pressUpV3.x)
        {
            finalSpeed *= -1;
        }

        // The next step is checked against both limits before it is applied; if it would pass one,
        // the map snaps to that limit and all speed is cleared.
        if (mapGroup.GetComponent<RectTransform>().anchoredPosition.x + finalSpeed > lockleft.x)
        {
            mapGroup.GetComponent<RectTransform>().anchoredPosition = new Vector2(lockleft.x, mapGroup.GetComponent<RectTransform>().anchoredPosition.y);
            slideSpeed = 0;
            finalSpeed = 0;
        }
        if (mapGroup.GetComponent<RectTransform>().anchoredPosition.x + finalSpeed < lockright.x)
        {
            mapGroup.GetComponent<RectTransform>().anchoredPosition = new Vector2(lockright.x, mapGroup.GetComponent<RectTransform>().anchoredPosition.y);
            slideSpeed = 0;
            finalSpeed = 0;
        }

        if (onClick && !someClick)
        {
            CanvasScaler CsD = GetComponentInParent<CanvasScaler>();
            // orlMousPos holds the negated press x, so this is the scaled pointer x now minus at
            // press. Example: pressed at 600 and now at 700 gives 100, so the map sits at
            // orlAnchedX + 100, then is clamped.
            float mousePosX = (PlayerClickPosition.x) * CsD.referenceResolution.x / Screen.width - orlMousPos * (-1f);
            final = orlAnchedX + mousePosX;
            mapGroup.GetComponent<RectTransform>().anchoredPosition = new Vector2(final, mapGroup.GetComponent<RectTransform>().anchoredPosition.y);
            if (mapGroup.GetComponent<RectTransform>().anchoredPosition.x + finalSpeed > lockleft.x)
            {
                mapGroup.GetComponent<RectTransform>().anchoredPosition = new Vector2(lockleft.x, mapGroup.GetComponent<RectTransform>().anchoredPosition.y);
                slideSpeed = 0;
                finalSpeed = 0;
            }
            if (mapGroup.GetComponent<RectTransform>().anchoredPosition.x + finalSpeed < lockright.x)
            {
                mapGroup.GetComponent<RectTransform>().anchoredPosition = new Vector2(lockright.x, mapGroup.GetComponent<RectTransform>().anchoredPosition.y);
                slideSpeed = 0;
                finalSpeed = 0;
            }
        }
        else
        {
            // When not dragging, the map coasts by finalSpeed, which the clamps above have already
            // zeroed at a limit.
            mapGroup.GetComponent<RectTransform>().anchoredPosition = new Vector2(finalSpeed + mapGroup.GetComponent<RectTransform>().anchoredPosition.x, mapGroup.GetComponent<RectTransform>().anchoredPosition.y);
        }
    }

    /// <summary>
    /// A fling with speed 5184 and friction 6528 lasts about 5184/6528 ≈ 0.79 s and covers roughly
    /// 5184²/(2*6528) ≈ 2058 units before clamping. toLeft gives press x 0 &lt; release x 1, so the
    /// map moves toward larger x.
    /// </summary>
    public void toNextPage(bool toLeft)
    {
        Friction = 6528;
        slideSpeed = 5184f;
        if (toLeft)
        {
            pressDownV3 = new Vector3(0, 0, 0);
            pressUpV3 = new Vector3(1, 0, 0);
        }
        else
        {
            pressDownV3 = new Vector3(1, 0, 0);
            pressUpV3 = new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// Starts the one-second window in which mouseSlide skips pointer presses and releases.
    /// </summary>
    public void leftButtonClick()
    {
        someClick = true;
        countDownTime = 1;
    }

    public void rightButtonClick()
    {
        someClick = true;
        countDownTime = 1;
    }

    public IEnumerator countDown()
    {
        yield return new WaitForSeconds(1f);
    }


    void Update()
    {
        buttonLockArrayGet();
        storeTheAchievementToLevelSelect();
        MaxLevelToLock();

        // countDownTime keeps falling below 0 when no arrow was pressed; only the button handlers
        // reset it to 1.
        if (countDownTime <= 0 && someClick)
        {
            someClick = false;
            onClick = false;
        }
        else
        {
            countDownTime -= Time.deltaTime;
        }

        if (true)
        {
            mouseSlide();

            if (playerTouchUp)
            {
                leftButton = false;
                rightButton = false;
            }

            // mouseSlide writes lockleft.x or lockright.x directly when it clamps, so the equality
            // tests match a map snapped to a limit. Away from a limit the arrow fades in, and the
            // left arrow also needs x below -421. A new coroutine starts on every frame the
            // condition holds.
            if (mapGroup.GetComponent<RectTransform>().anchoredPosition.x == lockleft.x)
            {
                StartCoroutine(FadeOutLeftGroup());
            }

            if (mapGroup.GetComponent<RectTransform>().anchoredPosition.x > lockright.x)
            {
                StartCoroutine(FadeInRightGroup());
            }
            if (mapGroup.GetComponent<RectTransform>().anchoredPosition.x == lockright.x)
            {
                StartCoroutine(FadeOutRightGroup());
            }
            if (mapGroup.GetComponent<RectTransform>().anchoredPosition.x < lockleft.x)
            {
                if (mapGroup.GetComponent<RectTransform>().anchoredPosition.x < -421f)
                {
                    StartCoroutine(FadeInLeftGroup());
                }

            }


        }
    }

    public void buttonLockArrayGet()
    {

        // Enables buttons 0 to maxLevel inclusive and never disables any. Example: maxLevel 2
        // enables buttons 0, 1 and 2.
        for (int i = 0; i < levelButtonForCharactorMovement.Length; i++)
        {
            if (i <= playerSetting.instance.playerSaveGameData.maxLevel)
            {
                levelButtonForCharactorMovement[i].GetComponent<Button>().interactable = true;
            }

        }
    }

    public void MaxLevelToLock()
    {
        // If the selected level is past maxLevel, the off version of the play button is shown and
        // the on version is disabled.
        if (playerSetting.instance.playerSaveGameData.currentLevel > playerSetting.instance.playerSaveGameData.maxLevel)
        {
            inGameButtonOn.SetActive(false);
            inGameButtonoff.SetActive(true);
            inGameButtonOn.GetComponent<Button>().interactable = false;
        }
        else
        {
            inGameButtonOn.SetActive(true);
            inGameButtonoff.SetActive(false);
            inGameButtonOn.GetComponent<Button>().interactable = true;
        }
    }

    public void SoundToggle()
    {
        // Both branches call muteToggle, so the icon shown stays right only if it starts in step
        // with the mute state.
        if (soundOn.activeSelf)
        {
            soundOn.SetActive(false);
            soundOff.SetActive(true);
            audioEffectScript.instance.muteToggle();
        }
        else
        {
            soundOn.SetActive(true);
            soundOff.SetActive(false);
            audioEffectScript.instance.muteToggle();
        }
    }

    public void moveToLevelButton()
    {
    }



    public IEnumerator FadeInLeftGroup()
    {
        fadeLeftLock = true;


        yield return 0;
        // Alpha rises by deltaTime per frame, taking about one second from 0 to 1, until it
        // reaches 1 or a fade-out clears fadeLeftLock.
        while (leftArrowDisplay.alpha < 1 && fadeLeftLock)
        {

            leftArrowDisplay.alpha = (leftArrowDisplay.alpha += Time.deltaTime);

            yield return 0;

            if (leftArrowDisplay.alpha == 0.97f)
            {
                fadeLeftLock = false;
                break;
            }
        }

    }

    public IEnumerator FadeOutLeftGroup()
    {
        fadeLeftLock = false;

        yield return 0;
        // Alpha falls by deltaTime per frame until it reaches 0 or a fade-in sets fadeLeftLock.
        while (leftArrowDisplay.alpha > 0 && !fadeLeftLock)
        {

            leftArrowDisplay.alpha = (leftArrowDisplay.alpha -= Time.deltaTime);

            yield return 0;

            if (leftArrowDisplay.alpha == 0.03f)
            {
                fadeLeftLock = true;
                break;
            }
        }

    }


    public IEnumerator FadeInRightGroup()
    {
        fadeRightLock = true;


        yield return 0;
        // Same pattern as the left fade-in, driven by fadeRightLock and rightArrowDisplay.
        while (rightArrowDisplay.alpha < 1 && fadeRightLock)
        {

            rightArrowDisplay.alpha = (rightArrowDisplay.alpha += Time.deltaTime);

            yield return 0;

            if (rightArrowDisplay.alpha == 0.97f)
            {
                fadeRightLock = false;
                break;
            }
        }

    }

    public IEnumerator FadeOutRightGroup()
    {
        fadeRightLock = false;


        yield return 0;
        // Same pattern as the left fade-out, driven by fadeRightLock and rightArrowDisplay.
        while (rightArrowDisplay.alpha > 0 && fadeRightLock == false)
        {

            rightArrowDisplay.alpha = (rightArrowDisplay.alpha -= Time.deltaTime);

            yield return 0;

            if (rightArrowDisplay.alpha == 0.03f)
            {
                fadeRightLock = true;
                break;
            }
        }

    }

    public void lockLeft()
    {
        leftButton = true;

    }

    public void lockRight()
    {
        rightButton = true;
    }

    public void temporaryLevel(int level)
    {
        // currentLevel may be set past maxLevel here; MaxLevelToLock then shows the disabled play
        // button and pressCharactorToLevel does nothing.
        playerSetting.instance.playerSaveGameData.currentLevel = level;
        audioEffectScript.instance.playButtonSound();
        levelFloor = level;
        moveToLevelButton();
    }




    public void initTheCharactorPos()
    {

    }

    public void pressCharactorToLevel()
    {
        // A level beyond maxLevel is refused without sound or scene change.
        if (playerSetting.instance.playerSaveGameData.currentLevel > playerSetting.instance.playerSaveGameData.maxLevel)
        {
            return;
        }
        else
        {
            audioEffectScript.instance.playButtonSound();
            toGameScene();
        }

    }


    public void toGameScene()
    {
        // The target scene name is stored in the save data before the loading fade starts.
        playerSetting.instance.playerSaveGameData.needPassSceneIndex = "gameScene";
        GlobalCanvasController.instance.doLoadingFadeIn();
    }
    public void saveCurrentCharactorPos()
    {
    }



    public void ToStart()
    {
        // Like toGameScene, but names the "Start_animation" scene.
        playerSetting.instance.playerSaveGameData.needPassSceneIndex = "Start_animation";
        GlobalCanvasController.instance.doLoadingFadeIn();
    }



    public Vector3 getButtonRectTransformPos(int levelIndex)
    {
        // Offsets the button's anchoredPosition by (-120, -420) with z 0. Example: a button at
        // (500, 600) gives (380, 180, 0).
        return new Vector3(levelButtonForCharactorMovement[levelIndex].GetComponent<RectTransform>().anchoredPosition.x - 120,
                            levelButtonForCharactorMovement[levelIndex].GetComponent<RectTransform>().anchoredPosition.y - 420);
    }

    
}
