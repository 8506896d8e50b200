/*
 * Item factory that loads the key prefab on first use and uses a lock height of 0.5.
 */
using UnityEngine;

public class keyFactory : itemFactory<keyFactory> {
    public keyFactory()
		: base() {
        /* 建構子段落 */
    }
    public override void init() {
        loackPositionHeight = 0.5f;
        if (!check()) {
            loadPath = "Prefabs/factory/key";
            spawnObject = Resources.Load(loadPath) as GameObject;
        }
    }
}
