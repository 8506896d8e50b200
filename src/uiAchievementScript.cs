/*
 * Shows in-game achievement badges from gameModel.instance.ListAchievements. Start activates one
 * of two badge panels by currentLevel. While dropUpdate is true, Update activates earned star
 * objects every frame until dropLock clears it. pressButtonRefresh fires "Trigger" on earned
 * stars' Animators, and the two coroutines fade uiView's achievement CanvasGroup while switching
 * whether the panel or the button beneath takes clicks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Animations;
using UnityEngine.UI;

public class uiAchievementScript : SingletonMonoBehavior<uiAchievementScript>
{

    public List<achievementSave> achievementSave;
    //兩個成就獎章
    //所有成就獎章可以在這邊整理！
    public GameObject clearPic;
    public GameObject lv1to2Achievenemt;
    public GameObject lv3to9Achievement;
    public GameObject starDestinationClearLv1;
    public GameObject starDestinationClearLv3;
    public GameObject starInRoundClear;
    public bool lockButtonAni;
    public bool dropUpdate;
    void Start()
    {
        achievementAtGame();
    }

    void Update()
    {
        dropDownLock();

    }

    public void dropDownLock()
    {
        if (dropUpdate)
        {
            // Here levels up to 3 use the level-1 destination star; achievementLock uses below 2
            // and achievementAtGame uses up to 1.
            if (playerSetting.instance.playerSaveGameData.currentLevel <= 3)
            {
                lv1And2AchievementFinished();
            }
            else
            {
                lv3toAboveAchievementFinished();
            }
        }
    }

    public void dropLock()
    {
        dropUpdate = false;
    }



    public void achievementAtGame()
    {
        // Level 0 or 1 activates the first panel, 2 and above the other; neither panel is ever
        // deactivated here.
        if (playerSetting.instance.playerSaveGameData.currentLevel <= 1)
        {
            lv1to2Achievenemt.SetActive(true);

        }
        else
        {
            lv3to9Achievement.SetActive(true);

        }
    }

    public void achievementLock()
    {
        if (playerSetting.instance.playerSaveGameData.currentLevel < 2)
        {
            lv1And2AchievementFinished();
        }
        else
        {
            lv3toAboveAchievementFinished();
        }
    }

    public void lv1And2AchievementFinished()
    {
        // Reads ListAchievements[0], so the list needs at least one entry.
        if (gameModel.instance.ListAchievements[0].isDone)
        {
            starDestinationClearLv1.SetActive(true);
        }

    }

    public void lv3toAboveAchievementFinished()
    {
        if (gameModel.instance.ListAchievements[0].isDone)
        {
            starDestinationClearLv3.SetActive(true);
        }

        // The round-clear star is always activated; if achievement 1 is not done its Animator is
        // frozen at speed 0, and otherwise its speed is left unchanged. Needs at least two
        // entries.
        if (!gameModel.instance.ListAchievements[1].isDone)
        {
            starInRoundClear.SetActive(true);
            starInRoundClear.GetComponent<Animator>().speed = 0f;
        }
        else
        {
            starInRoundClear.SetActive(true);
        }

    }
    //觸發重設成就按鈕的方法

    public void pressButtonRefresh()
    {
        // Up to level 2 only the level-1 destination star can trigger. The destination stars also
        // need lockButtonAni, but the round-clear star triggers whenever achievement 1 is done.
        if (playerSetting.instance.playerSaveGameData.currentLevel <= 2)
        {
            if (lockButtonAni && gameModel.instance.ListAchievements[0].isDone)
            {
                starDestinationClearLv1.GetComponent<Animator>().SetTrigger("Trigger");
            }
        }
        else
        {
            if (lockButtonAni && gameModel.instance.ListAchievements[0].isDone && playerSetting.instance.playerSaveGameData.currentLevel > 2)
            {
                starDestinationClearLv3.GetComponent<Animator>().SetTrigger("Trigger");
            }

            if (gameModel.instance.ListAchievements[1].isDone)
            {
                starInRoundClear.GetComponent<Animator>().SetTrigger("Trigger");
            }

        }
    }
    //彈出畫面並讓下層無法被按
    public IEnumerator FadeInAchievementGroup()
    {
        // Input flags switch before the fade, so the panel takes clicks and the button underneath
        // stops taking them at once.
        uiView.instance.isOpenAchievementMenu = true;
        uiView.instance.achievementCanvasGp.blocksRaycasts = true;
        uiView.instance.achievementCanvasGp.interactable = true;
        uiView.instance.achievementButtonBlock.raycastTarget = false;

        yield return 0;
        // Fades only from exactly 0, adding twice deltaTime per frame, which takes about half a
        // second.
        if (uiView.instance.achievementCanvasGp.alpha == 0)
        {
            while (uiView.instance.achievementCanvasGp.alpha < 1)
            {
                uiView.instance.achievementCanvasGp.alpha = (uiView.instance.achievementCanvasGp.alpha += Time.deltaTime * 2f);

                yield return 0;

            }
        }

    }

    //關掉彈出畫面恢復正常按下層與下層按鈕
    public IEnumerator FadeOutAchievementGroup()
    {
        // Input goes back to the button underneath before the panel starts fading out.
        uiView.instance.isOpenAchievementMenu = false;
        uiView.instance.achievementCanvasGp.blocksRaycasts = false;
        uiView.instance.achievementCanvasGp.interactable = false;
        uiView.instance.achievementButtonBlock.raycastTarget = true;
        yield return 0;
        // Fades only from exactly 1, removing twice deltaTime each step after waiting for the end
        // of the frame.
        if (uiView.instance.achievementCanvasGp.alpha == 1)
        {
            while (uiView.instance.achievementCanvasGp.alpha > 0)
            {
                uiView.instance.achievementCanvasGp.alpha = (uiView.instance.achievementCanvasGp.alpha -= Time.deltaTime * 2f);

                yield return new WaitForEndOfFrame();
            }
        }

    }

}
