/*
 * Spawns the single player piece; if gameModel already holds a player, it returns null and spawns
 * nothing. After spawning it stores the player, clears the portal flag and records the start
 * position as the last position. Only then does it raise ONCharacterChangePos.
 */
using UnityEngine;
using DG.Tweening;

public class playerFactory : factory<playerFactory> {
    public playerFactory()
		: base() {
        /* 建構子段落 */
    }

    public override void init() {
        if (!check()) {
          loadPath = "Prefabs/factory/chess/Player_chess";
          spawnObject = Resources.Load(loadPath) as GameObject;
        }
    }
    public override GameObject spawn(mapV3Pos mapV3Pos) {
        if (gameModel.instance.player != null) {
          return null;
        }
        init();

        GameObject player = base.spawn(mapV3Pos);
        gameModel.instance.player = player;

        gameModel.instance.thisMoveInPortal = false;
        gameModel.instance.playerLastPosition = mapV3Pos;

        gameController.instance.ONCharacterChangePos();
        return player;
    }
}
