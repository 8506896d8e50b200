/*
 * Builds and animates the visible board of rotating block rings. Six init stages, called in order
 * from init1 to init6, recolour special tiles, swap in the centre, gear and fallen-down meshes,
 * place pickups one level above their boxes, spawn enemies and minecarts, set render layers, and
 * last of all spawn the player and fill the per-frame delegate. During play it paints path tiles,
 * offers clickable step markers around the player, spawns timed particles and parents pieces to
 * the box they stand on. A ring rewind is a lerp polled through gameController's update delegate.
 * Level start and reset run a coroutine chain that lifts or lowers every column and piece, then
 * lerps them back roll by roll.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Scene-wide instance reached through SingletonMonoBehavior&lt;gameView&gt;.instance. Most of the
/// state it reads and writes lives in gameModel, mapdata and developerSetting. Every coroutine it
/// starts belongs to this component, so StopAllCoroutines here ends all of them at once.
/// </summary>
public class gameView : SingletonMonoBehavior<gameView> {
    /// <summary>
    /// These four prefabs are handed out by particleDistribution, one for each particleChooseEnum
    /// value; spawnParticle instantiates the chosen one on a box.
    /// </summary>
    public GameObject point_in;
    public GameObject point_out;
    public GameObject track_in;
    public GameObject track_ing;
    /// <summary>
    /// These prefabs go through generalParticle, so each copy is attached to a box and destroyed
    /// five seconds after it is created.
    /// </summary>
    public GameObject fallenDownEffectPacticle;
    public GameObject gearEffectPacticle;
    public GameObject minecartMoveEffect;
    public GameObject playerWalkPacticle;
    public GameObject enemyWalkPacticle;
    public GameObject arrowBulletBurst;
    /// <summary>
    /// A fresh copy of either alert prefab is made on every spawnAlertCube or spawnAlertCantwalk
    /// call and parented to the target box.
    /// </summary>
    public UnityEngine.GameObject alertCube;
    public UnityEngine.GameObject AlertCantwalk;
    /// <summary>
    /// Set in startInitializeFallDownCounter to the player's world y minus
    /// gameController.buildLocalHeight, taken before the board is lifted.
    /// </summary>
    [HideInInspector]
    public float playerOrlV3PosY;

    [HideInInspector]
    public Quaternion playerOrlRotation;
    /// <summary>
    /// Untinted floor colour read once in init1. resetBoxColorToCorrectColor restores tiles to it,
    /// and repaintAllBox compares against it to skip tiles that already have it.
    /// </summary>
    public Color boxDefaultColor;

    /// <summary>
    /// gameViewUpdate runs these handlers in the order they were added; InitializeFallDownUpdate is
    /// added and removed around each fall-down sequence.
    /// </summary>
    public delegate void updateDelegate();
    updateDelegate updateDg;

    [SerializeField]
    LayerMask[] layerMaskArray;
    /// <summary>
    /// True blocks path particle spawning. It starts true, startShowPathParticle opens it, and
    /// pathParticleSpawnEnumerator closes it for the length of each spawn interval.
    /// </summary>
    bool spawnPathLock = true;
    /// <summary>
    /// True makes the level-start sequence drop pieces down from above. resetFallUp sets it false
    /// so the board rises instead, and this file never sets it back to true.
    /// </summary>
    public bool falldownOrFallUp = true;

    /// <summary>
    /// Holds the only live teaching arrow; spawnTeachArrow destroys any previous arrow before
    /// storing the new one.
    /// </summary>
    public Transform teachArrow;

    /// <summary>
    /// Read from developerSetting on every access, so a changed SpawnTime takes effect on the next
    /// spawn cycle.
    /// </summary>
    public pathParticleSetting pathParticleSetting {
        get { return SingletonMonoBehavior<developerSetting>.instance.pathParticleSetting; }
    }

    //第一段，初始化颜色
    public void init1() {
        // The default colour has to be captured before initBoxColor tints any tile, because later
        // resets restore tiles to this captured value.
        initGetDefaultColor();
        initBoxColor();
        initCentre();
    }
    //第二段，初始化模型
    public void init2() {
        initFill();
        initDynamicOnceFill();
        initPortal();
    }
    //第三段，初始化模型
    public void init3() {
        initTurnDir();
        initGearBox();
        initFallenDownBox();
    }
    //第四段，初始化模型
    public void init4() {
        initArrowShooter();
        initMinecart();
    }
    //第五段，初始化模型
    public void init5() {
        initDynamicFill();
        initNpc();
        initNpcPagan();
    }
    //第六段，初始化模型
    public void init6() {
        initLightLayer();
        initKey();
        // The player is spawned only when the level data holds a real spawn position rather than
        // mapV3Pos.nullNumber.
        if(SingletonMonoBehavior<gameModel>.instance.playerSpawnPos != mapV3Pos.nullNumber) {
            spawnPlayer();
        }
        // Subscribing happens last, after every board object exists, so the first gameViewUpdate
        // sees a complete board.
        initUpdateDelegate();
    }
    void initArrowShooter() {
        // Arrow shooters are spawned at the seeker position itself, not one level up as pickups
        // are.
        foreach (mapV3Pos Item in SingletonMonoBehavior<gameModel>.instance.arrowShooterPointSeekerData) {
            SingletonMonoBehavior<arrowShooterFactory>.instance.spawn(Item);
        }
    }
    void initGetDefaultColor() {
        // Reads the shared material of the first Renderer under rollFloorMeshlList[2].
        // sharedMaterial gives the asset's material without making an instance, so this is the
        // base colour before any painting. The list must hold at least three entries.
        boxDefaultColor = SingletonMonoBehavior<boxMeshBase>.instance.rollFloorMeshlList[2].GetComponentInChildren<Renderer>().sharedMaterial.color;
    }
    public void gameViewUpdate() {
        // Invoking the delegate before init6 has subscribed anything throws, because a delegate
        // with no handlers is null.
        updateDg();
    }
    void initUpdateDelegate() {
        updateDg += SingletonMonoBehavior<uiView>.instance.viewUpdate;
        // startShowPathParticle also registers pathParticlePart with gameController. spawnPathLock
        // stops the two callers from starting overlapping spawn coroutines in the same frame.
        updateDg += pathParticlePart;
    }
    void initLightLayer() {
        // The loop starts at roll 2, so the centre roll 0 and roll 1 keep their layers. The
        // childBlock slot index is the height level: slot 0 goes to layer 14, slot 1 to layer 13,
        // and slots 2 to 8 to layer 12. Every blockDataClass must therefore hold at least nine
        // childBlock slots.
        for (int index = 2; index < SingletonMonoBehavior<mapdata>.instance.allBlockList.Count; index++) {
            allblockListClass ring = SingletonMonoBehavior<mapdata>.instance.allBlockList[index];
            for (int columnIndex = 0; columnIndex < ring.blockList.Count; columnIndex++) {
                blockDataClass column = ring.blockList[columnIndex];
                for (int slot = 0; slot < 9; slot += 1) {
                    Transform block = column.childBlock[slot];
                    // Empty height slots have no object to relayer.
                    if (!block) {
                        continue;
                    }
                    switch (slot) {
                        case 0:
                            block.gameObject.layer = 14;
                            // Iterating a Transform yields only its direct children, so
                            // grandchildren keep their old layer.
                            foreach (Transform child in block) {
                                child.gameObject.layer = 14;
                            }
                            break;
                        case 1:
                            block.gameObject.layer = 13;
                            foreach (Transform child in block) {
                                child.gameObject.layer = 13;
                            }
                            break;
                    }
                    if (slot >= 2) {
                        block.gameObject.layer = 12;
                        foreach (Transform child in block) {
                            child.gameObject.layer = 12;
                        }
                    }
                }
            }
        }
    }
    void initCentre() {
        // GetComponentInChildren<boxClass> takes the first box object under the centre column
        // parent. That object is destroyed and replaced by the centre prefab chosen by
        // mapdata.centrePrefabsIndex.
        GameObject.Destroy(SingletonMonoBehavior<mapdata>.instance.allBlockList[0].blockList[0].parent.GetComponentInChildren<boxClass>().gameObject);
        GameObject blockGameObject = MonoBehaviour.Instantiate(SingletonMonoBehavior<boxMeshBase>.instance.centre_MeshList[SingletonMonoBehavior<mapdata>.instance.centrePrefabsIndex], SingletonMonoBehavior<mapdata>.instance.allBlockList[0].blockList[0].parent);
        // The centre height slot is marked as occupied and given the new transform, so lookups
        // through childBlock at centreHeight reach the new mesh.
        SingletonMonoBehavior<mapdata>.instance.allBlockList[0].blockList[0].heightData[SingletonMonoBehavior<mapdata>.instance.centreHeight] = true;
        SingletonMonoBehavior<mapdata>.instance.allBlockList[0].blockList[0].childBlock[SingletonMonoBehavior<mapdata>.instance.centreHeight] = blockGameObject.transform;
        // Local y is centreHeight minus gameController.buildLocalHeight; for example, centreHeight
        // 3 with buildLocalHeight 1 places the mesh at local y 2.
        blockGameObject.transform.localPosition = new Vector3(0,SingletonMonoBehavior<mapdata>.instance.centreHeight - SingletonMonoBehavior<gameController>.instance.buildLocalHeight, 0);
    }
    void initBoxColor() {
        // With doNotPaint set, every tile keeps its prefab colour, including the portal and
        // elevator tints below.
        if (SingletonMonoBehavior<developerSetting>.instance.colorDisplaySetting.doNotPaint) {
            return;
        }
        //test
        foreach (mapV3Pos mapV3Pos in SingletonMonoBehavior<gameModel>.instance.testPointSeekerData) {
            paintBox(mapV3Pos, Color.black);
        }
        foreach (mapV3Pos mapV3Pos in SingletonMonoBehavior<gameModel>.instance.portalPointSeekerData) {
            // resetBoxColorToCorrectColor repeats these portal and elevator colours by box tag, so
            // the two places must stay in step.
            paintBox(mapV3Pos, SingletonMonoBehavior<developerSetting>.instance.colorDisplaySetting.portalBoxColor);
        }
        foreach (mapV3Pos mapV3Pos in SingletonMonoBehavior<gameModel>.instance.elevatorPointSeekerData) {
            paintBox(mapV3Pos, SingletonMonoBehavior<developerSetting>.instance.colorDisplaySetting.elevatorBoxColor);
        }
    }
    public void initFallenDownBox() {
        foreach (mapV3Pos mapV3Pos in SingletonMonoBehavior<gameModel>.instance.fallenDownPointSeekerData) {
            // Each fallen-down box has its first MeshRenderer child swapped for the prefab at
            // fallenDown_MeshList[Roll]. The list needs an entry for every roll that holds such a
            // box.
            Transform anchorNode = SingletonMonoBehavior<gameModel>.instance.findBoxTransform(mapV3Pos);
            fallenDownBox boxClass = anchorNode.gameObject.GetComponent<fallenDownBox>();
            GameObject oldMesh = anchorNode.GetComponentInChildren<MeshRenderer>().gameObject;
            GameObject newFloor = MonoBehaviour.Instantiate(SingletonMonoBehavior<boxMeshBase>.instance.fallenDown_MeshList[mapV3Pos.Roll], oldMesh.transform.parent);
            newFloor.transform.localPosition = Vector3.zero;
            // The new prefab's MeshCollider child becomes the box's MeshTransform. Setting its
            // Animator speed to 0 freezes it on its first pose until something sets the speed
            // again.
            boxClass.MeshTransform = newFloor.GetComponentInChildren<MeshCollider>().transform;
            boxClass.MeshTransform.GetComponent<Animator>().speed = 0;
            // The old mesh is destroyed only after its parent has been used for the replacement.
            GameObject.Destroy(oldMesh);
        }
    }
    public void initGearBox() {
        foreach (mapV3Pos mapV3Pos in SingletonMonoBehavior<gameModel>.instance.heightChangeMarkPointSeekerData) {
            Transform anchorNode = SingletonMonoBehavior<gameModel>.instance.findBoxTransform(mapV3Pos);
            heightChangeMarkBox boxClass = anchorNode.gameObject.GetComponent<heightChangeMarkBox>();
            GameObject oldMesh = anchorNode.GetComponentInChildren<MeshRenderer>().gameObject;
            // Gear meshes are chosen per roll from gear_MeshList in the same way as fallen-down
            // meshes.
            GameObject newFloor = MonoBehaviour.Instantiate(SingletonMonoBehavior<boxMeshBase>.instance.gear_MeshList[mapV3Pos.Roll], oldMesh.transform.parent);
            newFloor.transform.localPosition = Vector3.zero;
            // This takes the second MeshCollider in the prefab, so gear prefabs need at least two.
            // updateObjectModelPosParent later parents pieces to this transform, one unit up.
            boxClass.MeshTransform = newFloor.GetComponentsInChildren<MeshCollider>()[1].transform;
            GameObject.Destroy(oldMesh);
        }
    }
    public void initPortal() {
        foreach (mapV3Pos mapV3Pos in SingletonMonoBehavior<gameModel>.instance.portalPointSeekerData) {
            GameObject portal = SingletonMonoBehavior<portalFactory>.instance.spawn(new mapV3Pos(mapV3Pos.Roll, mapV3Pos.Index, mapV3Pos.Height + 1));
            // The local position is overwritten after the factory places the portal; for example,
            // a portal box at height 1 puts the portal at local y 1.5.
            portal.transform.localPosition = new Vector3(0, mapV3Pos.Height + 0.5f, 0);
        }
    }
    public void initKey() {
        foreach(mapV3Pos mapV3Pos in SingletonMonoBehavior<gameModel>.instance.keyPointSeekerData) {
            // Pickups are spawned one level above the box that holds them. A key box at (2,5,1)
            // spawns its key at (2,5,2), and spawnKey then looks back down to (2,5,1) through the
            // InFoot lookups.
            spawnKey(new mapV3Pos(mapV3Pos.Roll, mapV3Pos.Index, mapV3Pos.Height + 1));
        }
    }
    public void initFill() {
        foreach (mapV3Pos mapV3Pos in SingletonMonoBehavior<gameModel>.instance.FillPointSeekerData) {
            // Fills follow the same rule as keys: spawned at Height + 1, then attached to the
            // FillBox below by spawnFill.
            spawnFill(new mapV3Pos(mapV3Pos.Roll, mapV3Pos.Index, mapV3Pos.Height + 1));
        }
    }
    public void initDynamicFill() {
        foreach (mapV3Pos mapV3Pos in SingletonMonoBehavior<gameModel>.instance.dynamicFillPointSeekerData) {
            spawnDynamicFill(new mapV3Pos(mapV3Pos.Roll, mapV3Pos.Index, mapV3Pos.Height + 1));
        }
    }
    public void initDynamicOnceFill() {
        foreach (mapV3Pos mapV3Pos in SingletonMonoBehavior<gameModel>.instance.dynamicOnceFillPointSeekerData) {
            spawnDynamicOnceFill(new mapV3Pos(mapV3Pos.Roll, mapV3Pos.Index, mapV3Pos.Height + 1));
        }
    }
    public void initTurnDir() {
        foreach (mapV3Pos mapV3Pos in SingletonMonoBehavior<gameModel>.instance.turnDirPointSeekerData) {
            spawnTurnDir(new mapV3Pos(mapV3Pos.Roll, mapV3Pos.Index, mapV3Pos.Height + 1));
        }
    }
    public void initNpc() {
        foreach(mapV3Pos mapV3Pos in SingletonMonoBehavior<gameModel>.instance.npcPointSeekerData) {
            // Enemies, pagan enemies and minecarts are spawned at the exact seeker position, with
            // no height offset.
            spawnNpc(mapV3Pos);
        }
    }
    public void initNpcPagan() {
        foreach(mapV3Pos mapV3Pos in SingletonMonoBehavior<gameModel>.instance.npcPaganPointSeekerData) {
            spawnNpcPagan(mapV3Pos);
        }
    }
    public void initMinecart() {
        // Walks a copy, because minecartFactory.spawn writes each cart's position back into the list.
        foreach (mapV3Pos mapV3Pos in SingletonMonoBehavior<gameModel>.instance.minercartPointSeekerData.ToArray()) {
            spawnMinecart(mapV3Pos);
        }
    }
    public void spawnNpc(mapV3Pos mapV3Pos) {
        SingletonMonoBehavior<npcFactory>.instance.spawn(mapV3Pos);
    }
    public void spawnNpcPagan(mapV3Pos mapV3Pos) {
        SingletonMonoBehavior<npcPaganFactory>.instance.spawn(mapV3Pos);
    }
    public void spawnMinecart(mapV3Pos mapV3Pos) {
        SingletonMonoBehavior<minecartFactory>.instance.spawn(mapV3Pos);
    }
    public void spawnPlayer() {
        SingletonMonoBehavior<playerFactory>.instance.spawn(SingletonMonoBehavior<gameModel>.instance.playerSpawnPos);
    }
    public void spawnNpcTest() {
        // Spawns an enemy at the fixed position roll 3, index 3, height 1.
        SingletonMonoBehavior<npcFactory>.instance.spawn(new mapV3Pos(3, 3, 1));
    }
    public void removeNpc(int index) {
        // Destroys the object at that index but leaves its slot in npcObjectsData. Under Unity's
        // overloaded ==, a destroyed object then compares equal to null, which the loops over this
        // list check for.
        UnityEngine.MonoBehaviour.Destroy(SingletonMonoBehavior<gameModel>.instance.npcObjectsData[index].gameObject);
    }
    public void forceStopAllNpcMovement() {
        foreach (Transform Item in SingletonMonoBehavior<gameModel>.instance.npcObjectsData) {
            if(Item == null) {
                continue;
            }
            // Every live enemy is stopped with the normal move type; destroyed slots are skipped
            // above.
            Item.gameObject.GetComponent<npcMovement>().stopAutoMovement(genericMovement.moveType.normal);
        }
    }
    public void spawnTeachArrow(mapV3Pos mapV3Pos) {
        if (teachArrow) {
            UnityEngine.MonoBehaviour.Destroy(teachArrow.gameObject);
        }
        teachArrow = SingletonMonoBehavior<teachArrawFactory>.instance.spawn(mapV3Pos).transform;
    }
    public void spawnAlertCube(mapV3Pos mapV3Pos) {
        UnityEngine.GameObject alertCubeGameObject = UnityEngine.MonoBehaviour.Instantiate(alertCube);
        updateObjectModelPosParent(alertCubeGameObject.transform, mapV3Pos);
    }
    public void spawnAlertCantwalk(mapV3Pos mapV3Pos) {
        UnityEngine.GameObject AlertCantwalkGameObject = UnityEngine.MonoBehaviour.Instantiate(AlertCantwalk);
        updateObjectModelPosParent(AlertCantwalkGameObject.transform, mapV3Pos);
    }
    public void spawnKey(mapV3Pos mapV3Pos) {
        GameObject keyObject = SingletonMonoBehavior<keyFactory>.instance.spawn(mapV3Pos);
        // The key box below records the spawned key as its MeshTransform, so removekey can find
        // and destroy it. The key is then parented onto that box.
        SingletonMonoBehavior<gameModel>.instance.findBoxTransformInFoot(mapV3Pos).GetComponent<keyBox>().MeshTransform = keyObject.transform;
        updateObjectModelPosParent(keyObject.transform, SingletonMonoBehavior<gameModel>.instance.findBoxMapv3PosInFoot(mapV3Pos));
    }
    public void removekey(mapV3Pos boxPos) {
        // This overload looks up the box at boxPos itself, not one level below it, so boxPos must
        // be the key box's own position.
        UnityEngine.MonoBehaviour.Destroy(SingletonMonoBehavior<gameModel>.instance.findBoxTransform(boxPos).gameObject.GetComponent<keyBox>().MeshTransform.gameObject);
    }
    public void removekey(keyBox Box) {
        UnityEngine.MonoBehaviour.Destroy(Box.MeshTransform.gameObject);
    }
    public GameObject ReCreateMesh(mapV3Pos mapV3Pos, int meshIndex) {
        // Replaces the box at mapV3Pos with a new mesh. The old object is destroyed, the new one
        // is instantiated under the column parent found through findBlockData, and it is placed at
        // local y equal to Height.
        UnityEngine.MonoBehaviour.print((string)mapV3Pos);
        UnityEngine.MonoBehaviour.print(meshIndex);
        GameObject MeshPrefabg = null;
        // A height above 0 asks boxMeshBase for the non-floor variant; height 0 or less asks for
        // the floor variant. Both are chosen by roll and meshIndex.
        if (mapV3Pos.Height > 0) {
            MeshPrefabg = SingletonMonoBehavior<boxMeshBase>.instance.getObject(mapV3Pos.Roll, false, meshIndex);
        }else {
            MeshPrefabg = SingletonMonoBehavior<boxMeshBase>.instance.getObject(mapV3Pos.Roll, true, meshIndex);
        }

        //現在のブロック
        Transform nowTransform = SingletonMonoBehavior<gameModel>.instance.findBoxTransform(mapV3Pos);
        //destroy
        MonoBehaviour.Destroy(nowTransform.gameObject);
        //create
        GameObject newMesh = MonoBehaviour.Instantiate(MeshPrefabg, SingletonMonoBehavior<gameModel>.instance.findBlockData(new SingleBlockBaseData(mapV3Pos.Roll, mapV3Pos.Index)).parent);
        //save
        newMesh.transform.localPosition = new Vector3(0, mapV3Pos.Height, 0);
        // The new mesh is written into the childBlock slot for its height, so later lookups by
        // position reach it instead of the destroyed object.
        SingletonMonoBehavior<mapdata>.instance.allBlockList[mapV3Pos.Roll].blockList[mapV3Pos.Index].childBlock[mapV3Pos.Height] = newMesh.transform;
        return newMesh;
    }
    public GameObject randomReCrateMesh(mapV3Pos mapV3Pos) {
        UnityEngine.MonoBehaviour.print((string)mapV3Pos);
        // Returns null with no change for rolls below MapGenScript.whichRollStartHaveBlock or for
        // heights below 1, so callers must handle a null result.
        if(mapV3Pos.Roll < SingletonMonoBehavior<MapGenScript>.instance.whichRollStartHaveBlock || mapV3Pos.Height < 1) {
            return null;
        }
        // Past the guard, the steps match ReCreateMesh except that the prefab is a random pick for
        // the roll.
        GameObject MeshPrefabg = SingletonMonoBehavior<boxMeshBase>.instance.getRandomObject(mapV3Pos.Roll);

        //現在のブロック
        Transform nowTransform = SingletonMonoBehavior<gameModel>.instance.findBoxTransform(mapV3Pos);
        //destroy
        MonoBehaviour.Destroy(nowTransform.gameObject);
        //create
        GameObject newMesh = MonoBehaviour.Instantiate(MeshPrefabg, SingletonMonoBehavior<gameModel>.instance.findBlockData(new SingleBlockBaseData(mapV3Pos.Roll, mapV3Pos.Index)).parent);
        //save
        newMesh.transform.localPosition = new Vector3(0, mapV3Pos.Height, 0);
        SingletonMonoBehavior<mapdata>.instance.allBlockList[mapV3Pos.Roll].blockList[mapV3Pos.Index].childBlock[mapV3Pos.Height] = newMesh.transform;
        return newMesh;
    }
    public void spawnPathShowUpAroundPlayer() {
        // With no player there is nothing to place markers around.
        if (!SingletonMonoBehavior<gameModel>.instance.player) {
            return;
        }
        // The order is Left, Right, In, Out. Index 2 (In) is the only direction checked for the
        // centre special case below.
        mapV3Pos[] neighbourPosArray = new mapV3Pos[4];
        neighbourPosArray[0] = SingletonMonoBehavior<gameModel>.instance.moveConverter(SingletonMonoBehavior<gameModel>.instance.playerCurPos, genericMovement.Direction.Left);
        neighbourPosArray[1] = SingletonMonoBehavior<gameModel>.instance.moveConverter(SingletonMonoBehavior<gameModel>.instance.playerCurPos, genericMovement.Direction.Right);
        neighbourPosArray[2] = SingletonMonoBehavior<gameModel>.instance.moveConverter(SingletonMonoBehavior<gameModel>.instance.playerCurPos, genericMovement.Direction.In);
        neighbourPosArray[3] = SingletonMonoBehavior<gameModel>.instance.moveConverter(SingletonMonoBehavior<gameModel>.instance.playerCurPos, genericMovement.Direction.Out);
        for (int index = 0; index < neighbourPosArray.Length; index++) {
            mapV3Pos Item = neighbourPosArray[index];
            // If stepping In has no target, the player holds every key, and the player stands
            // level with the spot above the centre, a marker is placed at (0, 0, centreHeight + 1)
            // instead. For example, a centre height of 2 gives a marker at (0, 0, 3).
            if (index == 2 && Item == mapV3Pos.nullNumber && SingletonMonoBehavior<gameModel>.instance.checkIsPlayerGetAllKey()) {
                if (SingletonMonoBehavior<gameModel>.instance.checkTwoMapv3PosIsSameYLocalPosition(SingletonMonoBehavior<gameModel>.instance.playerCurPos, new mapV3Pos(0, 0, SingletonMonoBehavior<mapdata>.instance.centreMapV3Pos.Height + 1))) {
                    GameObject centreParticle = spawnPathShowUpParticle(new mapV3Pos(0, 0, SingletonMonoBehavior<mapdata>.instance.centreMapV3Pos.Height + 1));
                    centreParticle.GetComponentInChildren<playerClickCollider>().clickMapV3Pos = new mapV3Pos(0, 0, SingletonMonoBehavior<mapdata>.instance.centreMapV3Pos.Height + 1);
                    continue;
                }
            }
            // A neighbour gets a marker only if something may spawn there, it is on the same
            // visual level as the player, and it is not an enemy's seeker position.
            if (!SingletonMonoBehavior<gameModel>.instance.InquireThisBlockCanSpawnSomething(Item)) {
                continue;
            }
            if (!SingletonMonoBehavior<gameModel>.instance.checkTwoMapv3PosIsSameYLocalPosition(SingletonMonoBehavior<gameModel>.instance.playerCurPos, Item)) {
                continue;
            }
            bool isSkip = false;
            foreach(mapV3Pos mapV3Pos in SingletonMonoBehavior<gameModel>.instance.npcPointSeekerData) {
                if(Item == mapV3Pos) {
                    isSkip = true;
                    break;
                }
            }
            if (isSkip) {
                continue;
            }
            GameObject pathShowUpParticle = spawnPathShowUpParticle(Item);
            playerClickCollider ParticleClickCollider = pathShowUpParticle.GetComponentInChildren<playerClickCollider>();
            // The marker's click collider carries the target position, so clicking it reports that
            // step.
            ParticleClickCollider.clickMapV3Pos = Item;
        }
    }
    public void removePathShowPacticle() {
        // The markers are destroyed but the list keeps its destroyed references; endRewindCirecle
        // replaces the list right after calling this.
        foreach(GameObject pathShowUpParticle in SingletonMonoBehavior<gameModel>.instance.pathShowUpParticleList) {
            MonoBehaviour.Destroy(pathShowUpParticle);
        }
    }
    public GameObject spawnPathShowUpParticle(mapV3Pos where) {
        return SingletonMonoBehavior<pathShowUpParticleFactory>.instance.spawn(where);
    }
    public GameObject spawnParticle(mapV3Pos where, particleChooseEnum particleChooseEnum) {
        // The chosen prefab is parented to the box at where, half a unit above the box origin.
        // particleDistribution returns null for any value outside its four cases.
        GameObject processPacitcle = MonoBehaviour.Instantiate(particleDistribution(particleChooseEnum), SingletonMonoBehavior<gameModel>.instance.findBoxTransform(where));
        processPacitcle.transform.localPosition = new Vector3(0, 0.5f, 0);
        return processPacitcle;
    }
    public void AffectedGearSpawnPacticle() {
        // The loop counts by seekerFindedHeightChangeMarkBoxsData but reads positions from
        // heightChangeMarkPointSeekerData at the same index, so the two lists are read as
        // parallel. Only marks on roll selectedLoop - 1 get a particle; for example, selectedLoop
        // 3 picks marks on roll 2.
        for (int i = 0; i < SingletonMonoBehavior<gameModel>.instance.seekerFindedHeightChangeMarkBoxsData.Count; i++) {
            if (SingletonMonoBehavior<gameModel>.instance.heightChangeMarkPointSeekerData[i].Roll != SingletonMonoBehavior<circleSlide>.instance.selectedLoop - 1) {
                continue;
            }
            spawnGearParticle(SingletonMonoBehavior<gameModel>.instance.heightChangeMarkPointSeekerData[i]);
        }
    }
    public GameObject spawnGearParticle(mapV3Pos where) {
        return generalParticle(where, gearEffectPacticle);
    }
    public GameObject spawnFallenDownParticle(mapV3Pos where) {
        return generalParticle(where, fallenDownEffectPacticle);
    }
    public GameObject spawnPlayerWalkParticle() {
        // The walk particle appears on the box under the player's feet, not in the player's own
        // cell.
        return generalParticle(SingletonMonoBehavior<gameModel>.instance.findBoxMapv3PosInFoot(SingletonMonoBehavior<gameModel>.instance.playerCurPos), playerWalkPacticle);
    }
    public GameObject spawnNpcWalkParticle(int index) {
        // The index addresses npcPointSeekerData, and the particle goes on the box under that
        // enemy.
        return spawnNpcWalkParticle(SingletonMonoBehavior<gameModel>.instance.findBoxMapv3PosInFoot(SingletonMonoBehavior<gameModel>.instance.npcPointSeekerData[index]));
    }
    public GameObject spawnNpcWalkParticle(mapV3Pos where) {
        return generalParticle(where, enemyWalkPacticle);
    }
    public GameObject generalParticle(mapV3Pos where, GameObject pacticle) {
        // The particle is created without a parent, then updateObjectModelPosParent attaches it to
        // the box at where. The 5 second delayed Destroy removes it whether or not the effect has
        // finished.
        GameObject particle = UnityEngine.MonoBehaviour.Instantiate(pacticle);
        updateObjectModelPosParent(particle.transform, where);
        UnityEngine.MonoBehaviour.Destroy(particle, 5f);
        return particle;
    }
    GameObject particleDistribution(particleChooseEnum particleChooseEnum) {
        switch (particleChooseEnum) {
            case particleChooseEnum.point_in:
                return point_in;
            case particleChooseEnum.point_out:
                return point_out;
            case particleChooseEnum.track_in:
                return track_in;
            case particleChooseEnum.track_ing:
                return track_ing;
            default:
                break;
        }
        return null;
    }
    public void spawnFill(mapV3Pos mapV3Pos) {
        MonoBehaviour.print("spawnFill");
        // The fill box below stores the factory's object as its MeshTransform; removeFill destroys
        // that object later.
        SingletonMonoBehavior<gameModel>.instance.findBoxTransformInFoot(mapV3Pos).GetComponent<FillBox>().MeshTransform = SingletonMonoBehavior<FillFactory>.instance.spawn(mapV3Pos).transform;
    }
    public void removeFill(mapV3Pos boxPos) {
        // Like removekey by position, this reads the FillBox on the box at boxPos itself.
        UnityEngine.MonoBehaviour.Destroy(SingletonMonoBehavior<gameModel>.instance.findBoxTransform(boxPos).GetComponent<FillBox>().MeshTransform.gameObject);
    }
    public void removeFill(FillBox Box) {
        UnityEngine.MonoBehaviour.Destroy(Box.MeshTransform.gameObject);
    }
    public void spawnTurnDir(mapV3Pos mapV3Pos) {
        // Turn markers follow the pickup pattern: the turnDirBox below records the spawned marker
        // so removeTurnDir can destroy it.
        SingletonMonoBehavior<gameModel>.instance.findBoxTransformInFoot(mapV3Pos).GetComponent<turnDirBox>().MeshTransform = SingletonMonoBehavior<turnDirFactory>.instance.spawn(mapV3Pos).transform;
    }
    public void removeTurnDir(turnDirBox Box) {
        UnityEngine.MonoBehaviour.Destroy(Box.MeshTransform.gameObject);
    }
    public void spawnDynamicFill(mapV3Pos mapV3Pos) {
        MonoBehaviour.print("spawnDynamicFill");
        SingletonMonoBehavior<gameModel>.instance.findBoxTransformInFoot(mapV3Pos).GetComponent<dynamicFillBox>().MeshTransform = SingletonMonoBehavior<dynamicFillFactory>.instance.spawn(mapV3Pos).transform;
    }
    public void removeDynamicFill(dynamicFillBox Box) {
        UnityEngine.MonoBehaviour.Destroy(Box.MeshTransform.gameObject);
    }
    public void spawnDynamicOnceFill(mapV3Pos mapV3Pos) {
        SingletonMonoBehavior<gameModel>.instance.findBoxTransformInFoot(mapV3Pos).GetComponent<dynamicOnceFillBox>().MeshTransform = SingletonMonoBehavior<dynamicOnceFillFactory>.instance.spawn(mapV3Pos).transform;
    }
    public void removeDynamicOnceFill(dynamicOnceFillBox Box) {
        UnityEngine.MonoBehaviour.Destroy(Box.MeshTransform.gameObject);
    }
    public GameObject spawnSimpleParticlePath(mapV3Pos mapV3Pos) {
        // A copy at the same coordinates is passed on, with no height offset.
        return SingletonMonoBehavior<pathParticleFactory>.instance.spawn(new mapV3Pos(mapV3Pos.Roll, mapV3Pos.Index, mapV3Pos.Height));
    }
    public void createPathParticleWithExistTime(float existTime) {
        // Spawns a path particle at the player's current cell and destroys it after existTime
        // seconds through the removeAfterExistTime coroutine. StopAllCoroutines in endShowPathParticle also
        // cancels this timed removal.
        StartCoroutine(removeAfterExistTime(spawnSimpleParticlePath(SingletonMonoBehavior<gameModel>.instance.playerCurPos), existTime));
    }
    public void removePlayer() {
        if(SingletonMonoBehavior<gameModel>.instance.player == null) {
            Debug.Log("already remove");
        }
        GameObject.Destroy(SingletonMonoBehavior<gameModel>.instance.player);
    }
    public void startShowPathParticle() {
        // Spawning starts on the next gameController update that calls pathParticlePart, now that
        // the lock is open.
        SingletonMonoBehavior<gameController>.instance.registerUpdateDg(pathParticlePart);
        spawnPathLock = false;
    }
    public void endShowPathParticle() {
        SingletonMonoBehavior<gameController>.instance.UnregisterUpdateDg(pathParticlePart);
        // StopAllCoroutines stops every coroutine this component started, including a waiting
        // pathParticleSpawnEnumerator, any fall-down counters still running and pending timed
        // particle removals. The lock is set back to true afterwards, so pathParticlePart stays
        // inert even though updateDg still calls it.
        StopAllCoroutines();
        spawnPathLock = true;
        // Every object tagged ParticleCube in the scene is removed, whoever spawned it.
        foreach(GameObject particleCube in GameObject.FindGameObjectsWithTag("ParticleCube")) {
            UnityEngine.GameObject.Destroy(particleCube);
        }
    }
    void pathParticlePart() {
        if (!spawnPathLock) {
            StartCoroutine(pathParticleSpawnEnumerator());
        }
    }
    System.Collections.IEnumerator pathParticleSpawnEnumerator() {
        // The lock closes synchronously, because StartCoroutine runs the body up to its first
        // yield at once, so a second pathParticlePart call in the same frame finds it closed. A
        // particle appears only once the path holds at least two points. SpawnTime spaces the
        // spawns; 0.2 allows at most five per second.
        spawnPathLock = true;
        if (SingletonMonoBehavior<gameModel>.instance.playerPath.Count >= 2) {
            spawnSimpleParticlePath(SingletonMonoBehavior<gameModel>.instance.playerCurPos);
        }
        yield return new WaitForSeconds(pathParticleSetting.SpawnTime);
        spawnPathLock = false;
    }
    System.Collections.IEnumerator removeAfterExistTime(GameObject particle, float existTime) {
        yield return new WaitForSeconds(existTime);
        UnityEngine.MonoBehaviour.Destroy(particle);
    }
    /// <summary>
    /// _curSelected is the allBlockList index of the ring being rewound, and _before is the angle
    /// it returns to. Both are shared between startRewindCircle, circleRewind and endRewindCirecle.
    /// </summary>
    int _curSelected;
    float _before;
    canelSelectLerp canelSelectLerp;
    /// <summary>
    /// Turns ring curSelected back from angle cur to angle before along the shorter way around.
    /// Gameplay input is held in playerCanelMove until the lerp's completion callback restores
    /// playerRound.
    /// </summary>
    public void startRewindCircle(float cur, float before, int curSelected) {
        _curSelected = curSelected;
        _before = before;
        // result is cur minus before wrapped into 0 to 359. For example, cur 350 and before 10
        // give (340 + 360) % 360 = 340.
        float result = (cur - _before + 360) % 360;
        SingletonMonoBehavior<gameModel>.instance.gameStatus = gameModel.GameStatus.playerCanelMove;
        // These shifts of the target make the lerp take the short arc. With cur 350 and before 10:
        // result 340 is at least 180, and 10 + 340 - 360 = -10, so before becomes 370 and the ring
        // turns 20 degrees forward. With cur 10 and before 350: result 20 is under 180, and 350 +
        // 20 - 360 = 10 is above 0, so before becomes -10.
        if (result >= 180 && _before + result - 360 <= 0) {
            _before += 360;
        }
        if (result < 180 && _before + result - 360 > 0) {
            _before -= 360;
        }
        canelSelectLerp = new canelSelectLerp();
        // The lerp time scales at 0.01 per degree of gap, so a 20 degree rewind gets 0.2.
        // endRewindCirecle is passed as the completion callback.
        canelSelectLerp.startLerp(cur, _before, SingletonMonoBehavior<developerSetting>.instance.circleSetting.canelRewindCurve, 0.01f * Mathf.Abs(_before - cur), null, endRewindCirecle);
        SingletonMonoBehavior<gameController>.instance.registerUpdateDg(circleRewind);
    }
    public void endRewindCirecle() {
        // Snapping to _before sets the exact final pose; 370 is the same pose as 10. The ring's
        // angle data is refreshed from that pose (circleRewind refreshes it from the frame before,
        // which a cancel in the first drag frame leaves at the pointer's angle). The
        // height-change boxes for selectedLoop - 1 are then refreshed, step markers are rebuilt
        // around the player, and alreadyCanelMove is cleared.
        SingletonMonoBehavior<gameModel>.instance.gameStatus = gameModel.GameStatus.playerRound;
        SingletonMonoBehavior<gameController>.instance.UnregisterUpdateDg(circleRewind);
        SingletonMonoBehavior<mapdata>.instance.allBlockList[_curSelected].roll.localRotation = Quaternion.Euler(0, _before, 0);
        SingletonMonoBehavior<circleSlide>.instance.updateRollRotateAnglesData(_curSelected);
        SingletonMonoBehavior<gameController>.instance.singleRollHeightBoxEndViewChange(SingletonMonoBehavior<circleSlide>.instance.selectedLoop - 1);
        removePathShowPacticle();
        SingletonMonoBehavior<gameModel>.instance.pathShowUpParticleList = new List<GameObject>();
        spawnPathShowUpAroundPlayer();
        SingletonMonoBehavior<circleSlide>.instance.alreadyCanelMove = false;
    }
    void circleRewind() {
        // Once the lerp has finished, the per-frame poll does nothing while it waits to be
        // unregistered.
        if (!canelSelectLerp.isLerping) {
            return;
        }
        // Angle data and height-change boxes for the ring are refreshed each frame before this
        // frame's angle is applied.
        SingletonMonoBehavior<circleSlide>.instance.updateRollRotateAnglesData(_curSelected);
        SingletonMonoBehavior<circleSlide>.instance.heightChangeMarkBoxControll(_curSelected - 1);

        // update advances the lerp and returns this frame's angle.
        float angles = canelSelectLerp.update();
        SingletonMonoBehavior<mapdata>.instance.allBlockList[_curSelected].roll.localRotation = Quaternion.Euler(
            0, angles, 0);
        SingletonMonoBehavior<circleSlide>.instance.rotateCircleSoundCounter(angles);
    }

    public void resetBoxColorToCorrectColor(mapV3Pos boxPos) {
        // Elevator and portal tiles always get their tag colour. Other tiles get the mark colour
        // once walked on and the default colour otherwise.
        switch (SingletonMonoBehavior<gameModel>.instance.findBoxTag(boxPos)) {
            case boxTag.elevator:
                paintBox(boxPos, SingletonMonoBehavior<developerSetting>.instance.colorDisplaySetting.elevatorBoxColor);
                break;
            case boxTag.portal:
                paintBox(boxPos, SingletonMonoBehavior<developerSetting>.instance.colorDisplaySetting.portalBoxColor);
                break;
            default:
                if (!SingletonMonoBehavior<gameModel>.instance.checkIsNotYetWalkedThisBox(boxPos)) {
                    paintBox(boxPos, SingletonMonoBehavior<developerSetting>.instance.colorDisplaySetting.markBoxColor);
                } else {
                    paintBox(boxPos, boxDefaultColor);
                }
                break;
        }
    }
    //塗るcolorマテリアルを付くのみ　_Colorにana
    public void paintBox(mapV3Pos boxPos, Color color) {
        // Renderer.material gives each renderer its own material instance when first read, so
        // tinting one box does not spread to others sharing the prefab material. A box with no
        // renderer under it is skipped after a log line.
        MonoBehaviour.print("paintBox");
        Transform boxTransform = SingletonMonoBehavior<gameModel>.instance.findBoxTransform(boxPos);
        Renderer itemRenderer = boxTransform.GetComponentInChildren<Renderer>();
        if (itemRenderer == null) {
            UnityEngine.MonoBehaviour.print("null");
            return;
        }
        // The shader is looked up by name on every call.
        itemRenderer.material.shader = Shader.Find("MatCap/Vertex/Textured Lit");
        itemRenderer.material.SetColor("_Color", color);
    }
    //すべてを最初の色に戻す
    public void repaintAllBox() {
        // Only a Renderer on the tagged object itself is read, so a tagged object whose renderer
        // sits on a child is skipped. Tiles already showing boxDefaultColor are left as they are.
        foreach (GameObject boxMesh in GameObject.FindGameObjectsWithTag("box")) {
            Transform MeshTransform = boxMesh.transform;
            if (MeshTransform.tag != "box") {
                MeshTransform = SingletonMonoBehavior<gameModel>.instance.findBoxTransformMeshPackSearchDown(MeshTransform);
            }
            Renderer itemRenderer = MeshTransform.GetComponent<Renderer>();
            if (itemRenderer == null) {
                continue;
            }
            if (itemRenderer.material.GetColor("_Color") == boxDefaultColor) {
                continue;
            }
            itemRenderer.material.shader = Shader.Find("MatCap/Vertex/Textured Lit");
            itemRenderer.material.SetColor("_Color", boxDefaultColor);
        }
    }
    public void paintPath() {
        for (int i = 0; i < SingletonMonoBehavior<gameModel>.instance.playerPath.Count; i++) {
            mapV3Pos itempos = SingletonMonoBehavior<gameModel>.instance.playerPath[i];
            // Each path point names the cell the player stands in, so the tile painted is the one
            // below it at Height - 1.
            paintBox(new mapV3Pos(itempos.Roll, itempos.Index, itempos.Height - 1), SingletonMonoBehavior<developerSetting>.instance.colorDisplaySetting.pathColor);
        }
    }

    public void repaintPath() {
        // Ends early on a missing or empty path, or when the first entry equals default(mapV3Pos).
        if (SingletonMonoBehavior<gameModel>.instance.playerPath == null) {
            return;
        }
        if (SingletonMonoBehavior<gameModel>.instance.playerPath.Count <= 0) {
            return;
        }
        if (SingletonMonoBehavior<gameModel>.instance.playerPath[0] == default(mapV3Pos)) {
            return;
        }
        for (int i = 0; i < SingletonMonoBehavior<gameModel>.instance.playerPath.Count; i++) {
            // Path points with no block beneath them are skipped.
            if (!SingletonMonoBehavior<gameModel>.instance.InquireThisBlockIsExist(new mapV3Pos(
            SingletonMonoBehavior<gameModel>.instance.playerPath[i].Roll,
            SingletonMonoBehavior<gameModel>.instance.playerPath[i].Index,
            SingletonMonoBehavior<gameModel>.instance.playerPath[i].Height - 1))
            ) {
                continue;
            }
            // For each path point, markedPosList is scanned in order. A marked box directly under
            // the point is painted the mark colour and ends the scan. Every marked entry checked
            // before a match resets the tile under the point. With an empty markedPosList the tile
            // is left unchanged.
            foreach (mapV3Pos mapV3Pos in SingletonMonoBehavior<gameModel>.instance.markedPosList) {
                if (SingletonMonoBehavior<gameModel>.instance.playerPath[i] == new mapV3Pos(
                mapV3Pos.Roll,
                mapV3Pos.Index,
                mapV3Pos.Height + 1)) {
                    paintBox(mapV3Pos, SingletonMonoBehavior<developerSetting>.instance.colorDisplaySetting.markBoxColor);
                    break;
                }
                mapV3Pos itempos = SingletonMonoBehavior<gameModel>.instance.playerPath[i];
                resetBoxColorToCorrectColor(SingletonMonoBehavior<gameModel>.instance.findBoxMapv3PosInFoot(itempos));
            }
        }
    }
    public void paintPlayerPathFindedPath() {
        foreach (mapV3Pos mapV3Pos in SingletonMonoBehavior<gameModel>.instance.playerPath) {
            // Paints the tile under every path point plain blue.
            paintBox(SingletonMonoBehavior<gameModel>.instance.findBoxMapv3PosInFoot(mapV3Pos), Color.blue);
        }
    }
    public void repaintPlayerPathFindedPath() {
        MonoBehaviour.print("repaintPlayerPathFindedPath");
        foreach (mapV3Pos mapV3Pos in SingletonMonoBehavior<gameModel>.instance.playerPath) {
            // Restores every tile under the path to the colour its tag and walked state call for.
            resetBoxColorToCorrectColor(SingletonMonoBehavior<gameModel>.instance.findBoxMapv3PosInFoot(mapV3Pos));
        }
    }
    public void playPointerAniAndChangeRotation() {
        GameObject pointerObject = GameObject.FindGameObjectWithTag("pointObject");
        // Each call adds 20 degrees of yaw, keeps pitch and roll, and restarts Pointer_move from
        // time 0 on layer 0.
        pointerObject.transform.rotation = Quaternion.Euler(pointerObject.transform.rotation.eulerAngles.x, pointerObject.transform.rotation.eulerAngles.y + 20, pointerObject.transform.rotation.eulerAngles.z);
        pointerObject.GetComponentInChildren<Animator>().Play("Pointer_move", 0, 0);
    }
    public void changeBoxHeight(mapV3Pos boxPos, int newHeight) {
        // The box's local y is set straight to newHeight; no buildLocalHeight offset is applied
        // here.
        SingletonMonoBehavior<gameModel>.instance.findBoxTransform(boxPos).localPosition = new Vector3(0, newHeight, 0);
    }
    public void updatePlayerModelPosParent() {
        // The player is parented to the box under its feet, so it rides along when that ring
        // rotates.
        updateObjectModelPosParent(SingletonMonoBehavior<gameModel>.instance.player.transform, SingletonMonoBehavior<gameModel>.instance.findBoxMapv3PosInFoot(SingletonMonoBehavior<gameModel>.instance.playerCurPos));
    }
    public void updateObjectModelPosParent(Transform objectTranform,mapV3Pos curPos) {
        // Parents an object to the box at curPos. With no box there, it goes under the column
        // parent at local y Height - 1, so an empty cell at height 3 gives y 2. On a gear box it
        // rides the moving gear mesh one unit up; on any other box it sits at the box origin.
        Transform parentBoxTransform = SingletonMonoBehavior<gameModel>.instance.findBoxTransform(curPos);
        if (parentBoxTransform == null) {
            objectTranform.parent = SingletonMonoBehavior<mapdata>.instance.allBlockList[curPos.Roll].blockList[curPos.Index].parent;
            objectTranform.localPosition = new Vector3(0, curPos.Height - 1, 0);
        }
        else {
            objectTranform.parent = parentBoxTransform;
            if (parentBoxTransform.gameObject.GetComponent<heightChangeMarkBox>()) {
                heightChangeMarkBox boxClass =parentBoxTransform.gameObject.GetComponent<heightChangeMarkBox>();
                objectTranform.parent = boxClass.MeshTransform;
                objectTranform.localPosition = new Vector3(0, 1, 0);
            }
            else {
                objectTranform.localPosition = new Vector3(0, 0, 0);
            }
        }
    }

    public void updatePlayerModelToMouse2DPos() {
        // While the dropped piece is in its failed state, the piece is not moved with the pointer.
        if (SingletonMonoBehavior<gameController>.instance.isFailDropDownPlayerChess) {
            return;
        }
        // developerSetting picks how the held piece follows the pointer. method2 uses the box the
        // pointer is over and falls back to the camera ray when there is none; method3 raycasts
        // for a box first.
        switch (SingletonMonoBehavior<developerSetting>.instance.experimentFeaturesSetting.experimentFeatures) {
            case experimentFeaturesSetting.experimentFeaturesEnum.method1:
                followByCamera();
                break;
            case experimentFeaturesSetting.experimentFeaturesEnum.method2:
                if (SingletonMonoBehavior<gameController>.instance.playerMouseHitCollider) {
                    followByHitBox();
                }else {
                    followByCamera();
                }
                    break;
            case experimentFeaturesSetting.experimentFeaturesEnum.method3:
                followByBox();
                break;
            default:
                break;
        }
    }
    Vector3 followByBox() {
        // On a hit, the piece floats whenPlayerHitDropDownPointChessHeight above the hit point; on
        // a miss, the camera-ray placement is used instead.
        Ray ray = Camera.main.ScreenPointToRay(mousePosData.PlayerClickPosition);
        Vector3 chessPos = new Vector3();
        RaycastHit raycastHit = SingletonMonoBehavior<gameModel>.instance.findColliderBoxRaycastHit(ray);
        Collider raycastCollider = raycastHit.collider;
        if (raycastCollider) {
            Vector3 point = raycastHit.point;
            chessPos = new Vector3(point.x, point.y + SingletonMonoBehavior<developerSetting>.instance.experimentFeaturesSetting.whenPlayerHitDropDownPointChessHeight, point.z);
        }else {
            return followByCamera();
        }
        updatePlayerModelPos(chessPos);
        return chessPos;
    }
    Vector3 followByHitBox() {
        // Uses the hit collider's transform position rather than the exact hit point, so the piece
        // snaps over the box centre.
        Vector3 point = SingletonMonoBehavior<gameController>.instance.playerMouseHitCollider.transform.position;
        Vector3 chessPos = new Vector3(point.x, point.y + SingletonMonoBehavior<developerSetting>.instance.experimentFeaturesSetting.whenPlayerHitDropDownPointChessHeight, point.z);
        updatePlayerModelPos(chessPos);
        return chessPos;
    }
    Vector3 followByCamera() {
        // pickUpHeight is indexed by maxRollNumber - 2, so it needs an entry for each board size;
        // for example, five rolls read index 3.
        float parperHeight = SingletonMonoBehavior<developerSetting>.instance.experimentFeaturesSetting.pickUpHeight[SingletonMonoBehavior<circleSlide>.instance.maxRollNumber - 2];
        Ray ray = Camera.main.ScreenPointToRay(mousePosData.PlayerClickPosition);
        // GetPoint measures distance along the ray from the camera, not world height.
        Vector3 onZ = ray.GetPoint(parperHeight);
        updatePlayerModelPos(onZ);
        return onZ;
    }
    public void updatePlayerModelPos(Vector3 worldPos) {
        // Nothing is moved when no player exists.
        if (!SingletonMonoBehavior<gameModel>.instance.checkIsPlayerExist()) {
            return;
        }
        updateObjectModelPos(SingletonMonoBehavior<gameModel>.instance.player, worldPos);
    }
    public void updateObjectModelPos(GameObject modelObject, Vector3 worldPos) {
        // Setting the world position afterwards fixes where the object ends up.
        modelObject.transform.localPosition = new Vector3(0, 0, 0);
        modelObject.transform.position = worldPos;
    }
    public void centerLookAtPlayer() {
        centerLookAtSomeObject(SingletonMonoBehavior<gameModel>.instance.player);
    }

    public void centerLookAtCamera() {
        centerLookAtSomeObject(Camera.main.gameObject);
    }
    public void centerLookAtSomeObject(GameObject target) {
        // Each call turns the centre a fraction deltaTime / 2.5 of the remaining way; at 60 frames
        // per second that is about 0.0067 per frame, so it eases in rather than snapping.
        float turnFraction = Time.deltaTime / 2.5f;
        GameObject centreObject = SingletonMonoBehavior<mapdata>.instance.allBlockList[0].blockList[0].parent.gameObject;
        // The target point takes the centre's own y, so only the horizontal direction to the
        // target counts.
        Quaternion objectModelLookAtRotation = SingletonMonoBehavior<gameModel>.instance.getObjectModelLookAtRotation(centreObject, new Vector3(target.transform.position.x, centreObject.transform.position.y, target.transform.position.z));
        centreObject.transform.rotation = Quaternion.Slerp(centreObject.transform.rotation, objectModelLookAtRotation, turnFraction);
    }
    void FaceAtUpdate() {
    }
    public void updateBlockHeightOff(SingleBlockBaseData SingleBlockBaseData) {
        blockDataClass blockDataClass = SingletonMonoBehavior<gameModel>.instance.findBlockData(SingleBlockBaseData);
        Transform parent = blockDataClass.parent;
        int heightOffset = blockDataClass.heightOffset;
        // Adds heightOffset to the world y on every call, so two calls with offset 2 raise the
        // column by 4.
        parent.position = new Vector3(parent.position.x, parent.position.y + heightOffset, parent.position.z);
    }
    public void deleteBlockModel(mapV3Pos mapV3Pos) {
        GameObject.Destroy(SingletonMonoBehavior<gameModel>.instance.findBoxTransform(mapV3Pos).gameObject);
    }

    /// <summary>
    /// Chess things (arrows, enemies, keys, minecarts), the player alone, and board columns are
    /// tracked in separate lists because they start their lerps at different times and are written
    /// differently each frame.
    /// </summary>
    List<InitializeFallDown> initializeChessThingFallDownList = new List<InitializeFallDown>();
    List<InitializeFallDown> initializeLastFallDownList = new List<InitializeFallDown>();
    List<InitializeFallDown> initializeFallDownList = new List<InitializeFallDown>();

    public void InitializeFallDownBoard() {
        StartCoroutine(InitializefinishCountDown());
        // Every ring from roll 2 up to maxRollNumber gets its own delayed start; rolls 0 and 1 do
        // not move.
        for (int i = 2; i < SingletonMonoBehavior<circleSlide>.instance.maxRollNumber + 1; i++) {
            StartCoroutine(InitializeFallDownWaiter(i));
        }
        // Only the drop-in variant animates pieces; the rise variant moves the board alone.
        if (falldownOrFallUp) {
            StartCoroutine(startInitializeChessThingFallDownCounter());
            StartCoroutine(startInitializeLastFallDownCounter());
        }
    }

    void ResetBoardToAir(float height) {
        for (int i = 2; i < SingletonMonoBehavior<circleSlide>.instance.maxRollNumber + 1; i++) {
            allblockListClass ring = SingletonMonoBehavior<mapdata>.instance.allBlockList[i];
            for (int j = 0; j < ring.blockList.Count; j++) {
                Transform parentTransform = SingletonMonoBehavior<gameModel>.instance.findBlockTransform(new SingleBlockBaseData(i, j));
                // Each column's local y becomes height minus buildLocalHeight; with height 1000
                // and buildLocalHeight 1 that is 999.
                parentTransform.localPosition = new Vector3(parentTransform.localPosition.x, height - SingletonMonoBehavior<gameController>.instance.buildLocalHeight, parentTransform.localPosition.z);
            }
        }
    }

    void ResetChessThingToAir(float height) {
        //player
        InitializeFallDown player = new InitializeFallDown(new InitializeFallDownFloatLerp(), SingletonMonoBehavior<gameModel>.instance.player.transform);
        initializeLastFallDownList.Add(player);
        player.OrlPos = SingletonMonoBehavior<gameModel>.instance.player.transform.localPosition.y;
        SingletonMonoBehavior<gameModel>.instance.player.transform.localPosition = new Vector3(SingletonMonoBehavior<gameModel>.instance.player.transform.localPosition.x, height - SingletonMonoBehavior<gameController>.instance.buildLocalHeight, SingletonMonoBehavior<gameModel>.instance.player.transform.localPosition.z);
        //arrow
        foreach (Transform Item in SingletonMonoBehavior<gameModel>.instance.arrowObjectsData) {
            // For every piece, the resting local y is saved in OrlPos before the piece is lifted;
            // destroyed entries are skipped.
            InitializeFallDown fallDown = new InitializeFallDown(new InitializeFallDownFloatLerp(), Item);
            if (!Item) {
                continue;
            }
            initializeChessThingFallDownList.Add(fallDown);
            fallDown.OrlPos = Item.localPosition.y;
            Item.localPosition = new Vector3(Item.localPosition.x, height - SingletonMonoBehavior<gameController>.instance.buildLocalHeight, Item.localPosition.z);
        }
        //npc
        foreach (Transform Item in SingletonMonoBehavior<gameModel>.instance.npcObjectsData) {
            InitializeFallDown fallDown = new InitializeFallDown(new InitializeFallDownFloatLerp(), Item);
            if (!Item) {
                continue;
            }
            initializeChessThingFallDownList.Add(fallDown);
            fallDown.OrlPos = Item.localPosition.y;
            Item.localPosition = new Vector3(Item.localPosition.x, height - SingletonMonoBehavior<gameController>.instance.buildLocalHeight, Item.localPosition.z);
        }
        foreach (keyBox Item in SingletonMonoBehavior<gameModel>.instance.seekerFindedkeyBoxsData) {
            // Keys are moved through their MeshTransform, the spawned key object, not the key box
            // itself.
            InitializeFallDown fallDown = new InitializeFallDown(new InitializeFallDownFloatLerp(), Item.MeshTransform);
            if (!Item) {
                continue;
            }
            initializeChessThingFallDownList.Add(fallDown);
            fallDown.OrlPos = Item.MeshTransform.localPosition.y;
            Item.MeshTransform.localPosition = new Vector3(Item.MeshTransform.localPosition.x, height - SingletonMonoBehavior<gameController>.instance.buildLocalHeight, Item.MeshTransform.localPosition.z);
        }
        foreach (Transform Item in SingletonMonoBehavior<gameModel>.instance.minercartObjectsData) {
            InitializeFallDown fallDown = new InitializeFallDown(new InitializeFallDownFloatLerp(), Item);
            if (!Item) {
                continue;
            }
            initializeChessThingFallDownList.Add(fallDown);
            fallDown.OrlPos = Item.localPosition.y;
            Item.localPosition = new Vector3(Item.localPosition.x, height - SingletonMonoBehavior<gameController>.instance.buildLocalHeight, Item.localPosition.z);
        }
    }

    public IEnumerator startInitializeFallDownCounter() {
        // Fresh lists drop entries from any earlier sequence before new ones are collected.
        initializeFallDownList = new List<InitializeFallDown>();
        initializeChessThingFallDownList = new List<InitializeFallDown>();
        initializeLastFallDownList = new List<InitializeFallDown>();

        // While subscribed, InitializeFallDownUpdate runs on every gameViewUpdate;
        // InitializefinishCountDown unsubscribes it.
        if (initializeFallDownSettingInDeveloperSetting.isNeedInitializeFallDown) {
            updateDg += InitializeFallDownUpdate;
        }
        SingletonMonoBehavior<gameModel>.instance.player.GetComponentInChildren<playerAnimatorScript>().setTake();
        // Captured before any lifting, so it holds the player's resting height.
        playerOrlV3PosY = SingletonMonoBehavior<gameModel>.instance.player.transform.position.y - SingletonMonoBehavior<gameController>.instance.buildLocalHeight;
        if (falldownOrFallUp) {
            // Drop-in lifts columns and pieces to 1000. The rise variant puts columns at height 0
            // and leaves pieces where they are.
            ResetBoardToAir(1000);
            ResetChessThingToAir(1000);
        }
        else {
            ResetBoardToAir(0);
        }
        // After this wait, the per-roll timers start.
        yield return new WaitForSeconds(initializeFallDownSettingInDeveloperSetting.waitHowManySecondToEnterFallDownProgress);
        InitializeFallDownBoard();
    }
    public IEnumerator startInitializeChessThingFallDownCounter() {
        int maxRollNumber = SingletonMonoBehavior<circleSlide>.instance.maxRollNumber;
        // Chess things start falling once the last ring has started, plus
        // chessThingFallDownSecondWait.
        yield return new WaitForSeconds(
            getRollSecond(maxRollNumber)
            + initializeFallDownSettingInDeveloperSetting.chessThingFallDownSecondWait);
        foreach(InitializeFallDown Item in initializeChessThingFallDownList) {
            writeLerpDataToFallDownClass(Item);
        }

    }
    public IEnumerator startInitializeLastFallDownCounter() {
        int maxRollNumber = SingletonMonoBehavior<circleSlide>.instance.maxRollNumber;
        yield return new WaitForSeconds(
            getRollSecond(maxRollNumber) 
            + initializeFallDownSettingInDeveloperSetting.playerChessFallDownsecondWait);
        // The player is put back at its saved local y minus buildLocalHeight.
        InitializeFallDown item = initializeLastFallDownList[0];
        item.blockTransform.localPosition = new Vector3(
            item.blockTransform.localPosition.x,
            item.OrlPos - SingletonMonoBehavior<gameController>.instance.buildLocalHeight,
            item.blockTransform.localPosition.z);
        //plyaer
        if (falldownOrFallUp) {
            // In drop-in mode the player is placed on a horizontal circle of radius
            // playerDropDownDisantce around the world origin, at a random whole-degree bearing
            // from 0 to 359. gameController then brings it back to its box.
            SingletonMonoBehavior<gameModel>.instance.player.transform.position = Quaternion.Euler(0, UnityEngine.Random.Range(0, 360), 0) * Vector3.forward * initializeFallDownSettingInDeveloperSetting.playerDropDownDisantce;
            SingletonMonoBehavior<gameController>.instance.startResetPlayerModelToOrlPosBox();
        }
        StartCoroutine(finishCountDown());
    }
    private IEnumerator finishCountDown() {
        // After chessReturnTime, play resumes in playerRound and gameController is told the
        // drop-in has ended.
        yield return new WaitForSeconds(
            SingletonMonoBehavior<developerSetting>.instance.playerMovementSetting.chessReturnTime);
        SingletonMonoBehavior<gameModel>.instance.gameStatus = gameModel.GameStatus.playerRound;
        SingletonMonoBehavior<gameController>.instance.ONFallDownProgressEnd();
    }
    private IEnumerator InitializefinishCountDown() {

        // The wait covers the last ring's start delay, the longest single lerp (Second +
        // SecondRandomValue) and playerChessFallDownsecondWait.
        float waitSecond = getRollSecond(SingletonMonoBehavior<circleSlide>.instance.maxRollNumber) + initializeFallDownSettingInDeveloperSetting.playerChessFallDownsecondWait + initializeFallDownSettingInDeveloperSetting.Second + initializeFallDownSettingInDeveloperSetting.SecondRandomValue;
        yield return new WaitForSeconds(waitSecond);
        // Only the rise variant reports its end here; drop-in reports through finishCountDown.
        if (!falldownOrFallUp) {
            SingletonMonoBehavior<gameController>.instance.ONFallUpProgressEnd();
        }
        updateDg -= InitializeFallDownUpdate;
    }


    private IEnumerator InitializeFallDownWaiter(int nowDoPartIndex) {
        // Each ring waits its own offset from getRollSecond, then starts a lerp for every column
        // in it.
        yield return new WaitForSeconds(getRollSecond(nowDoPartIndex));
        allblockListClass ring = SingletonMonoBehavior<mapdata>.instance.allBlockList[nowDoPartIndex];
        //block
        for (var j = 0; j < ring.blockList.Count; j++) {
            startFallDownSingleBlockChild(new SingleBlockBaseData(nowDoPartIndex, j));
        }
    }
    private float getRollSecond(float roll) {
        // Roll 2 starts at once and each later roll waits one more step; with a step of 0.2, rolls
        // 2 to 5 start at 0, 0.2, 0.4 and 0.6 seconds.
        float fallDownSecondWaiter = initializeFallDownSettingInDeveloperSetting.fallDownHowManyEachRollNeedSecondWait * (roll - 2);
        return fallDownSecondWaiter;
    }
    private InitializeFallDownSetting initializeFallDownSettingInDeveloperSetting {
        get { return SingletonMonoBehavior<developerSetting>.instance.InitializeFallDownSetting; }
    }

    private void startFallDownSingleBlockChild(SingleBlockBaseData SingleBlockBaseData) {
        Transform parentTransform = SingletonMonoBehavior<gameModel>.instance.findBlockTransform(SingleBlockBaseData);
        // A board column never sets OrlPos, so it keeps its default of 0, and the lerp ends at 0;
        // after the buildLocalHeight subtraction that matches the 0 - buildLocalHeight resting
        // value of ResetBoardToAir.
        InitializeFallDown item = new InitializeFallDown(new InitializeFallDownFloatLerp(), parentTransform);
        initializeFallDownList.Add(item);
        writeLerpDataToFallDownClass(item);
    }

    private void writeLerpDataToFallDownClass(InitializeFallDown initializeFallDown) {
        // All timing, distance and curve values are read from developerSetting on each call.
        float Second = initializeFallDownSettingInDeveloperSetting.Second;

        //预计掉落秒数的随机增减值
        float SecondRandomValue = initializeFallDownSettingInDeveloperSetting.SecondRandomValue;
        //掉落距离及其随机增减
        float height = initializeFallDownSettingInDeveloperSetting.height;
        float heightRandomValue = initializeFallDownSettingInDeveloperSetting.heightRandomValue;

        AnimationCurve initializeFallDownCurve = initializeFallDownSettingInDeveloperSetting.initializeFallDownCurve;

        if (falldownOrFallUp) {
            // Drop-in runs from OrlPos plus a random lift down to OrlPos; rise runs the other way.
            // With height 10, heightRandomValue 2 and OrlPos 0, the lift lies between 8 and 12,
            // and the length lies between Second - SecondRandomValue and Second +
            // SecondRandomValue.
            initializeFallDown.InitializeFallDownLerp.startLerp(UnityEngine.Random.Range(height - heightRandomValue, height + heightRandomValue) + initializeFallDown.OrlPos, initializeFallDown.OrlPos, initializeFallDownCurve, UnityEngine.Random.Range(Second - SecondRandomValue, Second + SecondRandomValue), null, initializeFallDownEndEvent) ;
        } else {
            initializeFallDown.InitializeFallDownLerp.startLerp(initializeFallDown.OrlPos, UnityEngine.Random.Range(height - heightRandomValue, height + heightRandomValue) + initializeFallDown.OrlPos, initializeFallDownCurve, UnityEngine.Random.Range(Second - SecondRandomValue, Second + SecondRandomValue), null, initializeFallDownEndEvent);
        }
    }
    private void InitializeFallDownUpdate() {
        // Board column values have buildLocalHeight subtracted, matching how ResetBoardToAir
        // placed them.
        foreach (InitializeFallDown Item in initializeFallDownList) {

            if (!Item.InitializeFallDownLerp.isLerping) {
                continue;
            }

            Item.blockTransform.localPosition = new Vector3(
                Item.blockTransform.localPosition.x,
                Item.InitializeFallDownLerp.update() - SingletonMonoBehavior<gameController>.instance.buildLocalHeight,
                Item.blockTransform.localPosition.z);
        }
        // Chess thing values are written as they are, because their OrlPos was stored as the raw
        // local y.
        foreach (InitializeFallDown Item in initializeChessThingFallDownList) {
            if (!Item.InitializeFallDownLerp.isLerping) {
                continue;
            }
            Item.blockTransform.localPosition = new Vector3(
                Item.blockTransform.localPosition.x,
                Item.InitializeFallDownLerp.update(),
                Item.blockTransform.localPosition.z);
        }
    }
    public void initializeFallDownEndEvent() {
    }
    public void resetFallUp() {
        // Resets the result and key count, hides talk and teaching UI, and ends a collapse still
        // in progress along with its quake sound.
        SingletonMonoBehavior<gameModel>.instance.gameResult = gameModel.GameResult.gameing;
        SingletonMonoBehavior<gameModel>.instance.curGetKeys = 0;
        SingletonMonoBehavior<uiView>.instance.triggerTalkOut();
        SingletonMonoBehavior<uiView>.instance.triggerTeachingOut();
        if (SingletonMonoBehavior<shrinkManager>.instance && SingletonMonoBehavior<shrinkManager>.instance.inShrink) {//如果正在倒塌，则强制结束
            SingletonMonoBehavior<shrinkManager>.instance.endShrink();
            SingletonMonoBehavior<audioEffectScript>.instance.endEarthQuake();
        }

        // Switching to the rise variant makes the next sequence lower the board to 0 and lerp it
        // upward, with no piece animation.
        falldownOrFallUp = false;
        StartCoroutine(startInitializeFallDownCounter());

    }

    /// <summary>
    /// Selects which of the four prefab fields particleDistribution returns.
    /// </summary>
    public enum particleChooseEnum {
        point_in,
        point_out,
        track_in,
        track_ing
    }
    /// <summary>
    /// Pairs a transform with its lerp and the resting local y it returns to.
    /// </summary>
    class InitializeFallDown {
        public Transform blockTransform;
        public float OrlPos;
        public InitializeFallDownFloatLerp InitializeFallDownLerp = new InitializeFallDownFloatLerp();
        public InitializeFallDown(InitializeFallDownFloatLerp Lerp, Transform transform) {
            // The passed lerp replaces the one made by the field initializer.
            InitializeFallDownLerp = Lerp;
            blockTransform = transform;
        }

    }
}
