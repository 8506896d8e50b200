/*
 * Persists one saveGameData record as LitJson text in a single file under the app's persistent
 * data path. Save overwrites the whole file and clearSave empties it. Load returns a default
 * object when the file is absent.
 */
using UnityEngine;
using System.IO;
using LitJson;

[System.Serializable]
public class saveGameData
{
    public string playerName;
    public int currentLevel;
    public int nowLevel;
    public bool musicToogle;
    public int maxLevel;
    public string needPassSceneIndex;
    public levelSaveData[] levelSaveArray;
}

[System.Serializable]
public class levelSaveData
{
    public bool[] achievementCompletedstatement;
    public double bestTime;
    public int bestLeastRound;
}

public static class saveLoadManager
{
    /// <summary>
    /// Set once when the class is first used, so every method shares the same file.
    /// </summary>
    static string path = Application.persistentDataPath + "/playerData.txt";

    public static void Save(saveGameData saveGame)
    {
        string jsonString = JsonMapper.ToJson(saveGame);
        // Write JSON to file.
        File.WriteAllText(path, jsonString);
    }
    public static void clearSave()
    {
        string jsonString = string.Empty;//.Empty read for the string "";
        File.WriteAllText(path, jsonString);
    }

    public static saveGameData Load()
    {
        if (!File.Exists(path))
        {
            return new saveGameData();
        }

        // A file emptied by clearSave still exists, so it reaches the JSON parser instead of the
        // default branch.
        string jsonString = File.ReadAllText(path);
        return JsonMapper.ToObject<saveGameData>(jsonString);
    }
}
