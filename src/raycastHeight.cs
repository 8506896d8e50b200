/*
 * Builds per-block height data by raycasting. Each block in the map editor list, from
 * startRollNumber on, gets one flag per layer saying whether a box occupies it, plus the box
 * transform found there. heightCounter casts one short upward ray per layer and keeps the first
 * hit tagged box. parentFixer inserts a new parent when a higher layer resolves to the same
 * transform as layer 0. The centre block at allBlockList[0] gets a single layer, set from the
 * centreBox height.
 */
using UnityEngine;

/// <summary>
/// 模型放置測試用
/// </summary>
public class raycastHeight : SingletonMonoBehavior<raycastHeight>
{
    [SerializeField]
    [Range(1, 10)]
    private int maxHeight;

    [SerializeField]
    [Range(1, 5)]
    private int HowHighEachLayer;

    /// <summary>
    /// Parallel arrays indexed by layer, each maxHeight long.
    /// </summary>
    private class boolArrayAndTrans
    {
        public bool[] boolArray;
        public Transform[] transformArray;
    }

    public void updateMapHeightData()
    {
        var allBlock = SingletonMonoBehavior<mapdata>.instance.usingMap.GetComponent<mapEditorData>().blockList;
        for (int i = SingletonMonoBehavior<mapdata>.instance.startRollNumber; i < allBlock.Count; i++)
        {
            // Roll 1 is not raycast; only layer 0 is set, to the parent's first child, and the
            // other layers stay false and null.
            if (i == 1)
            {
                foreach (var items in allBlock[i].blockList)
                {
                    items.heightData = new bool[maxHeight];
                    items.childBlock = new Transform[maxHeight];
                    items.heightData[0] = true;
                    items.childBlock[0] = items.parent.transform.GetChild(0);
                }
            }
            else
            {
                foreach (var item in allBlock[i].blockList)
                {
                    // Blocks without a parent transform are skipped, and their arrays are left as
                    // they were.
                    if (item.parent == null) continue;
                    // A foreach iteration variable can't be passed by ref, so it is copied into a
                    // local first.
                    var needChange = item;
                    changeBlockData(ref needChange);
                }
            }
        }

        SingletonMonoBehavior<mapdata>.instance.allBlockList[0].blockList[0].heightData = new bool[maxHeight];
        SingletonMonoBehavior<mapdata>.instance.allBlockList[0].blockList[0].childBlock = new Transform[maxHeight];
        var childBlockTransform = SingletonMonoBehavior<mapdata>.instance.usingMap.GetComponentInChildren<centreBox>().transform;
        // The layer is the centre's local y plus buildLocalHeight. For example, a local y of 0
        // with buildLocalHeight 2 gives layer 2, which must be below maxHeight.
        SingletonMonoBehavior<mapdata>.instance.allBlockList[0].blockList[0].heightData[(int)childBlockTransform.localPosition.y + SingletonMonoBehavior<gameController>.instance.buildLocalHeight]=true;
        SingletonMonoBehavior<mapdata>.instance.allBlockList[0].blockList[0].childBlock[(int)childBlockTransform.localPosition.y + SingletonMonoBehavior<gameController>.instance.buildLocalHeight]= childBlockTransform;
    }

    public void changeBlockData(ref blockDataClass items)
    {
        // Rays start from the parent's world position.
        var groundObjectPos = new Vector3(items.parent.position.x, items.parent.position.y ,items.parent.position.z);
        var output = heightCounter(groundObjectPos, maxHeight);
        items.heightData = output.boolArray;
        items.childBlock = output.transformArray;
    }

    private void parentFixer(int transformArrayIndex, ref boolArrayAndTrans outputData, Transform needChangeParentTransformObject)
    {
        // This applies only above layer 0, when the box search climbed up to the same transform
        // already recorded for layer 0.
        if (transformArrayIndex != 0 && outputData.transformArray[transformArrayIndex] == outputData.transformArray[0])
        {
            var go = new GameObject();
            go.AddComponent<boxClass>();
            go.transform.parent = outputData.transformArray[transformArrayIndex].parent;
            go.transform.localRotation = Quaternion.identity;
            // The new parent sits at a local height equal to the layer index, and the hit object
            // moves under it.
            go.transform.localPosition = new Vector3(go.transform.position.x, transformArrayIndex, go.transform.position.z);
            needChangeParentTransformObject.parent = go.transform;
            outputData.transformArray[transformArrayIndex] = go.transform;
        }
    }

    private boolArrayAndTrans heightCounter(Vector3 groundObjectPos, int maxFloor)
    {
        boolArrayAndTrans output = new boolArrayAndTrans();
        output.boolArray = new bool[maxFloor];
        output.transformArray = new Transform[maxFloor];

        // i counts world units, and i / HowHighEachLayer is the layer. With maxFloor 3 and a
        // spacing of 2, i takes 0, 2 and 4 for layers 0, 1 and 2. Each ray starts one spacing
        // below its layer and runs one spacing upward.
        for (int i = 0; i < maxFloor * HowHighEachLayer; i += HowHighEachLayer)
        {
            Vector3 rayOrigin = new Vector3(groundObjectPos.x, groundObjectPos.y + i - HowHighEachLayer, groundObjectPos.z);
            RaycastHit[] hits = Physics.RaycastAll(rayOrigin, transform.up, HowHighEachLayer);
            foreach (var item in hits)
            {
                // RaycastAll returns hits in no guaranteed order, so with several boxes in one
                // segment the first in the array wins.
                if (item.collider.tag == "box")
                {
                    var boxTransform = SingletonMonoBehavior<gameModel>.instance.findBoxTransformSearchUp(item.collider.gameObject.transform);
                    output.transformArray[i / HowHighEachLayer] = boxTransform;
                    // This must run after the layer's transform is stored, because it compares
                    // against that entry.
                    parentFixer(i / HowHighEachLayer, ref output, item.collider.gameObject.transform);
                    output.boolArray[i / HowHighEachLayer] = true;
                    break;
                }
            }
        }
        return output;
    }
}
