/*
 * Spawns mine carts one level below the requested height and picks the prefab by roll from
 * minecartSpawnObjectArray. Each cart's minecartMovement gets an index equal to the number of
 * carts already registered. The cart is then appended to gameModel's transform list and given a
 * new PathList, so both lists stay aligned by that index.
 */
using UnityEngine;
using System.Linq;
using System;

public class minecartFactory : factory<minecartFactory> {
    public GameObject[] minecartSpawnObjectArray;

    /// <summary>
    /// Read before the new cart is added, so with two carts registered the next one gets 2, which
    /// is its slot in both lists.
    /// </summary>
    private int index {
        get { return gameModel.instance.minercartObjectsData.Count; }
    }
    public minecartFactory()
		: base() {
        /* 建構子段落 */
    }

    public override void init() {
        if (!check()) {
            loadPath = "Prefabs/factory/minecart";
            spawnObject = Resources.Load(loadPath) as GameObject;
        }
    }

    public override GameObject spawn(mapV3Pos mapV3Pos) {
		// base method spawn minecart parent
        GameObject minecart = base.spawn(new mapV3Pos(mapV3Pos.Roll, mapV3Pos.Index, mapV3Pos.Height - 1), minecartSpawnObjectArray[mapV3Pos.Roll]);

        print(minecart.transform.parent.gameObject.name);

        float distanceToZeroWithFoot = 0f;
        minecart.transform.localPosition = new Vector3( minecart.transform.localPosition.x, minecart.transform.localPosition.y + distanceToZeroWithFoot,  minecart.transform.localPosition.z); // set spawn parent height

        minecartMovement minecartMove = minecart.GetComponent<minecartMovement>();
        minecartMove.index = index;
        minecartMove.curMapV3Pos = mapV3Pos;
        minecart.transform.rotation = gameModel.instance.getObjectModelLookAtRotation(minecart, gameModel.instance.moveConverter(mapV3Pos, minecartMove.faceDir)); // set spawn default rotation

        gameModel.instance.minercartObjectsData.Add(minecart.transform);
        gameModel.instance.minecartPathList.Add(new gameModel.PathList());

        return minecart;
    }
}
