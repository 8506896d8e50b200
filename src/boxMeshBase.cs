/*
 * Holds inspector-filled prefab lists grouped by roll number, with separate floor variants, and
 * hands out prefabs from them. getMeshlList maps a roll number and floor flag to one list;
 * getRandomObject and getObject then pick from that list at random or by index.
 */
using System.Collections.Generic;
using UnityEngine;

public class boxMeshBase : SingletonMonoBehavior<boxMeshBase>
{
    public List<GameObject> rollFloorMeshlList;
    [SerializeField] public List<GameObject> centre_MeshList;
    [SerializeField] public List<GameObject> cameraPrefabList;
    [SerializeField] List<GameObject> roll_2_MeshlList,
        roll_3_MeshlList,
        roll_4_MeshlList,
        roll_5_MeshlList;
    [SerializeField]
    List<GameObject> rollFloor_2_MeshlList,
        rollFloor_3_MeshlList,
        rollFloor_4_MeshlList,
        rollFloor_5_MeshlList;
    [SerializeField] public List<GameObject> gear_MeshList;
    [SerializeField] public List<GameObject> fallenDown_MeshList;

    public List<GameObject> getMeshlList(int rollNumber,bool isfloor)
    {
        // Roll 0 returns the centre list whether or not isfloor is set.
        if (rollNumber == 0)
        {
            return centre_MeshList;
        }
        // Floor lists exist only for rolls 2 to 5; any other roll with isfloor set falls through
        // to the non-floor switch.
        if (isfloor)
        {
            switch (rollNumber)
            {
                case 2:
                    return rollFloor_2_MeshlList;
                case 3:
                    return rollFloor_3_MeshlList;
                case 4:
                    return rollFloor_4_MeshlList;
                case 5:
                    return rollFloor_5_MeshlList;
            }
        }
        switch (rollNumber)
        {
            case 2:
                return roll_2_MeshlList;

            case 3:
                return roll_3_MeshlList;
            case 4:
                return roll_4_MeshlList;
            case 5:
                return roll_5_MeshlList;
            // Roll 1, negative numbers and anything above 5 log a warning and return null.
            default:
                Debug.LogWarning("error");
                return null;
        }
    }
    public GameObject getRandomObject(int rollNumber)
    {
        List<GameObject> tmpList = getMeshlList(rollNumber,false);
        
        // Integer Random.Range excludes the upper bound, so a list of 4 yields an index from 0 to
        // 3.
        return tmpList[Random.Range(0,tmpList.Count)];
    }
    public GameObject getObject(int rollNumber,bool isfloor,int index)
    {
        List<GameObject> tmpList = getMeshlList(rollNumber,isfloor);
        print("rollNumber " + rollNumber);
        print("index " + index);
        // An out-of-range index logs a warning and falls back to the first element instead of
        // throwing.
        if (index < 0 || index >= tmpList.Count)
        {
            Debug.LogWarning("error");
            return tmpList[0];
        }
        else
        {
            print(index);
            return tmpList[index];
        }
    }
}
