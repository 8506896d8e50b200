/*
 * Picks the loading-screen line. On the first load into the game scene it returns a fixed first
 * tip; after that it returns a random tip or story entry unlocked by the player's level, with no
 * repeats until every unlocked entry has been shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// One tip or story entry; loaded marks it as shown in the current cycle.
/// </summary>
[System.Serializable]
public class tipsText
{
    public string tips;
    public int levelShowUp;
    public bool loaded;
}
public class tipsTextController : SingletonMonoBehavior<tipsTextController>
{
    [SerializeField]
    private Text tipsTextUI;
    [SerializeField]
    private string firstTips;
    [SerializeField]
    private tipsText[] tipsArray;
    [SerializeField]
    private tipsText[] storyArray;

    private bool firstLoad = true;
    private string LastTimeLoadedString = string.Empty;
    public void updateTipsTextUI()
    {
        tipsTextUI.text = getTips();
    }

    public string getTips()
    {
        if (firstLoad)
        {
            // firstLoad is cleared only when the target scene is gameScene, so loads to other
            // scenes keep the first tip waiting.
            if (SingletonMonoBehavior<playerSetting>.instance.playerSaveGameData.needPassSceneIndex == "gameScene")
            {
                firstLoad = false;
                return firstTips;
            }
        }
        int currentLevel = SingletonMonoBehavior<playerSetting>.instance.playerSaveGameData.currentLevel;
        List<string> canLoadArray = new List<string>();

        // An entry is a candidate when the player's level is at least levelShowUp and the entry
        // has not been shown yet.
        foreach (tipsText i in tipsArray)
        {
            if (currentLevel >= i.levelShowUp)
            {
                if (i.loaded == false)
                {
                    canLoadArray.Add(i.tips);
                }
            }
        }

        foreach (tipsText i in storyArray)
        {
            if (currentLevel >= i.levelShowUp)
            {
                if (i.loaded == false)
                {
                    canLoadArray.Add(i.tips);
                }
            }
        }

        if (canLoadArray.Count > 0)
        {
            string newText = canLoadArray[Random.Range(0, canLoadArray.Count)];


            // Only the first entry in each array whose text matches is marked.
            foreach (tipsText i in tipsArray)
            {
                if (newText == i.tips)
                {
                    i.loaded = true;
                    break;
                }
            }

            foreach (tipsText i in storyArray)
            {
                if (newText == i.tips)
                {
                    i.loaded = true;
                    break;
                }
            }

            return LastTimeLoadedString = newText;
        }


        else
        {
            // With no candidates left, all flags are cleared and the search runs again; for
            // example, with two level-0 tips the third call resets and picks afresh. If no flag
            // had been set, nothing is eligible, so the last returned text is repeated instead of
            // recursing.
            bool anyReset = false;

            foreach (tipsText i in tipsArray)
            {
                anyReset |= i.loaded;
                i.loaded = false;

            }

            foreach (tipsText i in storyArray)
            {
                anyReset |= i.loaded;
                i.loaded = false;

            }

            if (!anyReset)
            {
                return LastTimeLoadedString;
            }

            return getTips();
        }

    }



}
