/*
 * Item factory that loads the turnDir prefab on first use, with a lock height of 0.5.
 */
using UnityEngine;

public class turnDirFactory : itemFactory<turnDirFactory> {
    public turnDirFactory()
		: base() {
        /* 建構子段落 */
    }
    public override void init() {
        loackPositionHeight = 0.5f;
        if (!check()) {
            loadPath = "Prefabs/factory/turnDir";
            spawnObject = Resources.Load(loadPath) as GameObject;
        }
    }
}
