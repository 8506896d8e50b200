// The example's levels: each plain-text file in levels/ becomes a level prefab under "Prefabs/levels/", built by the
// game's own MapGenScript.genTheMap and then given the extra cells, markers and settings the file asks for.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Levels
{
    static readonly Dictionary<string, Type> markerComponents = new Dictionary<string, Type>
    {
        { "StartPoint", null }, { "npcPoint", null }, { "npcPaganPoint", null }, { "minecartPoint", null },
        { "keyPoint", typeof(keyBox) }, { "portalPoint", typeof(portalBox) }, { "elevatorPoint", typeof(elevatorBox) },
        { "FillPoint", typeof(FillBox) }, { "dynamicFillPoint", typeof(dynamicFillBox) }, { "dynamicOnceFillPoint", typeof(dynamicOnceFillBox) },
        { "turnDirPoint", typeof(turnDirBox) }, { "heightChangeMarkPoint", typeof(heightChangeMarkBox) },
        { "fallenDownPoint", typeof(fallenDownBox) }, { "arrowPoint", typeof(arrowShooterBox) }, { "testPoint", typeof(testBox) },
    };

    public static string Folder => Path.Combine(AppContext.BaseDirectory, "levels");

    /// <summary>
    /// Builds and registers every level file of the folder, in name order. The map editor's own prints stay out of the
    /// output, as they would when its prefabs were made in the editor; a file that genTheMap refuses is left out, and
    /// its name and genTheMap's error are printed.
    /// </summary>
    public static void Register(string folder)
    {
        TextWriter output = Console.Out;
        try
        {
            foreach (string file in Directory.GetFiles(folder, "*.txt").OrderBy(f => f, StringComparer.Ordinal))
            {
                var log = new StringWriter();
                Console.SetOut(log);
                GameObject level = Build(File.ReadAllLines(file));
                if (!level)
                {
                    output.Write("level file " + Path.GetFileName(file) + " refused by genTheMap:\n" + log);
                    continue;
                }
                level.name = Path.GetFileNameWithoutExtension(file);
                Engine.RegisterResource("Prefabs/levels/" + level.name, level);
            }
        }
        finally
        {
            Console.SetOut(output);
        }
    }

    /// <summary>
    /// Runs genTheMap in an editor set-up of its own, then applies the file's other lines to the new map; null when
    /// genTheMap refuses the settings.
    /// </summary>
    public static GameObject Build(string[] lines)
    {
        List<string[]> settings = lines.Select(l => l.Split('#')[0].Split((char[])null, StringSplitOptions.RemoveEmptyEntries)).Where(w => w.Length > 0).ToList();
        GameObject editor = Assets.Node("map editor");
        editor.AddComponent<gameController>();
        editor.AddComponent<gameModel>();
        editor.AddComponent<mapdata>();
        editor.AddComponent<circleSlide>();
        editor.AddComponent<blockFactory>();
        raycastHeight heights = editor.AddComponent<raycastHeight>();
        Assets.Set(heights, "maxHeight", 10);
        Assets.Set(heights, "HowHighEachLayer", 1);
        boxMeshBase meshes = editor.AddComponent<boxMeshBase>();
        meshes.rollFloorMeshlList.AddRange(Assets.rollFloor);
        meshes.cameraPrefabList.AddRange(Assets.cameraRig);
        MapGenScript gen = editor.AddComponent<MapGenScript>();
        gen.shadow = Assets.shadow;
        foreach (string[] words in settings.Where(w => w.Length == 2 && typeof(MapGenScript).GetField(w[0]) != null))
            Assets.Set(gen, words[0], words[1]);
        gen.genTheMap();

        GameObject map = mapdata.instance.usingMap;
        if (!map)
        {
            Destroy(editor);
            return null;
        }
        mapEditorData data = map.GetComponent<mapEditorData>();
        foreach (string[] words in settings)
        {
            if (words[0] == "cell")
                AddCell(data, int.Parse(words[1]), int.Parse(words[2]), int.Parse(words[3]));
            else if (markerComponents.ContainsKey(words[0]))
                AddMarker(data, words);
            else if (words[0] == "rockdown")
                AddRock(data, int.Parse(words[1]), int.Parse(words[2]));
            else if (words[0] == "achievements")
                data.levelAchievementInit.achievements.AddRange(words.Skip(1).Select(a => (AchievementName)Enum.Parse(typeof(AchievementName), a)));
            else if (typeof(MapGenScript).GetField(words[0]) == null)
                Assets.Set(data, words[0], words[1]);
        }
        AddBottomGear(map);
        Destroy(editor);
        return map;
    }

    static void Destroy(GameObject editor)
    {
        foreach (MonoBehaviour behaviour in editor.GetComponents<MonoBehaviour>()) behaviour.enabled = false;
        UnityEngine.Object.Destroy(editor);
    }

    static Transform Block(mapEditorData data, int roll, int index) { return data.blockList[roll].blockList[index].parent; }

    static void AddCell(mapEditorData data, int roll, int index, int height)
    {
        GameObject cell = UnityEngine.Object.Instantiate(Assets.rollFloor[roll], Block(data, roll, index));
        cell.transform.localPosition = new Vector3(0, height, 0);
        cell.transform.localRotation = Quaternion.identity;
    }

    static int Top(Transform block)
    {
        int top = 0;
        foreach (Transform child in block)
            if (child.GetComponent<boxClass>()) top = Math.Max(top, Mathf.RoundToInt(child.localPosition.y));
        return top;
    }

    /// <summary>
    /// The gears under the board: a bottomAniController with one animated gear a ring (rolls 2..5), kept in a group of its
    /// own under the map (the fall-up restart carries that group over to the rebuilt level).
    /// </summary>
    static void AddBottomGear(GameObject map)
    {
        Transform gears = Assets.Node("bottomGear", Assets.Node("bottom", map.transform).transform).transform;
        bottomAniController controller = Assets.Node("bottomAni", gears).AddComponent<bottomAniController>();
        controller.circleAnimatorList = new List<Animator>();
        controller.bottomTransformList = new List<Transform>();
        for (int roll = 2; roll <= 5; roll++)
        {
            GameObject gear = Assets.Node("gear ring " + roll, gears);
            controller.circleAnimatorList.Add(gear.AddComponent<Animator>());
            controller.bottomTransformList.Add(gear.transform);
        }
    }

    /// <summary>
    /// Fallen rocks above a column: "rockdown roll index" adds a group whose rock model holds the object tagged rockdown
    /// three levels down (tutorial 2 hides and shows the group through that tag).
    /// </summary>
    static void AddRock(mapEditorData data, int roll, int index)
    {
        Transform block = Block(data, roll, index);
        GameObject group = Assets.Node("rocks", block);
        group.transform.localPosition = new Vector3(0, Top(block) + 1, 0);
        Assets.Node("rockdown", Assets.Node("model", Assets.Node("rock", group.transform).transform).transform, "rockdown");
    }

    /// <summary>A marker above the top cell of its column: "TAG roll index [field=value ...]".</summary>
    static void AddMarker(mapEditorData data, string[] words)
    {
        Transform block = Block(data, int.Parse(words[1]), int.Parse(words[2]));
        GameObject marker = Assets.Node(words[0], block, words[0]);
        marker.transform.localPosition = new Vector3(0, Top(block) + 1, 0);
        if (markerComponents[words[0]] == null) return;
        Component component = marker.AddComponent(markerComponents[words[0]]);
        foreach (string pair in words.Skip(3))
            Assets.Set(component, pair.Split('=')[0], pair.Split('=')[1]);
    }
}
