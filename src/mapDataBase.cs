/*
 * Loads every GameObject prefab under Resources/Prefabs/<fileName>/ into an array on Start. It
 * then serves maps by index, along with their mapEditorData component and achievement lists.
 * playerSetting.instance.init runs right after loading.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// this script is manage mapEditorData with loading each mapEditorData In order to get mapData objectInfo.
/// </summary>
public class mapDataBase : SingletonMonoBehavior<mapDataBase> {
    [SerializeField]
    private string fileName;
    
    [SerializeField]
    private GameObject[] dataBase;
    
    private string loadPath;

    public void Start() {
        init();
        playerSetting.instance.init();
    }

    void init() {
        initDataBase();
    }

    /// <summary>
    /// load all mapEditorData
    /// </summary>
    void initDataBase() {
        // An empty fileName skips loading and leaves dataBase as set in the Inspector.
        if (fileName == string.Empty) {
            return;
        }
        loadPath = "Prefabs/" + fileName + "/";
        // The loaded array replaces the serialized one entirely, and its order is whatever
        // Resources.LoadAll returns.
        dataBase = Resources.LoadAll<GameObject>(loadPath);
    }

    /// <returns>mapEditorData</returns>
    public GameObject getMap(int level) {
        // level is a zero-based index and must be below getMapCount(); an out-of-range value
        // throws IndexOutOfRangeException.
        return dataBase[level];
    }

    /// <returns>map total</returns>
    public int getMapCount() {
        return dataBase.Length;
    }

    public mapEditorData getMapEditorData(int level) {
        // Each prefab must carry a mapEditorData component for this and both achievement getters
        // to work.
        return getMap(level).GetComponent<mapEditorData>();
    }

    public List<AchievementName> getLevelAchievements(int level) {
        return getMapEditorData(level).levelAchievementInit.achievements;
    }
    
    public int getLevelAchievementsCount(int level) {
        return getMapEditorData(level).levelAchievementInit.achievements.Count;
    }
}
