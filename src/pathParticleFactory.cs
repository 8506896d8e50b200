/*
 * Spawns a path particle in world space, one unit above the tile found for a map position, and
 * leaves it unparented. Its pathParticleMovement.autoMovement is registered with gameController
 * through registerUpdateDg.
 */
using UnityEngine;

public class pathParticleFactory : factory<pathParticleFactory> {
    
    public pathParticleFactory()
		: base() {
        /* 建構子段落 */
    }

    public override GameObject spawn(mapV3Pos mapV3Pos) {
        init();
        Transform objectTransform = gameModel.instance.findBoxTransformInFoot(mapV3Pos);
        // The +1 is added to world y, so the offset ignores the tile's rotation and scale.
        Vector3 spawnPosition = new Vector3(objectTransform.position.x, objectTransform.position.y+1, objectTransform.position.z);

        GameObject instance = Instantiate(spawnObject, spawnPosition, Quaternion.identity);

        gameController.instance.registerUpdateDg(instance.GetComponent<pathParticleMovement>().autoMovement);
        
        return instance;
    }

    public override void init() {
        if(!check()){
            loadPath = "Prefabs/factory/ParticleCube";
		    spawnObject = Resources.Load(loadPath) as GameObject;
	    }
    }
}
