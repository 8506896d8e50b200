/*
 * Binds the shared movement logic to the player: the box and path are gameModel's playerCurPos and
 * playerPath, and the model moves through gameView each frame. gameController hears about box
 * changes, the map core and the end of a move. A startFaceAt turn toggles the animator's isTurn
 * flag, and in pathfinding mode every NPC path is rebuilt after each box.
 */
using UnityEngine;
using System.Collections.Generic;

public class playerMovement : genericMovement {

	static playerMovement _instance;

	public void Awake() {
		// Equals(null) also catches an instance whose Unity object was destroyed, letting a new
		// player replace it; otherwise the first instance stays.
		if (_instance == null || _instance.Equals(null)) {
			_instance = this;
		}
	}

	public static playerMovement instance {
		get {
			return _instance;
		}
	}
	
	public override mapV3Pos curMapV3Pos {
		get {
			return SingletonMonoBehavior<gameModel>.instance.playerCurPos;
		}
		set {
			SingletonMonoBehavior<gameModel>.instance.playerCurPos = value;
		}
	}

	public override List<mapV3Pos> MovePath {
		get {
			return SingletonMonoBehavior<gameModel>.instance.playerPath;
		}
	}

	public override void OnStartMoving() {

	}

	public override void updateData() {
	}

	public override void OnObjectReadyMoveToNextTarget() {
	}

	public override void OnObjectReadyMoveToCore() {
	}

	public override void OnObjectMoving(){
		SingletonMonoBehavior<gameView>.instance.updatePlayerModelPos(lerpV3);
	}

	public override void OnObjectHitTheMapCore() {
		SingletonMonoBehavior<gameController>.instance.ONPlayerHitTheMapCore ();
	}

	/// <summary>
	/// Records NextPos as the last position and clears thisMoveInPortal before gameController
	/// reacts to the new position.
	/// </summary>
	public override void OnMoveToNextPos() {
		SingletonMonoBehavior<gameModel>.instance.playerLastPosition = NextPos;
		SingletonMonoBehavior<gameModel>.instance.thisMoveInPortal = false;
		SingletonMonoBehavior<gameController>.instance.ONCharacterChangePos ();

		if(SingletonMonoBehavior<developerSetting>.instance.npcSetting.npcMovementMethod == npcSetting.npcMovementMethodEnum.pathfinding)
		{
			refreshNpcPath ();		
		}
	}

  public override void OnNextPathBoxHaveAProblem()
  {
    SingletonMonoBehavior<gameModel>.instance.updatePlayerPath();
  }

  public override void OnFinishMovement() {
		// Skips the report once gameModel holds no player.
		if(SingletonMonoBehavior<gameModel>.instance.player == null) {
			return;
		}

        SingletonMonoBehavior<gameController>.instance.ONPlayerFinishedMove ();
	}

	public override void OnStartFaceAt() {
		SingletonMonoBehavior<gameModel>.instance.player.GetComponentInChildren<playerAnimatorScript>().setAnimatorBool(true, "isTurn");
	}

	public override void OnFinishFaceAt() {
		SingletonMonoBehavior<gameModel>.instance.player.GetComponentInChildren<playerAnimatorScript>().setAnimatorBool(false, "isTurn");
	}

	private void OnDestroy() {
		stopDelegateAndCoroutines ();
	}

	/// <summary>
	/// After every NPC path is recomputed and shortened, each NPC with data gets walkingIndex 0, so
	/// its next walk starts from the first point of its new path.
	/// </summary>
	private void refreshNpcPath()
	{
		SingletonMonoBehavior<gameModel>.instance.updateAllNpcPath ();
		SingletonMonoBehavior<gameModel>.instance.cutAllNpcPathLenghtPathfinding ();

		for (int i = 0; i < SingletonMonoBehavior<gameModel>.instance.npcObjectsData.Count; i++) 
		{
			if (SingletonMonoBehavior<gameModel>.instance.checkIsThisIndexHaveNpcData (i)) 
			{
				SingletonMonoBehavior<gameModel>.instance.npcObjectsData [i].gameObject.GetComponent<npcMovement>().walkingIndex = 0;
			}
		}
	}

	public override void inWalking() {
		SingletonMonoBehavior<gameModel>.instance.player.GetComponentInChildren<playerAnimatorScript>().setRunning(runningTime);
	}
}
