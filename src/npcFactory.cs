/*
 * Spawns an enemy piece one level below the requested height and attaches a new npcMovement at
 * runtime. That component and the child npcAnimatorEvent get the same index. The index is the
 * count of registered enemies before this one, which becomes the enemy's slot in npcObjectsData
 * and npcPathList.
 */
using UnityEngine;
using System.Linq;
using System;

public class npcFactory : factory<npcFactory> {

    private int index {
        get { return gameModel.instance.npcObjectsData.Count; }
    }
    public npcFactory()
		: base() {
        /* 建構子段落 */
    }

    public override void init() {
        if (!check()) {
            loadPath = "Prefabs/factory/chess/enemy001_chess";
            spawnObject = Resources.Load(loadPath) as GameObject;
        }
    }

    public override GameObject spawn(mapV3Pos mapV3Pos) {
        GameObject npc = base.spawn(new mapV3Pos(mapV3Pos.Roll, mapV3Pos.Index, mapV3Pos.Height - 1));
        npcMovement NpcMovement = npc.AddComponent<npcMovement>();
        NpcMovement.index = index;
        NpcMovement.moveObject = npc;

        // The prefab must contain an npcAnimatorEvent in its hierarchy, or the next line throws.
        npcAnimatorEvent NpcAnimatorEvent = npc.GetComponentInChildren<npcAnimatorEvent>();
        NpcAnimatorEvent.index = index;

        gameModel.instance.npcObjectsData.Add(npc.transform);
        gameModel.instance.npcPathList.Add(new gameModel.PathList());

        return npc;
    }

   
}
