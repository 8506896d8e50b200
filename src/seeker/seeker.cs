/*
 * Turns tagged marker objects in the scene into map positions. Each named seeker calls a
 * GeneralSeeker overload with its tag. For every object with that tag, findBoxCanBePlace casts a
 * ray down the marker's up axis and finds the box below. It then matches that box's world height
 * against the block's childBlock entries to get the layer, and the marker is destroyed. Arrow,
 * npc, pagan and minecart results are raised one layer, to name the cell above the box.
 */
using System.Collections.Generic;
using UnityEngine;

namespace seeker
{
    public class Seeker : MonoBehaviour
    {

        #region startpoint
        public static mapV3Pos StartPointSeeker()
        {
            mapV3Pos output = new mapV3Pos();
            GameObject[] gos = GameObject.FindGameObjectsWithTag("StartPoint");
            // Exactly one StartPoint is required; any other count logs an error and returns a
            // default mapV3Pos.
            if (gos.Length != 1)
            {
                Debug.LogError("startpoint cant have more than 1 or less than -1 , cur point number" + gos.Length);
                return output;
            }
            GameObject go = gos[0];
            // Destroy takes effect after the current frame, so go.transform can still be read on
            // the next line.
            Destroy(go);//要把startpoint.cs 刪掉才能讓box.cs可判定
            return findBoxCanBePlace(go.transform);
        }
        #endregion
        #region test
        /// <summary>
        /// 目前只會存傳送門點 四個 
        /// </summary>
        /// <param name="listOfBox"></param>
        /// <returns></returns>
        public static List<mapV3Pos> testPointSeeker(out List<testBox> listOfBox)
        {
            return GeneralSeeker(out listOfBox, "testPoint");
        }
        #endregion
        #region portal
        /// <summary>
        /// 目前只會存傳送門點 四個 
        /// </summary>
        /// <param name="listOfBox"></param>
        /// <returns></returns>
        public static List<mapV3Pos> portalPointSeeker(out List<portalBox> listOfBox)
        {
            return GeneralSeeker(out listOfBox, "portalPoint");
        }
        #endregion
        #region key
        public static List<mapV3Pos> keyPointSeeker(out List<keyBox> listOfBox)
        {
            return GeneralSeeker(out listOfBox, "keyPoint");
        }
        #endregion
        #region elevator
        public static List<mapV3Pos> elevatorPointSeeker(out List<elevatorBox> listOfBox)
        {
            return GeneralSeeker(out listOfBox, "elevatorPoint");
        }
        #endregion
        #region fill
        public static List<mapV3Pos> FillPointSeeker(out List<FillBox> listOfBox)
        {
            return GeneralSeeker(out listOfBox, "FillPoint");
        }
        #endregion
        #region turnDir
        public static List<mapV3Pos> turnDirPointSeeker(out List<turnDirBox> listOfBox)
        {
            return GeneralSeeker(out listOfBox, "turnDirPoint");
        }
        #endregion
        #region dynamicFillBox
        //dynamicFillPoint
        public static List<mapV3Pos> dynamicFillBoxPointSeeker(out List<dynamicFillBox> listOfBox)
        {
            return GeneralSeeker(out listOfBox, "dynamicFillPoint");
        }
        public static List<mapV3Pos> dynamicOnceFillBoxPointSeeker(out List<dynamicOnceFillBox> listOfBox)
        {
            return GeneralSeeker(out listOfBox, "dynamicOnceFillPoint");
        }
        #endregion
        #region heightChangeMarkPoint
        //heightChangeMarkPoint
        public static List<mapV3Pos> heightChangeMarkPointSeeker(out List<heightChangeMarkBox> listOfBox)
        {
            return GeneralSeeker(out listOfBox, "heightChangeMarkPoint");
        }
        #endregion
        #region npcPoint
        //fallenDownPoint
        public static List<mapV3Pos> fallenDownPointSeeker(out List<fallenDownBox> listOfBox)
        {
            return GeneralSeeker(out listOfBox, "fallenDownPoint");
        }
        #endregion
        #region arrowPoint

        public static List<mapV3Pos> arrowPointSeeker(out List<arrowShooterBox> listOfBox)
        {
            var output = GeneralSeeker(out listOfBox, "arrowPoint");
            for (int i = 0; i < output.Count; i++)
            {
                // A box at layer 2 becomes layer 3, the cell standing on it.
                output[i] = new mapV3Pos(output[i].Roll, output[i].Index, output[i].Height + 1);
            }

            return output;
        }
        #endregion
        #region npc
        public static List<mapV3Pos> npcPointSeeker()
        {
            var output = GeneralSeeker("npcPoint");
            for (int i = 0; i < output.Count; i++)
            {
                output[i] = new mapV3Pos(output[i].Roll, output[i].Index, output[i].Height + 1);
            }

            return output;
        }

