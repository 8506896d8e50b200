/*
 * Spawns a Christians01 piece one level below the requested height. It registers the piece by
 * appending its transform and a new PathList to gameModel's pagan lists, so the two lists grow in
 * step.
 */
using UnityEngine;
using System.Linq;
using System;

public class npcPaganFactory : factory<npcPaganFactory> {

    private int index {
        get { return gameModel.instance.npcPaganObjectsData.Count; }
    }
    public npcPaganFactory()
		: base() {
        /* 建構子段落 */
    }

    public override void init() {
        if (!check()) {
            loadPath = "Prefabs/factory/chess/Christians01";
            spawnObject = Resources.Load(loadPath) as GameObject;
        }
    }
    public override GameObject spawn(mapV3Pos mapV3Pos) {
        GameObject npcPagan = base.spawn(new mapV3Pos(mapV3Pos.Roll, mapV3Pos.Index, mapV3Pos.Height - 1));
        gameModel.instance.npcPaganObjectsData.Add(npcPagan.transform);
        gameModel.instance.npcPaganPathList.Add(new gameModel.PathList());
        return npcPagan;
    }
}
