/*
 * Item factory for the Fill prefab; it uses a 1.37 lock height and logs its name on the first
 * load.
 */
using UnityEngine;

public class FillFactory : itemFactory<FillFactory> {
    public FillFactory()
		: base() {
        /* 建構子段落 */
    }
    public override void init() {
        loackPositionHeight = 1.37f;
        if (!check()) {
            print("FillFactory");
            loadPath = "Prefabs/factory/Fill";
            spawnObject = Resources.Load(loadPath) as GameObject;
        }
    }
}
