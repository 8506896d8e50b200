// Board elements: enemies, arrow shooters, minecarts and special boxes, each played from the start
// screen on a small level of example/levels (level10 .. level17) with the example's commands.
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Every test enters its level through Harness.EnterLevel, so it starts from a fresh world at the
/// player's first round. It then reads gameModel's parallel lists: the entry at index i of a
/// PointSeekerData list and the entry at index i of the matching ObjectsData or seekerFinded list
/// describe the same board element. Each test ends by asserting that Engine recorded no exception,
/// so a rule that threw mid-round fails even when the board ends up right.
/// </summary>
public class BoardTests
{
    /// <summary>
    /// Read on each use rather than stored, so it always refers to the model that is current after
    /// the latest EnterLevel.
    /// </summary>
    static gameModel Model => gameModel.instance;

    /// <summary>
    /// The arguments follow mapV3Pos's constructor order, so Cell(3, 1, 0) is roll 3, index 1,
    /// height 0.
    /// </summary>
    static mapV3Pos Cell(int roll, int index, int height) { return new mapV3Pos(roll, index, height); }

    /// <summary>Picks the piece up on (roll, from) and drops it on the neighbouring cell (toRoll, to), then lets the round run.</summary>
    static void Move(int roll, int from, int toRoll, int to)
    {
        // Source and target are both at height 1. The 2.5 second wait, longer than MoveCommands'
        // default of 2, lets the rest of the round finish before the asserts read the model.
        Harness.Run(Harness.MoveCommands(roll, from, 1, toRoll, to, 1, 2.5f));
    }

