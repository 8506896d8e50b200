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
        SingletonMonoBehavior<playerSetting>.instance.playerSaveGameData.maxLevel++;
    }


    public void nextLevelLock()
    {

    }
}
