/*
 * Drives the game's UI by reaching into the uiView, gameModel, playerSetting, audioEffectScript,
 * circleSlide and specialLevelDirector singletons: it swaps the sound icons, queues scene changes
 * and runs coroutine fades on CanvasGroups. Most fades step a CanvasGroup alpha by Time.deltaTime
 * times a rate each frame and stop once alpha reaches its bound; CanvasGroup keeps alpha within 0
 * to 1, so the exact equality checks end those loops. Scene changes set needPassSceneIndex, start
 * the global loading fade and mark the game Gameover, in that order. The talkInFadeIn and
 * talkInFadeOut flags set by the talk fades gate connectCancelStart.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class uiModel : SingletonMonoBehavior<uiModel>
{
    /// <summary>
    /// Filled in Start with the Animator of each object tagged uiButton, in the same order as
    /// UiNumber; an entry is null for a tagged object without an Animator.
    /// </summary>
    public List<Animator> OpenAchievement;
    /// <summary>
    /// Receives each tagged object's Button in Start, appended after whatever the list already
    /// holds, so index i matches UiNumber[i] only when the list starts empty.
    /// </summary>
    public List<Button> curButton;
    public bool currentSoundStatus = true;
    /// <summary>
    /// Replaced in Start by the scene's active objects tagged uiButton, since
    /// FindGameObjectsWithTag skips inactive objects.
    /// </summary>
    public GameObject[] UiNumber;

    public bool lockTalkTrigger;
    public bool lockMistakeDifHeight;
    public bool lockMistakeInnerCircle;
    /// <summary>
    /// True from the start of talkFadeIn until the talk canvas alpha reaches 1; connectCancelStart
    /// ignores input while this or talkInFadeOut is set and text remains.
    /// </summary>
    public bool talkInFadeIn;
    /// <summary>
    /// True from the start of talkFadeOut until the talk canvas alpha reaches 0.
    /// </summary>
    public bool talkInFadeOut;

    // Start is called before the first frame update
    private void Start()
    {
        // The tag lookup runs once here, so uiButton objects activated or created later are not in
        // these lists.
        UiNumber = GameObject.FindGameObjectsWithTag("uiButton");
        OpenAchievement = new List<Animator>();
        for (int i = 0; i < UiNumber.Length; i++)
        {
            OpenAchievement.Add(UiNumber[i].GetComponent<Animator>());
            curButton.Add(UiNumber[i].GetComponent<Button>());
        }
    }

    public void modelUpdate()
    {
    }

    /// <summary>
    /// Uses soundOn's active state as the current mode and swaps which icon is shown; muteToggle is
    /// called in both branches, so the icons and the audio mute state stay in step only if they
    /// start in step.
    /// </summary>
    public void SoundToggle()
    {
        if (SingletonMonoBehavior<uiView>.instance.soundOn.activeSelf)
        {
            SingletonMonoBehavior<uiView>.instance.soundOn.SetActive(false);
            SingletonMonoBehavior<uiView>.instance.SoundOff.SetActive(true);

            SingletonMonoBehavior<audioEffectScript>.instance.muteToggle();
        }
        else
        {
            SingletonMonoBehavior<uiView>.instance.soundOn.SetActive(true);
            SingletonMonoBehavior<uiView>.instance.SoundOff.SetActive(false);

            SingletonMonoBehavior<audioEffectScript>.instance.muteToggle();
        }
    }

    public void restartScene()
    {
        // Only when gameResult is gameWin is currentLevel decremented by one and the button sound
        // played; any other result leaves everything unchanged.
        if (SingletonMonoBehavior<gameModel>.instance.gameResult == gameModel.GameResult.gameWin)
        {
            SingletonMonoBehavior<playerSetting>.instance.playerSaveGameData.currentLevel--;
            SingletonMonoBehavior<audioEffectScript>.instance.playButtonSound();
        }
    }

    public void exitGame()
    {
        Application.Quit();
    }

    public void temporaryScene()
    {
        // Queues the temporaryLevelSelect scene in the same order as blackScreenOfRestart: scene
        // name first, then the loading fade, then Gameover.
        SingletonMonoBehavior<playerSetting>.instance.playerSaveGameData.needPassSceneIndex = "temporaryLevelSelect";
        SingletonMonoBehavior<audioEffectScript>.instance.playButtonSound();
        SingletonMonoBehavior<GlobalCanvasController>.instance.doLoadingFadeIn();
        SingletonMonoBehavior<gameModel>.instance.gameStatus = gameModel.GameStatus.Gameover;
    }

    public void disIngLeft()
    {
        // Unity's object truth test treats a missing or destroyed CanvasGroup as false, so this
        // returns without touching it; otherwise the hint is hidden at once by zeroing alpha, with
        // no fade.
        if (!SingletonMonoBehavior<uiView>.instance.leftCancelRotation)
            return;

        SingletonMonoBehavior<uiView>.instance.leftCancelRotation.alpha = 0;
    }

    public void disIngRight()
    {
        // Same instant hide as disIngLeft, for the right cancel hint.
        if (!SingletonMonoBehavior<uiView>.instance.rightCancelRotation)
            return;

        SingletonMonoBehavior<uiView>.instance.rightCancelRotation.alpha = 0;
    }

    // ---------------------------------
    // -          特殊關卡               -
    // ---------------------------------
    public void changeTalkTextBackLength()
    {
        // Copies only the width of teachingText's RectTransform onto tutorialTextBack and keeps
        // the background's own height, so the backing box matches the text's width.
        SingletonMonoBehavior<uiView>.instance.tutorialTextBack.GetComponent<RectTransform>().sizeDelta =
            new Vector2(SingletonMonoBehavior<uiView>.instance.teachingText.GetComponent<RectTransform>().sizeDelta.x,
                        SingletonMonoBehavior<uiView>.instance.tutorialTextBack.GetComponent<RectTransform>().sizeDelta.y);
    }

    public void disappearLeft()
    {
        // Meant to be polled each frame: hides the left hint only on the frame the left mouse
        // button is released within the leftmost sixth of the screen. With Screen.width 1920,
        // integer division gives 320, so a release at x 320 or less hides it.
        if (!SingletonMonoBehavior<uiView>.instance.leftCancelRotation)
            return;

        if (Input.GetMouseButtonUp(0))
        {
            if (Input.mousePosition.x <= Screen.width / 6)
            {
                SingletonMonoBehavior<uiView>.instance.leftCancelRotation.alpha = 0;
            }
        }
    }

    public void disappearRight()
    {
        if (!SingletonMonoBehavior<uiView>.instance.rightCancelRotation)
            return;

        if (Input.GetMouseButtonUp(0))
        {
            // Rightmost sixth: with width 1920 the bound is 1920 - 320 = 1600, and the release
            // must be strictly past x 1600.
            if (Input.mousePosition.x > Screen.width - (Screen.width / 6))
            {
                SingletonMonoBehavior<uiView>.instance.rightCancelRotation.alpha = 0;
            }
        }
    }

    public IEnumerator showCancelLeft()
    {
        // Fades the hint in by Time.deltaTime per frame, about one second from 0 to 1, while
        // circleSlide reports the left cancel trigger; the loop ends when the trigger goes false
        // or alpha reaches 1.
        while (SingletonMonoBehavior<circleSlide>.instance.triggerTheRotationCancelLeft()
               && SingletonMonoBehavior<uiView>.instance.leftCancelRotation.alpha < 1)
        {
            SingletonMonoBehavior<uiView>.instance.leftCancelRotation.alpha += Time.deltaTime;
            yield return 0;
        }

        // This loop has no alpha bound: it runs each frame while the trigger is false, with
        // CanvasGroup holding alpha at 0 once it gets there, and ends when the trigger becomes
        // true again.
        while (!SingletonMonoBehavior<circleSlide>.instance.triggerTheRotationCancelLeft())
        {
            SingletonMonoBehavior<uiView>.instance.leftCancelRotation.alpha -= Time.deltaTime;
            yield return 0;
        }
    }

    public IEnumerator showCancelRight()
    {
        // Mirror of showCancelLeft, driven by circleSlide's right cancel trigger and the right
        // hint group.
        while (SingletonMonoBehavior<circleSlide>.instance.triggerTheRotationCancelRight()
               && SingletonMonoBehavior<uiView>.instance.rightCancelRotation.alpha < 1)
        {
            SingletonMonoBehavior<uiView>.instance.rightCancelRotation.alpha += Time.deltaTime;
            yield return 0;
        }

        while (!SingletonMonoBehavior<circleSlide>.instance.triggerTheRotationCancelRight())
        {
            SingletonMonoBehavior<uiView>.instance.rightCancelRotation.alpha -= Time.deltaTime;
            yield return 0;
        }
    }

    public void blackScreenOfRestart()
    {
        // Queues gameScene with no fade of its own: the scene name is stored, the global loading
        // fade starts, then gameStatus becomes Gameover.
        SingletonMonoBehavior<playerSetting>.instance.playerSaveGameData.needPassSceneIndex = "gameScene";
        SingletonMonoBehavior<GlobalCanvasController>.instance.doLoadingFadeIn();
        SingletonMonoBehavior<gameModel>.instance.gameStatus = gameModel.GameStatus.Gameover;
    }

    public void callTestt()
    {
        // testt runs as a coroutine on this component, so it stops if this GameObject is
        // deactivated or destroyed.
        StartCoroutine(testt());
    }

    public IEnumerator fadeToWinPage()
    {
        // Blocks raycasts at once so clicks stop reaching elements behind the win menu during the
        // fade, and leaves interactable as it was; after one frame the menu fades in at
        // Time.deltaTime per frame, about one second.
        SingletonMonoBehavior<uiView>.instance.winMenu.blocksRaycasts = true;

        yield return 0;
        while (SingletonMonoBehavior<uiView>.instance.winMenu.alpha < 1)
        {
            SingletonMonoBehavior<uiView>.instance.winMenu.alpha += Time.deltaTime;
            yield return 0;
        }
    }

    public IEnumerator testt()
    {
        // Blocks raycasts on the win menu, then darkens restartBlackBG only while the win menu is
        // fully opaque; if winMenu.alpha is below 1 after the first frame wait, the loop is
        // skipped and the scene change below happens at once.
        SingletonMonoBehavior<uiView>.instance.winMenu.blocksRaycasts = true;

        yield return 0;
        while (SingletonMonoBehavior<uiView>.instance.winMenu.alpha == 1)
        {
            SingletonMonoBehavior<uiView>.instance.restartBlackBG.alpha += Time.deltaTime;

            yield return 0;

            // CanvasGroup clamps alpha, so the step that passes 1 lands exactly on 1 and ends the
            // fade after about one second.
            if (SingletonMonoBehavior<uiView>.instance.restartBlackBG.alpha == 1)
            {
                break;
            }
        }
        // Same scene change sequence as blackScreenOfRestart, run once the overlay fade has ended
        // or been skipped.
        SingletonMonoBehavior<playerSetting>.instance.playerSaveGameData.needPassSceneIndex = "gameScene";
        SingletonMonoBehavior<GlobalCanvasController>.instance.doLoadingFadeIn();
        SingletonMonoBehavior<gameModel>.instance.gameStatus = gameModel.GameStatus.Gameover;
    }

    public void connectCancelStart()
    {
        // Input is ignored only while a talk fade is running and talkTextIndex has not reached the
        // end of charArray; in every other case it goes on to lockToTalk.
        if ((talkInFadeIn || talkInFadeOut) && SingletonMonoBehavior<uiView>.instance.charArray.Length > SingletonMonoBehavior<uiView>.instance.talkTextIndex)
        {
            return;
        }
        lockToTalk();
    }

    public void lockToTalk()
    {
        // Two-step handling: while the text is still appearing, a call shows all of it and moves
        // talkTextIndex to the end; once finishText is set, a call resets the index to 0 and
        // passes control to specialLevelDirector.OnCancelStart.
        if (!SingletonMonoBehavior<uiView>.instance.finishText)
        {
            SingletonMonoBehavior<uiView>.instance.showUpAllText();
            SingletonMonoBehavior<uiView>.instance.talkTextIndex = SingletonMonoBehavior<uiView>.instance.charArray.Length;
        }
        else
        {
            SingletonMonoBehavior<uiView>.instance.talkTextIndex = 0;
            SingletonMonoBehavior<specialLevelDirector>.instance.OnCancelStart();
        }
    }

    public IEnumerator fadeToLosePage()
    {
        // Unlike fadeToWinPage, this also makes the lose menu interactable before fading it in at
        // Time.deltaTime per frame.
        SingletonMonoBehavior<uiView>.instance.loseMenu.blocksRaycasts = true;
        SingletonMonoBehavior<uiView>.instance.loseMenu.interactable = true;

        yield return 0;
        while (SingletonMonoBehavior<uiView>.instance.loseMenu.alpha < 1)
        {
            SingletonMonoBehavior<uiView>.instance.loseMenu.alpha += Time.deltaTime;
            yield return 0;
        }
    }

    public IEnumerator restartFadeToBlack()
    {
        // Fades the black overlay in at three times frame time, about a third of a second from 0
        // to 1, then holds it for half a second.
        SingletonMonoBehavior<uiView>.instance.restartBlackBG.blocksRaycasts = true;

        yield return 0;
        while (SingletonMonoBehavior<uiView>.instance.restartBlackBG.alpha < 1)
        {
            SingletonMonoBehavior<uiView>.instance.restartBlackBG.alpha += Time.deltaTime * 3f;
            yield return 0;
        }
        yield return new WaitForSeconds(.5f);
        // Each pass waits 0.1 seconds, lowers alpha by one frame's step times 3 and calls
        // SceneManager.LoadScene directly, not through needPassSceneIndex and the loading fade
        // used elsewhere in this class.
        while (SingletonMonoBehavior<uiView>.instance.restartBlackBG.alpha >= 0)
        {
            yield return new WaitForSeconds(.1f);
            SingletonMonoBehavior<uiView>.instance.restartBlackBG.alpha -= Time.deltaTime * 3f;
            SceneManager.LoadScene("gameScene");
            yield return new WaitForSeconds(.1f);
        }
    }

    //-------------------------------------------------------
    //-              FadeIn & FadeOut Function             -
    //-------------------------------------------------------
    public IEnumerator talkFadeIn()
    {
        // The flag and input are set before the half-second delay, so connectCancelStart already
        // treats the fade as running during that wait.
        talkInFadeIn = true;
        SingletonMonoBehavior<uiView>.instance.talkCanvasGp.interactable = true;
        SingletonMonoBehavior<uiView>.instance.talkCanvasGp.blocksRaycasts = true;

        yield return new WaitForSeconds(0.5f);
        // Rate 3 per second: at 60 frames per second each step adds 0.05, so alpha reaches 1 in
        // about 20 frames; on that frame the text animation starts and talkInFadeIn clears.
        while (SingletonMonoBehavior<uiView>.instance.talkCanvasGp.alpha <= 1)
        {
            SingletonMonoBehavior<uiView>.instance.talkCanvasGp.alpha += Time.deltaTime * 3f;
            yield return 0;
            if (SingletonMonoBehavior<uiView>.instance.talkCanvasGp.alpha == 1)
            {
                // talkTextAni is started through uiView rather than here, so its lifetime is tied
                // to that component's object.
                SingletonMonoBehavior<uiView>.instance.StartCoroutine(SingletonMonoBehavior<uiView>.instance
                                                                          .talkTextAni());
                talkInFadeIn = false;
                break;
            }
        }
    }

    public IEnumerator talkFadeOut()
    {
        // Input is switched off before fading so the talk canvas stops catching clicks as soon as
        // the fade-out begins.
        talkInFadeOut = true;
        SingletonMonoBehavior<uiView>.instance.talkCanvasGp.interactable = false;
        SingletonMonoBehavior<uiView>.instance.talkCanvasGp.blocksRaycasts = false;

        yield return 0;
        while (SingletonMonoBehavior<uiView>.instance.talkCanvasGp.alpha >= 0)
        {
            SingletonMonoBehavior<uiView>.instance.talkCanvasGp.alpha -= Time.deltaTime * 3f;
            yield return 0;
            // Clamping holds alpha at 0 once a step passes below it, so this check ends the loop
            // and clears talkInFadeOut.
            if (SingletonMonoBehavior<uiView>.instance.talkCanvasGp.alpha == 0)
            {
                talkInFadeOut = false;
                break;
            }
        }
    }

    public IEnumerator teachingFadeIn()
    {
        // Same shape as the talk fades without a status flag: input on, one frame wait, then alpha
        // up at 3 per second until CanvasGroup clamps it to 1; teachingFadeOut reverses it and
        // removes input first.
        SingletonMonoBehavior<uiView>.instance.teachingCanvasGp.interactable = true;
        SingletonMonoBehavior<uiView>.instance.teachingCanvasGp.blocksRaycasts = true;

        yield return 0;
        while (SingletonMonoBehavior<uiView>.instance.teachingCanvasGp.alpha <= 1)
        {
            SingletonMonoBehavior<uiView>.instance.teachingCanvasGp.alpha += Time.deltaTime * 3f;
            yield return 0;
            if (SingletonMonoBehavior<uiView>.instance.teachingCanvasGp.alpha == 1)
            {
                break;
            }
        }
    }

    public IEnumerator teachingFadeOut()
    {
        SingletonMonoBehavior<uiView>.instance.teachingCanvasGp.interactable = false;
        SingletonMonoBehavior<uiView>.instance.teachingCanvasGp.blocksRaycasts = false;

        yield return 0;
        while (SingletonMonoBehavior<uiView>.instance.teachingCanvasGp.alpha >= 0)
        {
            SingletonMonoBehavior<uiView>.instance.teachingCanvasGp.alpha -= Time.deltaTime * 3f;
            yield return 0;
            if (SingletonMonoBehavior<uiView>.instance.teachingCanvasGp.alpha == 0)
            {
                break;
            }
        }
    }

    public IEnumerator exitfadeIn()
    {
        // The exit panel uses the same three-per-second fade; exitFadeOut reverses it after
        // turning input off.
        SingletonMonoBehavior<uiView>.instance.exitCanvasGp.interactable = true;
        SingletonMonoBehavior<uiView>.instance.exitCanvasGp.blocksRaycasts = true;

        yield return 0;
        while (SingletonMonoBehavior<uiView>.instance.exitCanvasGp.alpha <= 1)
        {
            SingletonMonoBehavior<uiView>.instance.exitCanvasGp.alpha += Time.deltaTime * 3f;
            yield return 0;
            if (SingletonMonoBehavior<uiView>.instance.exitCanvasGp.alpha == 1)
            {
                break;
            }
        }
    }

    public IEnumerator exitFadeOut()
    {
        SingletonMonoBehavior<uiView>.instance.exitCanvasGp.interactable = false;
        SingletonMonoBehavior<uiView>.instance.exitCanvasGp.blocksRaycasts = false;

        yield return 0;
        while (SingletonMonoBehavior<uiView>.instance.exitCanvasGp.alpha >= 0)
        {
            SingletonMonoBehavior<uiView>.instance.exitCanvasGp.alpha -= Time.deltaTime * 3f;
            yield return 0;
            if (SingletonMonoBehavior<uiView>.instance.exitCanvasGp.alpha == 0)
            {
                break;
            }
        }
    }

    public IEnumerator mistakeDifferentHeightPicFadeIn()
    {
        // Fades at 2 per second, about half a second; a left mouse press on any frame stops the
        // loop early and leaves alpha partly raised.
        SingletonMonoBehavior<uiView>.instance.differentHeightPic.interactable = true;
        SingletonMonoBehavior<uiView>.instance.differentHeightPic.blocksRaycasts = true;

        yield return 0;
        while (SingletonMonoBehavior<uiView>.instance.differentHeightPic.alpha <= 1)
        {
            SingletonMonoBehavior<uiView>.instance.differentHeightPic.alpha += Time.deltaTime * 2;
            yield return 0;

            if (Input.GetMouseButtonDown(0)) break;
            if (SingletonMonoBehavior<uiView>.instance.differentHeightPic.alpha == 1)
            {
                break;
            }
        }
    }

    public IEnumerator mistakeDifferentHeightPicFadeOut()
    {
        // Turns input off at once, then lowers alpha at 2 per second until it is clamped to 0.
        SingletonMonoBehavior<uiView>.instance.differentHeightPic.interactable = false;
        SingletonMonoBehavior<uiView>.instance.differentHeightPic.blocksRaycasts = false;

        yield return 0;
        while (SingletonMonoBehavior<uiView>.instance.differentHeightPic.alpha >= 0)
        {
            SingletonMonoBehavior<uiView>.instance.differentHeightPic.alpha -= Time.deltaTime * 2;
            yield return 0;
            if (SingletonMonoBehavior<uiView>.instance.differentHeightPic.alpha == 0)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Fades the text in, holds it 1.5 seconds, then fades it out, all in one coroutine; it never
    /// changes interactable or blocksRaycasts.
    /// </summary>
    public IEnumerator mistakeDifferentHeightTextFadeIn()
    {
        yield return 0;
        while (SingletonMonoBehavior<uiView>.instance.differentHeightText.alpha <= 1)
        {
            SingletonMonoBehavior<uiView>.instance.differentHeightText.alpha += Time.deltaTime * 2;
            yield return 0;
            if (SingletonMonoBehavior<uiView>.instance.differentHeightText.alpha == 1)
            {
                break;
            }
        }

        yield return new WaitForSeconds(1.5f);
        while (SingletonMonoBehavior<uiView>.instance.differentHeightText.alpha >= 0)
        {
            SingletonMonoBehavior<uiView>.instance.differentHeightText.alpha -= Time.deltaTime * 2;
            yield return 0;
            if (SingletonMonoBehavior<uiView>.instance.differentHeightText.alpha == 0)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Like the different-height picture fade but with no mouse-press early exit, so it always runs
    /// until alpha reaches 1.
    /// </summary>
    public IEnumerator mistakeInCirclePicFadeIn()
    {
        SingletonMonoBehavior<uiView>.instance.inCirclePic.interactable = true;
        SingletonMonoBehavior<uiView>.instance.inCirclePic.blocksRaycasts = true;

        yield return 0;
        while (SingletonMonoBehavior<uiView>.instance.inCirclePic.alpha <= 1)
        {
            SingletonMonoBehavior<uiView>.instance.inCirclePic.alpha += Time.deltaTime * 2;
            yield return 0;
            if (SingletonMonoBehavior<uiView>.instance.inCirclePic.alpha == 1)
            {
                break;
            }
        }
    }

    public IEnumerator mistakeInCirclePicFadeOut()
    {
        // Input goes off before the fade so the picture stops catching clicks for the whole
        // fade-out.
        SingletonMonoBehavior<uiView>.instance.inCirclePic.interactable = false;
        SingletonMonoBehavior<uiView>.instance.inCirclePic.blocksRaycasts = false;

        yield return 0;
        while (SingletonMonoBehavior<uiView>.instance.inCirclePic.alpha >= 0)
        {
            SingletonMonoBehavior<uiView>.instance.inCirclePic.alpha -= Time.deltaTime * 2;
            yield return 0;
            if (SingletonMonoBehavior<uiView>.instance.inCirclePic.alpha == 0)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Same fade-in, hold and fade-out sequence as mistakeDifferentHeightTextFadeIn for the
    /// inner-circle text.
    /// </summary>
    public IEnumerator mistakeInCircleTextFadeIn()
    {
        yield return 0;
        while (SingletonMonoBehavior<uiView>.instance.inCircleText.alpha <= 1)
        {
            SingletonMonoBehavior<uiView>.instance.inCircleText.alpha += Time.deltaTime * 2;
            yield return 0;

            // A left press ends only the fade-in; the 1.5-second hold and the fade-out still run.
            if (Input.GetMouseButtonDown(0)) break;
            if (SingletonMonoBehavior<uiView>.instance.inCircleText.alpha == 1)
            {
                break;
            }
        }

        yield return new WaitForSeconds(1.5f);
        while (SingletonMonoBehavior<uiView>.instance.inCircleText.alpha >= 0)
        {
            SingletonMonoBehavior<uiView>.instance.inCircleText.alpha -= Time.deltaTime * 2;
            yield return 0;
            if (SingletonMonoBehavior<uiView>.instance.inCircleText.alpha == 0)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Raises both cancel area pictures together at 3 per second, holds one second, then lowers
    /// them together. Each loop breaks only when both reach the bound, so one that gets there first
    /// stays clamped while the other catches up.
    /// </summary>
    public IEnumerator LRCancelAreaShowAndHide()
    {
        while (SingletonMonoBehavior<uiView>.instance.leftCancelPic.alpha <= 1 && SingletonMonoBehavior<uiView>.instance.rightCanvelPic.alpha <= 1)
        {
            SingletonMonoBehavior<uiView>.instance.leftCancelPic.alpha += Time.deltaTime * 3;
            SingletonMonoBehavior<uiView>.instance.rightCanvelPic.alpha += Time.deltaTime * 3;
            yield return 0;
            if (SingletonMonoBehavior<uiView>.instance.leftCancelPic.alpha == 1 && SingletonMonoBehavior<uiView>.instance.rightCanvelPic.alpha == 1)
            {
                break;
            }
        }

        yield return new WaitForSeconds(1.0f);
        while (SingletonMonoBehavior<uiView>.instance.leftCancelPic.alpha >= 0 && SingletonMonoBehavior<uiView>.instance.rightCanvelPic.alpha >= 0)
        {
            SingletonMonoBehavior<uiView>.instance.leftCancelPic.alpha -= Time.deltaTime * 3;
            SingletonMonoBehavior<uiView>.instance.rightCanvelPic.alpha -= Time.deltaTime * 3;
            yield return 0;
            if (SingletonMonoBehavior<uiView>.instance.leftCancelPic.alpha == 0 && SingletonMonoBehavior<uiView>.instance.rightCanvelPic.alpha == 0)
            {
                break;
            }
        }
    }
}