    [Fact]
    public void EnemyInRangeWalksUpAndKillsThePiece_TheOthersStay()
    {
        Harness.EnterLevel("level10");
        // The enemy is found by its starting cell, and that index is then used to read its later
        // position.
        int chaser = Model.npcPointSeekerData.IndexOf(Cell(3, 3, 1));
        mapV3Pos[] others = { Cell(2, 8, 1), Cell(3, 15, 2), Cell(2, 12, 1) }; // out of range, raised, walled in
        // The piece moves from (3,0) to (3,1), and the chaser steps once, from (3,3) to (3,2), to
        // reach it.
        Move(3, 0, 3, 1);
        Assert.Equal(Cell(3, 2, 1), Model.npcPointSeekerData[chaser]);
        Assert.Equal(gameModel.GameResult.gameLose, Model.gameResult);
        foreach (mapV3Pos other in others)
            Assert.True(Model.npcObjectsData[Model.npcPointSeekerData.IndexOf(other)]);
        Assert.Equal(new[] { Cell(2, 1, 1) }, Model.npcPaganPointSeekerData);
        Assert.True(Model.npcPaganObjectsData[0]);
        // A loss to an enemy adds nothing to EliminateNumber.
        Assert.Equal(0, Model.EliminateNumber);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void WithSurroundKillTheWalledInEnemyIsRemovedOnTheNextMove()
    {
        Harness.EnterLevel("level10");
        // The setting is switched on after entering the level, so it takes effect from the next
        // move.
        Harness.Run("set developerSetting npcSetting.surroundKill true");
        int walled = Model.npcPointSeekerData.IndexOf(Cell(2, 12, 1));
        int raised = Model.npcPointSeekerData.IndexOf(Cell(3, 15, 2));
        // The object is kept apart from its list slot, so both can be checked after the move.
        Transform enemy = Model.npcObjectsData[walled];
        Move(3, 0, 2, 0);
        Assert.False(Model.npcObjectsData[walled]);
        Assert.False(enemy); // its model is taken off the board too
        // The raised enemy at height 2 survives while the walled-in one is removed.
        Assert.True(Model.npcObjectsData[raised]);
        Assert.Equal(1, Model.EliminateNumber);
        // Removing an enemy does not end the game.
        Assert.Equal(gameModel.GameResult.gameing, Model.gameResult);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ShootersFireArrowsThatKillThePieceAnEnemyAndAShooter()
    {
        Harness.EnterLevel("level11");
        int target = Model.arrowShooterPointSeekerData.IndexOf(Cell(2, 10, 1));
        // The same index reads the shooter's box from the list that parallels the position list.
        arrowShooterBox hitShooter = Model.seekerFindedArrowShooterBoxsData[target];
        Move(3, 0, 3, 1);
        // Three arrows were fired this round, and by the end of the wait every arrow object has
        // been destroyed.
        Assert.Equal(3, Model.arrowObjectsData.Count);
        Assert.All(Model.arrowObjectsData, arrow => Assert.False(arrow));
        Assert.Equal(gameModel.GameResult.gameLose, Model.gameResult);
        Assert.False(Model.npcObjectsData[0]);
        Assert.Equal(1, Model.EliminateNumber);
        Assert.False(hitShooter);
        // The hit shooter's position slot is reset to default rather than removed, so the other
        // shooters keep their indices and the count of live shooters drops to 2.
        Assert.Equal(default(mapV3Pos), Model.arrowShooterPointSeekerData[target]);
        Assert.Equal(2, Model.seekerFindedArrowShooterBoxsData.Count(shooter => shooter));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ArrowsThatEndTogetherEndTheRoundOnce()
    {
        Harness.EnterLevel("level11");
        Move(3, 0, 2, 0);
        Move(2, 0, 2, 1);
        // Two moves give exactly two rounds, and control is back with the player.
        Assert.Equal((2, gameModel.GameStatus.playerRound), (Model.rounds, Model.gameStatus));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void MinecartsRunAlongTheirTrackTurnAtAWallAndCrush()
    {
        Harness.EnterLevel("level12");
        Move(3, 1, 2, 1);
        // The ordering key Roll * 16 + Index gives a fixed order to compare against, since every
        // index used here is below 16. For example, Cell(2, 1) gives 33 and Cell(3, 5) gives 53.
        Assert.Equal(new[] { Cell(2, 1, 1), Cell(3, 5, 1), Cell(3, 13, 1) }, Model.minercartPointSeekerData.OrderBy(c => c.Roll * 16 + c.Index));
        Assert.False(Model.npcObjectsData[0]);
        Assert.Equal(1, Model.EliminateNumber);
        Assert.Equal(gameModel.GameResult.gameLose, Model.gameResult);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PortalsOfOneSetMoveThePiece_AnotherSetDoesNot()
    {
        Harness.EnterLevel("level13");
        // Each portal cell's box must have a child object named portal(Clone).
        foreach (mapV3Pos portal in Model.portalPointSeekerData) // each portal box carries its model
            Assert.Contains(Model.findBlockTransform(new SingleBlockBaseData(portal.Roll, portal.Index)).gameObject.GetComponentsInChildren<Transform>(), t => t.name == "portal(Clone)");
        Move(3, 0, 2, 0);
        Assert.Equal(Cell(2, 0, 1), Model.playerCurPos);
        Move(2, 0, 2, 1);
        // Dropping the piece on (2,1) sends it to (2,8).
        Assert.Equal(Cell(2, 8, 1), Model.playerCurPos);
        Move(2, 8, 2, 9);
        // Stepping from (2,8) to (2,9) does not teleport the piece, and it picks up a key.
        Assert.Equal(1, Model.curGetKeys);
        Assert.Equal(gameModel.GameStatus.playerRound, Model.gameStatus);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void FillBoxMarksItsAreaAndBecomesSimple()
    {
        Harness.EnterLevel("level14");
        Move(3, 0, 3, 1);
        Assert.Contains(Cell(2, 8, 0), Model.markedPosList);
        Assert.Contains(Cell(3, 15, 0), Model.markedPosList);
        // Cells at height 0 are marked, while (2,6,1) is not marked by this move.
        Assert.DoesNotContain(Cell(2, 6, 1), Model.markedPosList);
        Assert.Equal(boxTag.simple, Model.findBoxTag(Cell(3, 1, 0)));
        // After it is stepped on, the box at (3,1,0) is tagged simple and no longer carries a
        // FillBox component.
        Assert.False(Model.findBoxTransform(Cell(3, 1, 0)).GetComponent<FillBox>());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DynamicOnceFillMarksWhenSteppedOn_DynamicFillMarksAgainAfterEachTurn()
    {
        Harness.EnterLevel("level14");
        Move(3, 0, 2, 0);
        Assert.Contains(Cell(3, 8, 0), Model.markedPosList);
        // The once-fill box marks (3,8,0) but keeps its dynamicOnceFill tag.
        Assert.Equal(boxTag.dynamicOnceFill, Model.findBoxTag(Cell(2, 0, 0)));
        Assert.DoesNotContain(Cell(2, 6, 1), Model.markedPosList);
        // After roll 3 is turned by 22.5 and a second of waiting, the dynamic fill marks new
        // cells.
        Harness.Run("turn 3 22.5\nwait 1");
        Assert.Contains(Cell(2, 6, 1), Model.markedPosList);
        Assert.Contains(Cell(2, 7, 1), Model.markedPosList);
        Assert.Contains(Cell(3, 5, 1), Model.markedPosList);
        Harness.Run("turn 3 -22.5\nwait 1");
        Assert.Contains(Cell(2, 7, 1), Model.markedPosList);
        // Turning back keeps (2,7,1) but drops (3,5,1), so the marks are worked out again after
        // each turn rather than only added to.
        Assert.DoesNotContain(Cell(3, 5, 1), Model.markedPosList);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TurnDirReversesTheFacing_ElevatorMovesEverySecondRound()
    {
        Harness.EnterLevel("level15");
        Assert.Equal(genericMovement.Direction.In, playerMovement.instance.faceDir);
        Move(3, 1, 2, 1);
        // Stepping onto the turnDir box flips the facing from In to Out, and the box becomes
        // simple.
        Assert.Equal(genericMovement.Direction.Out, playerMovement.instance.faceDir);
        Assert.Equal(boxTag.simple, Model.findBoxTag(Cell(2, 1, 0)));
        Assert.Equal(Cell(3, 4, 0), Model.elevatorPointSeekerData[0]);
        Move(2, 1, 2, 2);
        // The elevator rises one level on the second round only. The block's existence moves with
        // it, and its model's local y matches the new height.
        Assert.Equal(Cell(3, 4, 1), Model.elevatorPointSeekerData[0]);
        Assert.True(Model.InquireThisBlockIsExist(Cell(3, 4, 1)));
        Assert.False(Model.InquireThisBlockIsExist(Cell(3, 4, 0)));
        Assert.Equal(1f, Model.seekerFindedElevatorBoxsData[0].transform.localPosition.y);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void GearBoxHeightFollowsTheOuterRingsAngle()
    {
        Harness.EnterLevel("level16");
        heightChangeMarkBox gear = Model.seekerFindedHeightChangeMarkBoxsData[0];
        Harness.Run("turn 3 22.5\nwait 1");
        // Half a turn's worth of view height leaves the recorded cell at height 0. The cell's
        // height changes only when the view height reaches a whole unit.
        Assert.Equal(0.5f, gear.curLocalViewHeight);
        Assert.Equal(Cell(2, 4, 0), Model.heightChangeMarkPointSeekerData[0]);
        Harness.Run("turn 3 22.5\nwait 1");
        Assert.Equal(1f, gear.curLocalViewHeight);
        Assert.Equal(Cell(2, 4, 1), Model.heightChangeMarkPointSeekerData[0]);
        Assert.True(Model.InquireThisBlockIsExist(Cell(2, 4, 1)));
        Harness.Run("turn 3 -22.5\nwait 1");
        // A single turn back returns the recorded cell to height 0.
        Assert.Equal(Cell(2, 4, 0), Model.heightChangeMarkPointSeekerData[0]);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void FallenDownBoxDropsOnItsSecondStepAndThePieceFalls()
    {
        Harness.EnterLevel("level17");
        fallenDownBox box = Model.seekerFindedfallenDownBoxsData[0];
        // The box's animator is held still until the piece first steps on it.
        Assert.Equal(0f, box.MeshTransform.GetComponent<Animator>().speed);
        Move(3, 0, 3, 1);
        Assert.Equal(1f, box.MeshTransform.GetComponent<Animator>().speed);
        Move(3, 1, 3, 2);
        // Stepping off the box does not end the game.
        Assert.Equal(gameModel.GameResult.gameing, Model.gameResult);
        Move(3, 2, 3, 1);
        // Coming back is the box's second step, which drops the box and ends the game with a loss.
        Assert.Equal(2, box.stepCounter);
        Assert.Equal((gameModel.GameResult.gameLose, gameModel.GameStatus.Gameover), (Model.gameResult, Model.gameStatus));
        Assert.Empty(Engine.Exceptions);
    }
}
