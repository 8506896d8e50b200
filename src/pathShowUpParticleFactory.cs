/*
 * Places a clickable step marker on the tile at a map position and records it in
 * gameModel.pathShowUpParticleList. Where the marker goes depends on the tile's boxClass.
 * Height-change tiles get it on their mesh transform. Centre tiles get an enlarged collider and
 * may move the marker onto their step point. All other tiles get it one unit above. The marker's
 * click particle is switched off before it is returned.
 */
using UnityEngine;

public class pathShowUpParticleFactory : factory<pathShowUpParticleFactory> {
    
    public pathShowUpParticleFactory()
		: base() {
        /* 建構子段落 */
    }

    public override GameObject spawn(mapV3Pos mapV3Pos) {
        init();
        GameObject instance = null;
        Transform objectTransform = gameModel.instance.findBoxTransformInFoot(mapV3Pos);
        boxClass box = objectTransform.gameObject.GetComponent<boxClass>();

        if (box) {
            if (box.boxTag == boxTag.heightChangeMark) {
                instance = Instantiate(spawnObject, box.MeshTransform);
                instance.transform.localPosition = new Vector3(0, 1.75f, 0);
                // Sets the world rotation to identity, so the marker stays level even when the
                // mesh transform is tilted.
                instance.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 0f));
            } else if (box.gameObject.GetComponent<centreBox>()) {
                instance = Instantiate(spawnObject, objectTransform);
                instance.GetComponentInChildren<BoxCollider>().size = new Vector3(2.5f, 0.2f, 2.5f);
                instance.transform.localPosition = new Vector3(0, 1, 0);
                if (box.gameObject.GetComponent<centreBox>().stepPoint) {
                    // Assigning parent keeps the world position, so the local offset has to be set
                    // again on the new parent.
                    instance.transform.parent = box.gameObject.GetComponent<centreBox>().stepPoint;
                    instance.transform.localPosition = new Vector3(0, 1, 0);
                }
            } else {
                instance = Instantiate(spawnObject, objectTransform);
                instance.transform.localPosition = new Vector3(0, 1, 0);
            }
        }
        instance.GetComponentInChildren<playerClickCollider>().showUpInPlaceClickPacticle(false);
        gameModel.instance.pathShowUpParticleList.Add(instance);

        return instance;
    }

    public override void init() {
        if(!check()){
            loadPath = "Prefabs/factory/Step_to_walk";
		    spawnObject = Resources.Load(loadPath) as GameObject;
	    }
    }
}
