/*
 * Item factory that loads the portal prefab on first use and uses a lock height of 0.5.
 */
using UnityEngine;


public class portalFactory : itemFactory<portalFactory> {
    public portalFactory()
		: base() {
        /* 建構子段落 */
    }
    
    public override void init() {
        loackPositionHeight = 0.5f;
        if (!check()) {
			    loadPath = "Prefabs/factory/portal";
			    spawnObject = Resources.Load(loadPath) as GameObject;
		    }
    }
}
