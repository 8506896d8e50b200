/*
 * Forwards UI button and game events to the uiModel, uiAchievementScript, uiSettingScript and
 * buttonAnimationScript singletons, and starts their fade coroutines on this component. It also
 * runs the dialogue box's typewriter effect itself. A line of dialogue flows from writeTalkText to
 * talkTextAniIn to talkTextAni, and showUpAllText is the skip path; finishText reports whether the
 * whole line is shown. Menu handlers read the settings canvas alpha to tell open from closed, so a
 * fade has to finish before the next press is acted on. Scene changes go through openLoadingFade,
 * which stores the target scene in the save data before the global loading fade starts.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using BeautifyEffect;
using Facebook.Unity;
using Random = UnityEngine.Random;

public class uiView : SingletonMonoBehavior<uiView>
{

    public int roundNum;

    public CanvasGroup achievementCanvasGp;

    public CanvasGroup settingCanvasGp;

    public CanvasGroup restartBlackBG;

    public GameObject winMenuDrop;
    public CanvasGroup winMenu;

    public CanvasGroup loseMenu;

    public CanvasGroup leftCancelRotation;

    public CanvasGroup rightCancelRotation;

    public CanvasGroup talkCanvasGp;
    public CanvasGroup teachingCanvasGp;
    public CanvasGroup exitCanvasGp;

    public CanvasGroup differentHeightPic;
    public CanvasGroup differentHeightText;

    public CanvasGroup inCirclePic;
    public CanvasGroup inCircleText;

    public GameObject teachTouch;
    public GameObject teachRotate;
    public GameObject teachPull;

    public CanvasGroup leftCancelPic;
    public CanvasGroup rightCanvelPic;

    public Text talkByText;
    public Text talkText;
    public Text teachingText;

    public Animator settingButton;

    public Animator restartButton;

    public Animator achievementButton;

    public GameObject soundOn;

    public GameObject SoundOff;

    public GameObject tutorialTextBack;

    public Vector2 dropDownWinMenu = new Vector2(0, 0);

    public Image achievementButtonBlock;

    public bool isTalkIn;

    public float currentTime = 1.0f;

    public bool isOpenAchievementMenu;

    public bool isOpenSettingMenu;

    /// <summary>
    /// Typewriter state: charArray holds the line being revealed, totalText holds the same line as
    /// a string for skipping, and talkTextIndex is the next character to append.
    /// </summary>
    [HideInInspector]public char[] charArray = null;
    public string totalText;
    [HideInInspector]public int talkTextIndex;

    /// <summary>
    /// Set to false when a line starts, and to true once every character is shown or the line is
    /// skipped.
    /// </summary>
    public bool finishText;

    /// <summary>
    /// Holds the last pressFrom value passed to gameEndAnimatorTrigger.
    /// </summary>
    public int buttonPressFrom;

    public bool finishAniEventDoOnce;

    private void Start()
    {
        // The label shows nothing until a line is written through writeTalkText.
        talkText.text = string.Empty;
    }

    public void Update()
    {
        // Called every frame, including the frames in which the typewriter appends characters.
        SingletonMonoBehavior<uiModel>.instance.changeTalkTextBackLength();
    }

    public void viewUpdate()
    {

    }

    public void cancelTheLeft()
    {
        // Unity's object check returns early when the canvas group is unassigned or destroyed, so
        // the uiModel coroutine never starts without it.
        if (!leftCancelRotation)
        {
            return;
        }

        // The coroutine runs on this component rather than on uiModel, so it stops if this object
        // is disabled or destroyed; the same holds for every StartCoroutine call below.
        StartCoroutine(SingletonMonoBehavior<uiModel>.instance.showCancelLeft());
    }
    public void cancelTheRight()
    {
        if (!rightCancelRotation)
        {
            return;
        }
        StartCoroutine(SingletonMonoBehavior<uiModel>.instance.showCancelRight());
    }

    // 淡入淡出
    public void achievementFadeIn()
    {
        StartCoroutine(SingletonMonoBehavior<uiAchievementScript>.instance.FadeInAchievementGroup());
        SingletonMonoBehavior<audioEffectScript>.instance.playButtonSound();
    }

    public void achievementFadeOut()
    {
        StartCoroutine(SingletonMonoBehavior<uiAchievementScript>.instance.FadeOutAchievementGroup());
        SingletonMonoBehavior<audioEffectScript>.instance.playButtonSound();
    }

    public void winStatus()
    {
        StartCoroutine(SingletonMonoBehavior<uiModel>.instance.fadeToWinPage());
    }

    public void loseStatus()
    {
        StartCoroutine(SingletonMonoBehavior<uiModel>.instance.fadeToLosePage());
    }

    public void winFadeOut()
    {
        // Raycast blocking is turned off first, so the win menu stops taking presses at once. The
        // loop sets alpha to 0 only when the menu is fully opaque and runs at most once; a partly
        // faded menu keeps its alpha.
        SingletonMonoBehavior<uiView>.instance.winMenu.blocksRaycasts = false;
        while (SingletonMonoBehavior<uiView>.instance.winMenu.alpha >= 1)
        {
            SingletonMonoBehavior<uiView>.instance.winMenu.alpha = 0;
        }

    }

    public void settingFadeIn()
    {
        // Acts only when the menu is fully hidden (alpha exactly 0). A press during a fade does
        // nothing, not even the sound.
        if (SingletonMonoBehavior<uiView>.instance.settingCanvasGp.alpha == 0)
        {
            StartCoroutine(SingletonMonoBehavior<uiSettingScript>.instance.FadeInSettingGroup());
            SingletonMonoBehavior<audioEffectScript>.instance.playButtonSound();
        }
    }

    public void settingFadeOut()
    {
        // Mirror of settingFadeIn: only a fully shown menu (alpha exactly 1) starts fading out.
        if (SingletonMonoBehavior<uiView>.instance.settingCanvasGp.alpha == 1)
        {
            StartCoroutine(SingletonMonoBehavior<uiSettingScript>.instance.FadeOutSettingGroup());
            SingletonMonoBehavior<audioEffectScript>.instance.playButtonSound();
        }
    }

    public void talkTextAniIn()
    {
        // Reads the line back from the label, so the text must already be in talkText before this
        // call, as writeTalkText does.
        charArray = talkText.text.ToCharArray();
        totalText = talkText.text;
        talkText.text = string.Empty;
        talkTextIndex = 0;
        finishText = false;
        // The reveal starts only when the dialogue box is fully visible. Otherwise the label stays
        // empty and finishText stays false until showUpAllText is called.
        if (talkCanvasGp.alpha ==1)
        {
            StartCoroutine(talkTextAni());
        }
        
    }

    public IEnumerator talkTextAni()
    {
        yield return null;

        while (charArray.Length > talkTextIndex)
        {
            // Each character waits 0.01 to 0.04 seconds, so a 100-character line takes about 1 to
            // 4 seconds after the first frame.
            yield return new WaitForSeconds(Random.Range(0.01f, .04f));
            // Checked again after the wait, because talkTextIndex and charArray are public and can
            // change while the coroutine is suspended.
            if (talkTextIndex >= charArray.Length)
            {
                break;
            }
            talkText.text += charArray[talkTextIndex];

            talkTextIndex++;
        }

        finishText = true;
    }

    public void showUpAllText()
    {
        // Puts the whole stored line in the label at once.
        talkText.text = totalText;
        finishText = true;
    }

    public void pressToCloseTalk()
    {
        triggerTalkOut();
    }

    /// <summary>
    /// isTalkIn records whether the dialogue box was last told to open or close, not whether its
    /// fade has finished.
    /// </summary>
    public void triggerTalkIn()
    {
        isTalkIn = true;
        StartCoroutine(SingletonMonoBehavior<uiModel>.instance.talkFadeIn());
    }

    public void writeTalkText(string text)
    {
        talkText.text = text;
        talkTextAniIn();
    }


    public void triggerTalkOut()
    {
        isTalkIn = false;
        StartCoroutine(SingletonMonoBehavior<uiModel>.instance.talkFadeOut());
    }

    public void triggerTeachingIn()
    {
        StartCoroutine(SingletonMonoBehavior<uiModel>.instance.teachingFadeIn());
    }


    public void triggerTeachingOut()
    {
        StartCoroutine(SingletonMonoBehavior<uiModel>.instance.teachingFadeOut());
    }

    public void triggerExitIn()
    {
        StartCoroutine(SingletonMonoBehavior<uiModel>.instance.exitfadeIn());
    }

    public void triggerExitOut()
    {
        StartCoroutine(SingletonMonoBehavior<uiModel>.instance.exitFadeOut());
    }

    public void triggerDifferentHeightPicFadeIn()
    {
        // The lock is set before the fade coroutine is started.
        SingletonMonoBehavior<uiModel>.instance.lockMistakeDifHeight = true;
        StartCoroutine(SingletonMonoBehavior<uiModel>.instance.mistakeDifferentHeightPicFadeIn());
    }

    public void triggerDifferentHeightPicFadeOut()
    {
        StartCoroutine(SingletonMonoBehavior<uiModel>.instance.mistakeDifferentHeightPicFadeOut());
    }

    public void triggerDifferentHeightTextFadeIn()
    {
        StartCoroutine(SingletonMonoBehavior<uiModel>.instance.mistakeDifferentHeightTextFadeIn());
    }

    public void triggerInCirclePicFadeIn()
    {
        StartCoroutine(SingletonMonoBehavior<uiModel>.instance.mistakeInCirclePicFadeIn());
    }

    public void triggerInCirclePicFadeOut()
    {
        StartCoroutine(SingletonMonoBehavior<uiModel>.instance.mistakeInCirclePicFadeOut());
    }

    public void triggerInCircleTextFadeIn()
    {
        StartCoroutine(SingletonMonoBehavior<uiModel>.instance.mistakeInCircleTextFadeIn());
    }

    public void triggerLRCancelArea()
    {
        StartCoroutine(SingletonMonoBehavior<uiModel>.instance.LRCancelAreaShowAndHide());
    }


    public void gameEndAnimatorTrigger(int pressFrom)
    {
        // Locks the achievement script's button animation and keeps pressFrom in buttonPressFrom.
        SingletonMonoBehavior<uiAchievementScript>.instance.lockButtonAni = true;
        buttonPressFrom = pressFrom;
    }

    public void toGameScene()
    {
        openLoadingFade("gameScene");
    }

    /// <summary>
    /// Loads the same scene as toGameScene, plus the button sound.
    /// </summary>
    public void toNextLevel()
    {
        openLoadingFade("gameScene");
        SingletonMonoBehavior<audioEffectScript>.instance.playButtonSound();
    }

    public void UIachievementOpen()
    {
        // Enlarges the achievement button and hides the setting and restart buttons;
        // UIachievementOff brings all three back.
        SingletonMonoBehavior<buttonAnimationScript>.instance.isClickCurrentButtonScaleUp(achievementButton);
        SingletonMonoBehavior<buttonAnimationScript>.instance.hideWhenOpenAchievement(settingButton);
        SingletonMonoBehavior<buttonAnimationScript>.instance.hideWhenOpenAchievement(restartButton);
    }

    public void UIachievementOff()
    {
        SingletonMonoBehavior<buttonAnimationScript>.instance.showTheAchievement(achievementButton);
        SingletonMonoBehavior<buttonAnimationScript>.instance.showTheAchievement(settingButton);
        SingletonMonoBehavior<buttonAnimationScript>.instance.showTheAchievement(restartButton);
        SingletonMonoBehavior<audioEffectScript>.instance.playButtonSound();
    }

    public void UIrestart()
    {
        SingletonMonoBehavior<buttonAnimationScript>.instance.isClickCurrentButtonScaleUp(restartButton);
        SingletonMonoBehavior<audioEffectScript>.instance.playButtonSound();
    }

    public void UIsetting()
    {
        // An alpha at or below 0 means the settings menu is closed, so this press opens it. Any
        // other alpha, including one mid-fade, restores all three buttons.
        if (SingletonMonoBehavior<uiView>.instance.settingCanvasGp.alpha <= 0)
        {
            SingletonMonoBehavior<buttonAnimationScript>.instance.isClickCurrentButtonScaleUp(settingButton);
            SingletonMonoBehavior<buttonAnimationScript>.instance.hideWhenOpenAchievement(achievementButton);
            SingletonMonoBehavior<buttonAnimationScript>.instance.hideWhenOpenAchievement(restartButton);
            SingletonMonoBehavior<audioEffectScript>.instance.playButtonSound();
        }
        else
        {
            SingletonMonoBehavior<buttonAnimationScript>.instance.showTheAchievement(settingButton);
            SingletonMonoBehavior<buttonAnimationScript>.instance.showTheAchievement(achievementButton);
            SingletonMonoBehavior<buttonAnimationScript>.instance.showTheAchievement(restartButton);
            SingletonMonoBehavior<audioEffectScript>.instance.playButtonSound();
        }
    }

    public void openLoadingFade(string sceneString)
    {
        // tipsTextController.getTips compares this value with "gameScene", so it is stored before
        // the loading fade begins.
        SingletonMonoBehavior<playerSetting>.instance.playerSaveGameData.needPassSceneIndex = sceneString;

        SingletonMonoBehavior<GlobalCanvasController>.instance.doLoadingFadeIn();

        SingletonMonoBehavior<gameModel>.instance.gameStatus = gameModel.GameStatus.Gameover;
    }
}
