/*
 * Holds the player's save data and keeps it in step with the level data. init loads from
 * saveLoadManager, then creates any missing save object and builds per-level arrays sized by
 * mapDataBase. The record methods update the entry for currentLevel, treating 0 as not yet set.
 * savePlayerData writes the whole object back.
 */
using Facebook.Unity;
using UnityEngine;

public class playerSetting : god<playerSetting>
{
    [Header("玩家設定  包括各種玩家能自己設定的物件和記錄玩家過關數")]
    public saveGameData playerSaveGameData;

    /// <summary>
    /// Loading comes first. When it yields null, a fresh object is built; an existing
    /// levelSaveArray is kept as is.
    /// </summary>
    public void init()
    {
        loadPlayerData();
        if (playerSaveGameData == null)
        {
            playerSaveGameData = new saveGameData();
        }
        if (playerSaveGameData.levelSaveArray == null)
        {
            playerSaveGameData.levelSaveArray = new levelSaveData[SingletonMonoBehavior<mapDataBase>.instance.getMapCount()];
            for (int i = 0; i < playerSaveGameData.levelSaveArray.Length; i++)
            {
                playerSaveGameData.levelSaveArray[i] = new levelSaveData();
                levelSaveData levelData = this.playerSaveGameData.levelSaveArray[i];
                levelData.achievementCompletedstatement = new bool[SingletonMonoBehavior<mapDataBase>.instance.getLevelAchievementsCount(i)];
            }
        }
    }

    /// <summary>
    /// Keeps the shortest time in milliseconds. A best of 0 counts as unset, so the first clear is
    /// stored; a best of 5000 and a run of 4200 give 4200.
    /// </summary>
    public void recordTime()
    {
        levelSaveData lsd = playerSaveGameData.levelSaveArray[playerSaveGameData.currentLevel];
        if (lsd.bestTime == 0f || lsd.bestTime > SingletonMonoBehavior<gameModel>.instance.TimePass.TotalMilliseconds)
        {
            lsd.bestTime = SingletonMonoBehavior<gameModel>.instance.TimePass.TotalMilliseconds;
        }
    }

    /// <summary>
    /// Applies the same rule to rounds, so fewer rounds replace the stored value.
    /// </summary>
    public void recordLeastRound()
    {
        levelSaveData lsd = playerSaveGameData.levelSaveArray[playerSaveGameData.currentLevel];
        if (lsd.bestLeastRound == 0 || lsd.bestLeastRound > SingletonMonoBehavior<gameModel>.instance.rounds)
        {
            lsd.bestLeastRound = SingletonMonoBehavior<gameModel>.instance.rounds;
        }
    }

    /// <summary>
    /// Only turns flags from false to true, so an unlocked achievement stays unlocked; save index
    /// idx is filled from gameModel.ListAchievements index idx.
    /// </summary>
    public void recordAchievement()
    {
        // Returns when no gameModel exists in the scene.
        if (!SingletonMonoBehavior<gameModel>.instance)
        {
            return;
        }

        for (int idx = 0; idx < playerSaveGameData.levelSaveArray[playerSaveGameData.currentLevel].achievementCompletedstatement.Length; idx++)
        {
            if(playerSaveGameData.levelSaveArray[playerSaveGameData.currentLevel].achievementCompletedstatement[idx]  == false){
                playerSaveGameData.levelSaveArray[playerSaveGameData.currentLevel].achievementCompletedstatement[idx] = SingletonMonoBehavior<gameModel>.instance.ListAchievements[idx].isDone;
            }
        }
    }

    /// <summary>
    /// Marks 99 as the maximum and current level and every achievement as complete, then saves.
    /// </summary>
    public void cheatAllCompletedSave()
    {
        playerSaveGameData.maxLevel = 99;
        playerSaveGameData.nowLevel = 99;
        playerSaveGameData.playerName = "cheatSave";
        for (int i = 0; i < playerSaveGameData.levelSaveArray.Length; i++)
        {
            for (int j = 0; j < playerSaveGameData.levelSaveArray[i].achievementCompletedstatement.Length; j++)
            {
                if(playerSaveGameData.levelSaveArray[i].achievementCompletedstatement[j] == false)
                    playerSaveGameData.levelSaveArray[i].achievementCompletedstatement[j] = true;
            }
        }
        savePlayerData();
    }


    /// <summary>
    /// Prints the first achievement flag of nowLevel.
    /// </summary>
    public void storeTheAchievementToLevelSelect(){
        print(playerSaveGameData.levelSaveArray[playerSaveGameData.nowLevel].achievementCompletedstatement[0]);
    }

    public void savePlayerData()
    {
        saveLoadManager.Save(playerSaveGameData);
    }

    public void loadPlayerData()
    {
        playerSaveGameData = saveLoadManager.Load();
    }
}
