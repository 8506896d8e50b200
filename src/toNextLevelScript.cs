/*
 * Advances the level in the shared save data and holds lastTimeLevelIndex, which the level-select
 * screen reads and resets to -1.
 */
using UnityEngine;

public class toNextLevelScript : SingletonMonoBehavior<toNextLevelScript>
{

    public int nextLevelNum;
    public int lastTimeLevelIndex;
    void Start()
    {

    }

    void Update()
    {

    }

    public void goToTheNextLevel()
    {
        SingletonMonoBehavior<playerSetting>.instance.playerSaveGameData.currentLevel++;
        // maxLevel never drops: moving from level 4 to 5 with maxLevel 7 keeps it at 7.
        SingletonMonoBehavior<playerSetting>.instance.playerSaveGameData.maxLevel = Mathf.Max(SingletonMonoBehavior<playerSetting>.instance.playerSaveGameData.maxLevel, SingletonMonoBehavior<playerSetting>.instance.playerSaveGameData.currentLevel);
    }


    public void nextLevelLock()
    {

    }
}
