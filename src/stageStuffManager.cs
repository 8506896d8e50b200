/*
 * Spawns the scenery prefab for the current stage as a child of this object, at its local origin.
 */
using UnityEngine;

public class stageStuffManager : SingletonMonoBehavior<stageStuffManager>
{

    public GameObject[] stageStuffArray;

    public GameObject stageStuffObject;

    public void spawnStageStuff()
    {
        // Stage 0, negative indexes and indexes past the array end all use prefab 0. For example,
        // with 3 prefabs stage 2 gets prefab 2 and stage 5 gets prefab 0.
        if (SingletonMonoBehavior<mapdata>.instance.stageIndex <= 0)
        {
            stageStuffObject = Instantiate(stageStuffArray[0], gameObject.transform);
        }
        else if (SingletonMonoBehavior<mapdata>.instance.stageIndex < stageStuffArray.Length)
        {
            stageStuffObject = Instantiate(stageStuffArray[SingletonMonoBehavior<mapdata>.instance.stageIndex], gameObject.transform);
        }else
        {
            stageStuffObject = Instantiate(stageStuffArray[0], gameObject.transform);
        }


        stageStuffObject.transform.localPosition = new Vector3(0, 0, 0);

    }


}
