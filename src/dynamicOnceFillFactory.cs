/*
 * Item factory for the dynamicOnceFill prefab; init sets a lock height of 1.37, and on the first
 * load only it prints its name before loading.
 */
using UnityEngine;

public class dynamicOnceFillFactory : itemFactory<dynamicOnceFillFactory> {
    public dynamicOnceFillFactory()
        : base() {
        /* 建構子段落 */
    }
    public override void init() {
        loackPositionHeight = 1.37f;
        if (!check()) {
            print("dynamicOnceFillFactory");
            loadPath = "Prefabs/factory/dynamicOnceFill";
            spawnObject = Resources.Load(loadPath) as GameObject;
        }
    }
}
