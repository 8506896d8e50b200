/*
 * Creates one ring tile under a given parent and returns a plain blockDataClass that describes it.
 * init loads the tile prefab once. The tile is placed at the given x offset with no rotation. Its
 * roll and index are written both to the returned object and to the tile's blockBaseData
 * component, so the two must be kept in step. MapGenScript then runs delMesh and createRightMesh
 * on the tile for that roll.
 */
using UnityEngine;
using System;
using DG.Tweening;



public class blockFactory : factory<blockFactory> {
    public blockDataClass spawn(Transform parent, float deviation, int roll, int indexInRoll,float onStartAngles) {
        init();
        GameObject block = Instantiate(spawnObject, parent);
        block.transform.localPosition = new Vector3(deviation, 0, 0);
        block.transform.localRotation = Quaternion.Euler(0, 0, 0);

        blockDataClass blockData = new blockDataClass();
        blockBaseData blockBaseData = block.GetComponent<blockBaseData>();

        blockData.parent = block.transform;
        blockData.Roll = roll;
        blockData.Index = indexInRoll;

        blockData.onStartAngles = onStartAngles;

        blockBaseData.singleBlockBaseData.Roll = roll;
        blockBaseData.singleBlockBaseData.Index = indexInRoll;
        
        MapGenScript.instance.delMesh(block);
        {
            MapGenScript.instance.createRightMesh(roll, block);
        }

        return blockData;
    }

    public override void init() {
        if (!check()) {
            loadPath = "Prefabs/factory/singleBlock";
            spawnObject = Resources.Load(loadPath) as GameObject;
        }
    }
}