        #endregion
        #region pan
        public static List<mapV3Pos> npcPaganPointSeeker()
        {
            var output = GeneralSeeker("npcPaganPoint");
            for (int i = 0; i < output.Count; i++)
            {
                output[i] = new mapV3Pos(output[i].Roll, output[i].Index, output[i].Height + 1);
            }
            return output;
        }
        #endregion
        #region minecart
        public static List<mapV3Pos> minecartSeeker()
        {
            var output = GeneralSeeker("minecartPoint");
            for (int i = 0; i < output.Count; i++)
            {
                output[i] = new mapV3Pos(output[i].Roll, output[i].Index, output[i].Height + 1);
            }
            return output;
        }
        #endregion

        private static List<mapV3Pos> GeneralSeeker<T>(out List<T> listOfBox, string tag)
        {
            List<mapV3Pos> outputMapv3PosList = new List<mapV3Pos>();
            List<T> outputListOfBox = new List<T>();
            // Only active objects with the tag are found.
            GameObject[] gos = GameObject.FindGameObjectsWithTag(tag);
            // With no markers, both lists come back empty, not null.
            if (gos.Length < 1)
            {
                listOfBox = outputListOfBox;
                return outputMapv3PosList;
            }
            foreach (var item in gos)
            {
                mapV3Pos mapV3Pos = findBoxCanBePlace(item.transform);
                // Both lists grow in the same step, so index i in one matches index i in the
                // other; a missing component adds null.
                outputListOfBox.Add(item.GetComponent<T>());
                outputMapv3PosList.Add(mapV3Pos);
                Destroy(item);//要把testpoint.cs 刪掉才能讓box.cs可判定
            }
            listOfBox = outputListOfBox;
            return outputMapv3PosList;
        }

        private static List<mapV3Pos> GeneralSeeker(string tag)
        {
            List<mapV3Pos> outputMapv3PosList = new List<mapV3Pos>();
            GameObject[] gos = GameObject.FindGameObjectsWithTag(tag);
            if (gos.Length < 1)
            {
                return outputMapv3PosList;
            }
            foreach (var item in gos)
            {
                mapV3Pos mapV3Pos = findBoxCanBePlace(item.transform);
                outputMapv3PosList.Add(mapV3Pos);
                Destroy(item);//要把testpoint.cs 刪掉才能讓box.cs可判定
            }
            return outputMapv3PosList;
        }

        private static mapV3Pos findBoxCanBePlace(Transform pointTransform)
        {
            mapV3Pos output = new mapV3Pos();
            // The ray points opposite the marker's up axis, starting at the marker.
            var ray = new Ray(pointTransform.position, -pointTransform.up);
            var stpCol = SingletonMonoBehavior<gameModel>.instance.findBoxCollider(ray);
            // If no box is hit, the caller gets a default mapV3Pos after the error is logged.
            if (stpCol == null)
            {
                Debug.LogError("no raycast find ");
                return output;
            }
            // The hit collider may be on a child, so this climbs up to the box transform.
            var stpTransform = SingletonMonoBehavior<gameModel>.instance.findBoxTransformSearchUp(stpCol.transform);
            var allInFormation = SingletonMonoBehavior<gameModel>.instance.findBlockBaseData(stpCol);//find everybody

            // The childBlock array filled by raycastHeight, looked up by the hit block's roll and
            // index.
            var childBlocks = SingletonMonoBehavior<mapdata>.instance.allBlockList[allInFormation.singleBlockBaseData.Roll].blockList[allInFormation.singleBlockBaseData.Index].childBlock;
            for (int j = 0; j < childBlocks.Length; j++)
            {
                if (childBlocks[j] == null) continue;
                // This is an exact float comparison of world y, and the first non-null layer that
                // matches gives the height.
                if (childBlocks[j].position.y == stpTransform.position.y)
                {
                    output.Roll = allInFormation.singleBlockBaseData.Roll;
                    output.Index = allInFormation.singleBlockBaseData.Index;
                    output.Height = j;
                    return output;
                }
            }
            // If no layer matches, a default mapV3Pos is returned.
            Debug.LogError("cant not find mapV3Pos " );
            return output;
        }

    }
}
