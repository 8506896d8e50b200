/*
 * Item factory for the dynamicFill prefab; init sets a lock height of 0.5 and loads the prefab
 * only the first time.
 */
using UnityEngine;

public class dynamicFillFactory : itemFactory<dynamicFillFactory> {
    public dynamicFillFactory()
		: base() {
        /* 建構子段落 */
    }
    public override void init() {
        loackPositionHeight = 0.5f;
        if (!check()) {
            loadPath = "Prefabs/factory/dynamicFill";
            spawnObject = Resources.Load(loadPath) as GameObject;
        }
    }
}
