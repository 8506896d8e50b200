/*
 * Base for the singleton factories. init fills spawnObject from Resources on first use, and check
 * reports whether it is present. spawn instantiates a prefab and passes it to gameView, which
 * places and parents it at a map position.
 */
using UnityEngine;
using System;

public abstract class factory<T> : SingletonMonoBehavior<T> {
    /* Property段落 */
    public GameObject spawnObject;
	[HideInInspector]public string loadPath;
    [HideInInspector]public float loackPositionHeight;

    /* 抽象函式段落 */
    public abstract void init();
    
    /* 函式段落 */
    protected factory() {
        /* 建構子段落 */
    }

    /// <summary>
    /// Also true when spawnObject was set in the Inspector, in which case init skips
    /// Resources.Load; if loading returned null, every later init tries again.
    /// </summary>
    public bool check() {
        if (spawnObject == null) {
            return false;
        }
        return true;
    }

   

 
    public virtual GameObject spawn(mapV3Pos mapV3Pos) {
        init(); 
        return spawn(mapV3Pos,spawnObject);
    }
    public virtual GameObject spawn(mapV3Pos mapV3Pos,GameObject Object) {
        init();
        GameObject instance = Instantiate(Object);

        gameView.instance.updateObjectModelPosParent(instance.transform, mapV3Pos);

        return instance;
    }
   
	
}

public class itemFactory<T> : factory<T> {
   
    public itemFactory()
		: base() {
        /* 建構子段落 */
    }

    public override GameObject spawn(mapV3Pos mapV3Pos) {
        GameObject instance = base.spawn(mapV3Pos);
        // Replaces the lock height set in init, so after a spawn it holds the position's height
        // minus one, while the item itself is dropped to the parent's origin height.
        loackPositionHeight = mapV3Pos.Height - 1;
        instance.transform.localPosition = new Vector3(instance.transform.localPosition.x, 0, instance.transform.localPosition.z);
        return instance;
    }

    public override void init() {
        if (!check()) {
            loadPath = "Prefabs/factory/----";
            spawnObject = Resources.Load(loadPath) as GameObject;
        }
    }
}
