// Tutorial levels, the level reset, the designer tools, the developer keys and the other movement modes,
// played through the example program.
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class TutorialTests
{
    /// <summary>A pick-up move of the piece from cell (r, i, 1) to (r2, i2, 1).</summary>
    static string Move(int r, int i, int r2, int i2)
    {
        // Both cells are at height 1 and no wait is passed to MoveCommands; the script text is
        // returned so callers can join it with other commands before running it.
        return Harness.MoveCommands(r, i, 1, r2, i2, 1);
    }

    /// <summary>A press on the talk box.</summary>
    const string Press = "click uiModel.connectCancelStart\nwait 0.1";

    /// <summary>
    /// The tutorial director's event counter, read to see which scripted step the tutorial has
    /// reached.
    /// </summary>
    static int Event => specialLevelDirector.instance.eventProgressIndex;

    static void SetMode(playerMovementSetting.movementMethodEnum mode)
    {
        // Changes the movement mode while the game runs through the harness's set command, passing
        // the enum name as text.
        Harness.Run("set developerSetting playerMovementSetting.movementMethod " + mode);
    }

    /// <summary>
    /// Each path cell is cast to string and joined with spaces, the same form that Cells builds, so
    /// the two compare as strings.
    /// </summary>
    static string PlayerPath => string.Join(" ", gameModel.instance.playerPath.ConvertAll(p => (string)p));

    /// <summary>Cells (roll, index, 1) as the path prints them.</summary>
    static string Cells(params int[] cells)
    {
        var list = new System.Collections.Generic.List<string>();
        // Arguments are taken in roll, index pairs, so Cells(2, 2, 3, 1) yields two cells.
        for (int c = 0; c < cells.Length; c += 2) list.Add((string)new mapV3Pos(cells[c], cells[c + 1], 1));
        return string.Join(" ", list);
    }

    [Fact]
    public void TutorialOneTypesItsLinesAndAdvancesOnTheGameEvents()
    {
        Harness.EnterLevel("level30");
        uiView ui = uiView.instance;
        Assert.Equal(0, Event);
        // level30 opens at event 0 with ring sliding turned off.
        Assert.False(circleSlide.instance.playerCanSlideCircle);
        Harness.Run("wait 1");
        Assert.True(ui.isTalkIn);
        Assert.False(ui.finishText);
        string line = ui.totalText;
        // One unit in, the talk box is up and the line is only partly typed: at least one
        // character and fewer than the full text.
        Assert.InRange(ui.talkText.text.Length, 1, line.Length - 1);
        // The first press completes the line without advancing the event; the second press moves
        // on to event 1.
        Harness.Run(Press);
        Assert.Equal(line, ui.talkText.text);
        Assert.Equal(0, Event);
        Harness.Run(Press + "\nwait 0.5");
        Assert.Equal(1, Event);
        // Event 1 swaps the talk canvas for the teaching canvas, which shows the pull hint.
        Assert.Equal(0, ui.talkCanvasGp.alpha);
        Assert.Equal(1, ui.teachingCanvasGp.alpha);
        Assert.True(ui.teachPull.activeSelf);
        // Moving from (2, 2) to (2, 1) reaches event 2, hides the pull hint and puts the teach
        // arrow over (2, 0).
        Harness.Run(Move(2, 2, 2, 1));
        Assert.Equal(2, Event);
        Assert.False(ui.teachPull.activeSelf);
        Assert.Equal(gameModel.instance.findMapV3PosToWorldPos(new mapV3Pos(2, 0, 1)).x, gameView.instance.teachArrow.position.x, 3);
        // The move onto (2, 0) reaches event 3, with the expected talk line compared exactly and
        // the teaching canvas hidden.
        Harness.Run(Move(2, 1, 2, 0) + "\nwait 2");
        Assert.Equal(3, Event);
        Assert.Equal("太好了，找到了。", ui.talkText.text);
        Assert.Equal(0, ui.teachingCanvasGp.alpha);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TutorialTwoLocksTheRingsThroughItsQuakeAndRocks()
    {
        Harness.EnterLevel("level31");
        GameObject rocks = null;
        // Finds the rocks child under the block at ring 3, index 6, which must start inactive.
        foreach (Transform child in gameModel.instance.findBlockTransform(new SingleBlockBaseData(3, 6)))
            if (child.name == "rocks") rocks = child.gameObject;
        Assert.False(rocks.activeSelf);
        // Ring 2 is locked at this stage, so the turn leaves it at 0 steps.
        Harness.Run("wait 3\n" + Press + "\nturn 2 22.5");
        Assert.Equal(0, mapdata.instance.allBlockList[2].rotatedAngles);
        // The move to (3, 8) reaches event 3 and starts a shrink and the earthquake sound.
        Harness.Run(Move(3, 9, 3, 8));
        Assert.Equal(3, Event);
        Assert.True(shrinkManager.instance.inShrink);
        Assert.True(audioEffectScript.instance.EarthquakeSoundGo);
        // After the next talk and the move to (3, 7), event 6 has shown the rocks and ended the
        // shrink.
        Harness.Run("wait 3\n" + Press + "\n" + Move(3, 8, 3, 7));
        Assert.Equal(6, Event);
        Assert.True(rocks.activeSelf);
        Assert.False(shrinkManager.instance.inShrink);
        // By event 8 the quake sound has stopped and ring 2 turns again, which takes the tutorial
        // to event 10.
        Harness.Run("wait 3\n" + Press + "\nwait 3");
        Assert.Equal(8, Event);
        Assert.False(audioEffectScript.instance.EarthquakeSoundGo);
        Harness.Run("turn 2 22.5\nwait 2");
        Assert.Equal(1, mapdata.instance.allBlockList[2].rotatedAngles);
        Assert.Equal(10, Event);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TutorialFiveDropsTheFloorsItNames()
    {
        Harness.EnterLevel("level34");
        Harness.Run("wait 3\n" + Press);
        // After the talk, event 2 holds the game in playerMoving while the floors drop.
        Assert.Equal(2, Event);
        Assert.Equal(gameModel.GameStatus.playerMoving, gameModel.instance.gameStatus);
        // 5.2 units later the floors at (2, 10, 0) and (2, 9, 0) have each counted 2 steps and run
        // their down animation.
        Harness.Run("wait 5.2");
        foreach (int index in new[] { 10, 9 })
        {
            fallenDownBox box = (fallenDownBox)gameModel.instance.findBoxClass(new mapV3Pos(2, index, 0));
            Assert.Equal(2, box.stepCounter);
            Assert.True(box.MeshTransform.GetComponent<Animator>().GetBool("down"));
        }
        Assert.Equal(6, Event);
        Assert.False(shrinkManager.instance.inShrink);
        Harness.Run("wait 3\n" + Press);
        // The last talk returns control to the player.
        Assert.Equal(gameModel.GameStatus.playerRound, gameModel.instance.gameStatus);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void KeyFRaisesTheBoardAndRestartsTheLevel()
    {
        Harness.EnterLevel("level33");
        // Picks up the level's single key so the reset can be seen clearing it.
        Harness.Run(Move(2, 2, 2, 1));
        Assert.Equal(1, gameModel.instance.curGetKeys);
        // Kept as a transform reference to follow the same column through the reset.
        Transform column = gameModel.instance.findBlockTransform(new SingleBlockBaseData(2, 0));
        Harness.Run("key f");
        // Key f clears the keys and the talk box at once, before any animation.
        Assert.Equal(0, gameModel.instance.curGetKeys);
        Assert.False(uiView.instance.isTalkIn);
        Harness.Run("wait 0.8");
        // Within 0.8 units the board has risen above y 5.
        Assert.True(column.position.y > 5);
        Harness.Run("wait 3.2");
        // After four units in all, the build height is 50, only one Map object exists and the
        // column is back at y 0.
        Assert.Equal(50, gameController.instance.buildLocalHeight);
        Assert.Single(GameObject.FindGameObjectsWithTag("Map"));
        Assert.Equal(0, gameModel.instance.findBlockTransform(new SingleBlockBaseData(2, 0)).position.y, 3);
        // The state reads as a fresh start: piece on (2, 2, 1), no rounds, no key held.
        Assert.Equal("scene gameScene status playerRound result gameing player (Roll:2 Index:2 Height:1) rounds 0 keys 0/1 marked 1 steps 1", Program.State());
        Harness.Run(Move(2, 2, 2, 1));
        Assert.Equal(1, gameModel.instance.curGetKeys);
        // With one extra wait per ring set through the harness, the second reset is given nine
        // units so that the delayed ring can land.
        Harness.Run("set developerSetting InitializeFallDownSetting.fallDownHowManyEachRollNeedSecondWait 1\nkey f\nwait 9");
        for (int index = 0; index < 16; index++) // the outer ring starts a second late and still lands
            Assert.Equal(0, gameModel.instance.findBlockTransform(new SingleBlockBaseData(3, index)).position.y, 3);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AfterAResetTheLevelIsWonAsFromAFreshStart()
    {
        Harness.EnterLevel("level02");
        Harness.Run(Move(2, 0, 2, 1) + "\nkey f\nwait 4");
        // After the reset the full route still wins, so nothing kept from before the reset stops
        // the win.
        Harness.Run(Move(2, 0, 2, 1) + "\n" + Move(2, 1, 2, 2) + "\n" + Move(2, 2, 0, 0) + "\nwait 1");
        Assert.Equal(gameModel.GameResult.gameWin, gameModel.instance.gameResult);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void MapGeneratorBuildsRingsOfBlocksPerTheRule()
    {
        Harness.Boot();
        // Four rings, with blocks starting at ring 2 with 4 cells, and rule 0 doubling each ring
        // after it: 1, 4, 8, 16.
        GameObject map = Levels.Build(new[] { "roll 4", "whichRollStartHaveBlock 2", "howManyBlockHaveInRollWhoStartHaveBlock 4", "spawnBlockRule 0" });
        mapEditorData data = map.GetComponent<mapEditorData>();
        Assert.Equal("Map", map.tag);
        Assert.NotNull(map.GetComponentInChildren<Camera>());
        Assert.Equal(new[] { 1, 4, 8, 16 }, data.blockList.ConvertAll(r => r.blockList.Count));
        Assert.Equal(new[] { 1, 4, 8, 16 }, data.boardBasePosData.roll.ConvertAll(r => r.BaseBlockVector3.Count));
        // Each ring is offset half a cell: 8 cells are 45 degrees apart, giving 22.5, and 16 cells
        // are 22.5 apart, giving 11.25.
        Assert.Equal(22.5f, data.blockList[2].roll.localRotation.eulerAngles.y, 3);
        Assert.Equal(11.25f, data.blockList[3].roll.localRotation.eulerAngles.y, 3);
        // Outer ring cells have a block at layer 0.
        Assert.True(data.blockList[3].blockList[15].heightData[0]);
        MapGenScript.instance.spawnAllshadow();
        // One shadow per cell of rings 2 and 3, 8 + 16 = 24; the 4 cells of ring 1 get none.
        Assert.Equal(8 + 16, System.Array.FindAll(map.GetComponentsInChildren<Transform>(), t => t.name.StartsWith("shadow")).Length);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void MapGeneratorRulesGiveTheirRingSizesAndWrongInputIsRefused()
    {
        Harness.Boot();
        int[] Sizes(string rule, string start = "2", string blocks = "4", string roll = "6")
        {
            GameObject map = Levels.Build(new[] { "roll " + roll, "whichRollStartHaveBlock " + start, "howManyBlockHaveInRollWhoStartHaveBlock " + blocks, "spawnBlockRule " + rule });
            // Returns the block count per ring, or null when Levels.Build returns no map.
            return map ? map.GetComponent<mapEditorData>().blockList.ConvertAll(r => r.blockList.Count).ToArray() : null;
        }
        // Rule 1 over six rings gives 1, 4, 8, 8, 16, 16.
        Assert.Equal(new[] { 1, 4, 8, 8, 16, 16 }, Sizes("1"));
        // Rule 3 keeps 4 cells on every ring from ring 2 on.
        Assert.Equal(new[] { 1, 4, 4, 4, 4, 4 }, Sizes("3"));
        // Rule 4 starting at ring 1 gives that ring 16 cells and 4 to each ring after it.
        Assert.Equal(new[] { 1, 16, 4, 4, 4, 4 }, Sizes("4", start: "1"));
        // One ring, seven rings and a block count of 1 are each refused with no map built, and
        // each logs one of the error lines checked below.
        string log = Harness.Output(() =>
        {
            Assert.Null(Sizes("0", roll: "1"));
            Assert.Null(Sizes("0", roll: "7"));
            Assert.Null(Sizes("0", blocks: "1"));
        });
        Assert.Equal(new[] { "roll less more 2", "rollMeshList is Too small, must be more than 7", "howManyBlockHaveInSecondRoll less more 2" },
            System.Array.FindAll(log.Split('\n'), l => l.Contains("less") || l.Contains("Too small")));

        // The example's level registration names a refused file with genTheMap's error and goes on with the others.
        string folder = Directory.CreateTempSubdirectory().FullName;
        // A temporary folder holds one refused level and one copy of level00; registration logs
        // the refused file and its error and still loads the copy.
        File.WriteAllText(Path.Combine(folder, "level98.txt"), "roll 1");
        File.Copy(Path.Combine(Levels.Folder, "level00.txt"), Path.Combine(folder, "level99.txt"));
        log = Harness.Output(() => Levels.Register(folder));
        Assert.Contains("level98.txt", log);
        Assert.Contains("roll less more 2", log);
        Assert.Null(Resources.Load("Prefabs/levels/level98"));
        Assert.NotNull(Resources.Load("Prefabs/levels/level99"));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void MeshEditorKeysReplaceTheMeshes()
    {
        Harness.EnterLevel("level37");
        // The key sequence in edit mode replaces the floor at (2, 5) with the floor 2 prefab,
        // while walls stay at (2, 1) and (3, 12).
        Harness.Run("set developerSetting meshEditorSetting.inEditorMode true\nkey N\nrelease 2 5 0\nkey 2\nkey B");
        Assert.True(developerSetting.instance.meshEditorSetting.editing);
        Assert.Equal("floor 2(Clone)", mapdata.instance.allBlockList[2].blockList[5].childBlock[0].name);
        Assert.StartsWith("wall ", mapdata.instance.allBlockList[2].blockList[1].childBlock[1].name);
        Assert.StartsWith("wall ", mapdata.instance.allBlockList[3].blockList[12].childBlock[1].name);
        // The edited board still plays: the piece moves from (2, 2) to (2, 3).
        Harness.Run(Move(2, 2, 2, 3));
        Assert.Equal(new mapV3Pos(2, 3, 1), gameModel.instance.playerCurPos);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DeveloperKeysInGame()
    {
        Harness.EnterLevel("level33");
        uiView ui = uiView.instance;
        Harness.Run(Move(2, 2, 2, 1) + "\nwait 2\nkey c");
        // After key c the talk line is still typing.
        Assert.True(ui.talkText.text.Length < ui.totalText.Length);
        Harness.Run("wait 3\nkey O\nwait 0.6");
        // Key O shows the whole line and the height picture.
        Assert.Equal(ui.totalText, ui.talkText.text);
        Assert.Equal(1, ui.differentHeightPic.alpha);
        Harness.Run("key P\nwait 0.6\nkey q\nkey l\nrelease 2 6 0\nkey L");
        // Key P hides the picture again, and the l, release, L sequence removes the block at (2,
        // 6, 0).
        Assert.Equal(0, ui.differentHeightPic.alpha);
        Assert.False(gameModel.instance.InquireThisBlockIsExist(new mapV3Pos(2, 6, 0)));
        Harness.Run("key H");
        // Key H starts the board falling up with the flag false; four units later it is true
        // again, the build height is 50 and the state keeps the key already held.
        Assert.False(gameView.instance.falldownOrFallUp);
        Harness.Run("wait 4");
        Assert.Equal(50, gameController.instance.buildLocalHeight);
        Assert.True(gameView.instance.falldownOrFallUp);
        Assert.Equal("scene gameScene status playerRound result gameing player (Roll:2 Index:2 Height:1) rounds 0 keys 1/1 marked 1 steps 1", Program.State());
        Harness.Run("key z\nwait 5");
        // Key z writes the cheat save and returns to the start scene.
        Assert.Equal("scene Start_animation", Program.State());
        Assert.Contains("cheatSave", File.ReadAllText(Harness.SavePath));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void PathfindingWalksTheShortestWayAroundAWall()
    {
        Harness.EnterLevel("level37");
        SetMode(playerMovementSetting.movementMethodEnum.pathfinding);
        Harness.Run("press 2 2 1\ndrag 2 2 1\ndrag 2 1 2\nwait 0.1");
        // Dragging onto the raised cell (2, 1, 2) adds nothing past the start cell.
        Assert.Equal(Cells(2, 2), PlayerPath);
        Harness.Run("drag 2 0 0\nwait 0.1");
        // Dragging on to (2, 0) routes around the wall through ring 3, five cells, and the walk
        // counts 5 steps.
        Assert.Equal(Cells(2, 2, 3, 2, 3, 1, 3, 0, 2, 0), PlayerPath);
        Harness.Run("release 2 0 0\nwait 2");
        Assert.Equal(new mapV3Pos(2, 0, 1), gameModel.instance.playerCurPos);
        Assert.Equal(5, gameModel.instance.curStepCount);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void EachSlideModeTakesItsOwnPathOnATurn()
    {
        // Indices 2 to 16 taken mod 16 give ring 2 from index 2 round to index 0, a full lap.
        string around = string.Join(" ", Enumerable.Range(2, 15).Select(i => (string)new mapV3Pos(2, i % 16, 1)));
        // The path that each mode builds when ring 3 is turned one step on level37.
        var expected = new System.Collections.Generic.Dictionary<playerMovementSetting.movementMethodEnum, string>
        {
            { playerMovementSetting.movementMethodEnum.sameCircleThenInside, around + " " + Cells(3, 15) },
            { playerMovementSetting.movementMethodEnum.sameInsideThenCircle, Cells(2, 2, 3, 1) },
            { playerMovementSetting.movementMethodEnum.simpleMoveOnceDir, around },
        };
        foreach (var mode in expected)
        {
            // The level is entered again for each mode so that every path starts from the same
            // board.
            Harness.EnterLevel("level37");
            SetMode(mode.Key);
            Harness.Run("turn 3 22.5");
            Assert.Equal(mode.Value, PlayerPath);
        }
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SlideModeWalksIntoTheCentreAStepAtATime()
    {
        Harness.EnterLevel("level04"); // useStepCount: the path takes the centre at the target step
        SetMode(playerMovementSetting.movementMethodEnum.sameInsideThenCircle);
        // Turning ring 3 one step back starts the slide walk, and WaitFor runs the game until it
        // is over.
        Harness.Run("turn 3 -22.5");
        Harness.WaitFor(() => gameModel.instance.gameStatus == gameModel.GameStatus.Gameover);
        Harness.Run("wait 0.1");
        Assert.True(playerMovement.instance.CDLock); // one walk step runs at a time
        Harness.Run("wait 1");
        Assert.Equal(gameModel.GameResult.gameWin, gameModel.instance.gameResult);
        // The piece ends within 0.1 of the map centre.
        Assert.True(Vector3.Distance(gameModel.instance.player.transform.position, gameModel.instance.getMapCenter().position) < 0.1f);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void SlideModeWalksWhereTheTurnLeadsAndFollowMouseTheCellsDraggedOver()
    {
        Harness.EnterLevel("level37");
        SetMode(playerMovementSetting.movementMethodEnum.onlyWalkOnce);
        Harness.Run("turn 3 22.5");
        // onlyWalkOnce builds a path from (2, 2) to (3, 1), and the piece ends there.
        Assert.Equal(Cells(2, 2, 3, 1), PlayerPath);
        Harness.Run("wait 2");
        Assert.Equal(new mapV3Pos(3, 1, 1), gameModel.instance.playerCurPos);
        SetMode(playerMovementSetting.movementMethodEnum.followMouse);
        Harness.Run("press 3 1 1\ndrag 3 1 1\ndrag 3 2 0\ndrag 3 3 0\nwait 0.1");
        // followMouse adds each cell dragged over to the path, and the release walks it to (3, 3).
        Assert.Equal(Cells(3, 1, 3, 2, 3, 3), PlayerPath);
        Harness.Run("release 3 3 0\nwait 2");
        Assert.Equal(new mapV3Pos(3, 3, 1), gameModel.instance.playerCurPos);
        SetMode(playerMovementSetting.movementMethodEnum.followMouseOnlyWalkOnce);
        // followMouseOnlyWalkOnce moves the piece on a press and release on the target cell alone.
        Harness.Run("press 3 4 1\nrelease 3 4 1\nwait 2");
        Assert.Equal(new mapV3Pos(3, 4, 1), gameModel.instance.playerCurPos);
        Assert.Empty(Engine.Exceptions);
    }
}
