/*
 * Plays levels end to end through the test harness and checks the game model, board, UI and save
 * file after each input. Each test enters a level or boots from the start screen. It then drives
 * the piece or a ring with harness command scripts such as press, drag, turn, key and wait, and
 * reads singleton state through the shorthand properties. Move builds its script from the piece's
 * current cell, so consecutive Move calls chain from wherever the previous one left the piece.
 * Most tests end by asserting that the engine recorded no exceptions.
 */
using System.IO;
using LitJson;
using UnityEngine;
using Xunit;

public class PlayTests
{
    /// <summary>
    /// Expression-bodied, so the singleton is re-read on each access and a test sees whatever
    /// instance is current after a level is entered again.
    /// </summary>
    static gameModel M => gameModel.instance;
    static uiView Ui => uiView.instance;
    /// <summary>
    /// Ring data by roll number; roll 0 is the centre that the tests move onto with Move(0, 0, 1).
    /// </summary>
    static allblockListClass Ring(int roll) => mapdata.instance.allBlockList[roll];
    static string SavePath => Harness.SavePath;

    /// <summary>Picks the piece up from its cell, drags it over the target cell and drops it there.</summary>
    static string Move(int roll, int index, int height, float wait = 2)
    {
        // The start cell is read from the model at call time, so the script starts where the piece
        // stands now, not where the level started.
        mapV3Pos p = M.playerCurPos;
        // The wait after the drop gives the drop and the round time to finish before callers
        // assert; the returned harness output is ignored here.
        return Harness.Run(Harness.MoveCommands(p.Roll, p.Index, p.Height, roll, index, height, wait));
    }

    /// <summary>
    /// Counts positions as equal within a hundredth of a unit, which absorbs float error from ring
    /// rotations and animation.
    /// </summary>
    static bool Near(Vector3 a, Vector3 b) => Vector3.Distance(a, b) < 0.01f;

    /// <summary>The piece stands on its cell's box (roll, index, height - 1) as the board shows it now.</summary>
    static bool PieceOnItsCell() => Near(M.player.transform.position, M.findMapV3PosToWorldPos(M.findBoxMapv3PosInFoot(M.playerCurPos)));

    /// <summary>level00, the README's level: the key on (2,0), then the centre.</summary>
    static void WinLevel00()
    {
        Harness.EnterLevel("level00");
        PlayLevel00();
    }

    /// <summary>
    /// Kept apart from WinLevel00 so that the restart test can replay the route on a level that is
    /// already loaded.
    /// </summary>
    static void PlayLevel00()
    {
        Move(2, 0, 1);
        Move(0, 0, 1);
        // The last wait lets the win resolve before the caller reads the result.
        Harness.Run("wait 1");
    }

    [Fact]
    public void SamplePlaysFromTheStartScreenToTheWin()
    {
        Harness.Boot();
        // The play.txt script next to the test assembly drives the game from the start screen to a
        // win, which must also have written the save file.
        Harness.Run(File.ReadAllText(Path.Combine(System.AppContext.BaseDirectory, "play.txt")));
        Assert.Equal(gameModel.GameResult.gameWin, M.gameResult);
        Assert.True(File.Exists(SavePath));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void LevelStartsWithThePieceOnItsStartCell()
    {
        Harness.EnterLevel("level02");
        Assert.StartsWith("level02", mapdata.instance.usingMap.name);
        // level02 starts the piece standing at height 1 on ring 2, index 0, above its height-0
        // box.
        Assert.Equal(new mapV3Pos(2, 0, 1), M.playerCurPos);
        Assert.Equal(2, M.requestKeys);
        Assert.Contains(new mapV3Pos(2, 2, 0), M.keyPointSeekerData);
        Assert.Equal(3, circleSlide.instance.maxRollNumber);
        Assert.True(PieceOnItsCell());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void AMoveDropsThePieceMarksTheCellsAndRunsTheRound()
    {
        Harness.EnterLevel("level01");
        // On level01 the start is (3, 0), so index 15 is its neighbour across the wrap of the
        // 16-cell outer ring.
        Move(3, 15, 1);
        Assert.Equal(new mapV3Pos(3, 15, 1), M.playerCurPos);
        // The box left and the box landed on are both marked at height 0, in that order.
        Assert.Equal(new[] { new mapV3Pos(3, 0, 0), new mapV3Pos(3, 15, 0) }, M.markedPosList);
        // After this one move the step count reads 2, one round has run, and status is back to
        // playerRound so the next input is taken.
        Assert.Equal((2, 1, gameModel.GameStatus.playerRound), (M.curStepCount, M.rounds, M.gameStatus));
        Assert.True(PieceOnItsCell());
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void WrongDropsShowTheHintPictureThenTheTextAndThePieceGoesBack()
    {
        Harness.EnterLevel("level01");
        Move(3, 1, 2); // onto the raised cell beside the start
        // The first wrong drop shows only the picture; the text stays hidden.
        Assert.True(Ui.differentHeightPic.alpha >= 1);
        Assert.Equal(0, Ui.differentHeightText.alpha);
        // The same drop again, with a one-unit wait, brings up the text.
        Move(3, 1, 2, 1);
        Assert.True(Ui.differentHeightText.alpha >= 1);
        Move(0, 0, 1); // the centre, from roll 3
        Assert.True(Ui.inCirclePic.alpha >= 1);
        // No wrong drop moved the piece, ran a round or added to the step count of 1.
        Assert.Equal((new mapV3Pos(3, 0, 1), 1, 0, gameModel.GameStatus.playerRound), (M.playerCurPos, M.curStepCount, M.rounds, M.gameStatus));
        Assert.True(PieceOnItsCell());
        // Re-runs the height sampling with both settings changed through the harness, so
        // heightData is rebuilt for layers two units high.
        Harness.Run("set raycastHeight maxHeight 2\nset raycastHeight HowHighEachLayer 2\nclick raycastHeight.updateMapHeightData");
        Assert.Equal(new[] { true, true }, Ring(3).blockList[1].heightData); // the raised cell in layers two units high: an entry a layer
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TurningARingSnapsItCarriesItsPiecesAndRunsTheRound()
    {
        Harness.EnterLevel("level01");
        Vector3 before = M.player.transform.position;
        // A 30-degree drag on ring 3 snaps to one 22.5-degree step, from the 11.25 rest angle to
        // 33.75, and the turn counts as a round.
        Harness.Run("turn 3 30\nwait 1");
        Assert.Equal((1, 33.75f, 1), (Ring(3).rotatedAngles, Ring(3).roll.localEulerAngles.y, M.rounds));
        Assert.Equal(new mapV3Pos(3, 0, 1), M.playerCurPos);
        // The piece turns with its ring: it keeps its cell in ring terms and stays on its box, but
        // its world position changes.
        Assert.True(PieceOnItsCell() && !Near(before, M.player.transform.position));
        Harness.Run("turn 2 -30\nwait 1");
        // A -30 drag snaps one step back, stored as 15 of 16 steps: 11.25 + 15 × 22.5 = 348.75.
        Assert.Equal((15, 348.75f, 2), (Ring(2).rotatedAngles, Ring(2).roll.localEulerAngles.y, M.rounds));
        Harness.Run("turn 3 10\nwait 1"); // less than a step: it snaps back and no round runs
        Assert.Equal((1, 33.75f, 2), (Ring(3).rotatedAngles, Ring(3).roll.localEulerAngles.y, M.rounds));
        Move(3, 15, 1); // a move after a turn computes no path while the piece is held
        Assert.Equal(new mapV3Pos(3, 15, 1), M.playerCurPos);
        Harness.Run("set developerSetting circleSetting.dragCircleRotationPower 2\nturn 3 11.25\nwait 1"); // twice the drag, from where the ring stands
        // 11.25 doubled is 22.5, exactly one step, so ring 3 goes from 33.75 to 56.25 and
        // rotatedAngles becomes 2.
        Assert.Equal((2, 56.25f), (Ring(3).rotatedAngles, Ring(3).roll.localEulerAngles.y));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void DraggingARingIntoTheEdgeBandCancelsAndRewindsIt()
    {
        Harness.EnterLevel("level01");
        // Press and drag on ring 2 cells start a ring drag; the ring has already left its rest
        // angle before any release.
        Harness.Run("press 2 4 1\ndrag 2 5 1\ndrag 2 6 1");
        Assert.NotEqual(11.25f, Ring(2).roll.localEulerAngles.y);
        // Holding the pointer at x 30 puts it in the left edge band, and status switches to the
        // cancel state.
        Harness.Run("pointer 30 540 held");
        Assert.Equal(gameModel.GameStatus.playerCanelMove, M.gameStatus);
        Harness.Run("wait 1\nrelease 2 6 1\nwait 1");
        // After the release the ring is back at rest, with no step stored and no round run.
        Assert.Equal((0, 11.25f, 0, gameModel.GameStatus.playerRound), (Ring(2).rotatedAngles, Ring(2).roll.localEulerAngles.y, M.rounds, M.gameStatus));
        // Straight into the band on the first drag frame.
        Harness.Run("press 2 4 1\ndrag 2 5 1\npointer 1900 540 held\nwait 1\nrelease 2 5 1\nwait 1");
        Assert.Equal((0, 11.25f, 0), (Ring(2).rotatedAngles, Ring(2).roll.localEulerAngles.y, M.rounds));
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void MoveConverterFollowsTheTurnedRingsAndWrapsTheIndex()
    {
        Harness.EnterLevel("level01");
        // Ring 3 goes one step forward and ring 2 two steps back (14 of 16), so the rings are out
        // of line before the conversions.
        Harness.Run("turn 3 22.5\nwait 1\nturn 2 -45\nwait 1");
        Assert.Equal((1, 14), (Ring(3).rotatedAngles, Ring(2).rotatedAngles));
        for (int i = 0; i < 16; i++)
        {
            // In must land on ring 2 at the same bearing from the centre, compared flat on the
            // horizontal plane, and Out must lead back to the same outer cell.
            mapV3Pos outer = new mapV3Pos(3, i, 1), inner = M.moveConverter(outer, genericMovement.Direction.In);
            Assert.Equal(2, inner.Roll);
            Vector3 a = M.findMapV3PosToWorldPos(outer), b = M.findMapV3PosToWorldPos(inner);
            Assert.True(Near(new Vector3(a.x, 0, a.z).normalized, new Vector3(b.x, 0, b.z).normalized), "In from index " + i);
            Assert.Equal(outer, M.moveConverter(inner, genericMovement.Direction.Out));
        }
        // Left from index 15 wraps to 0, and Right from 0 wraps to 15.
        Assert.Equal(new mapV3Pos(3, 0, 1), M.moveConverter(new mapV3Pos(3, 15, 1), genericMovement.Direction.Left));
        Assert.Equal(new mapV3Pos(3, 15, 1), M.moveConverter(new mapV3Pos(3, 0, 1), genericMovement.Direction.Right));
        // (-1, -1, -1) is the converter's result for these two cells, one of them on the outermost
        // ring going out.
        Assert.Equal(new mapV3Pos(-1, -1, -1), M.moveConverter(new mapV3Pos(2, 3, 1), genericMovement.Direction.In));
        Assert.Equal(new mapV3Pos(-1, -1, -1), M.moveConverter(new mapV3Pos(3, 3, 1), genericMovement.Direction.Out));
        // Out from the centre lands on ring 2.
        Assert.Equal(2, M.moveConverter(new mapV3Pos(0, 0, 1), genericMovement.Direction.Out).Roll);
    }

    [Fact]
    public void KeysOpenTheCentreAndReachingItWins()
    {
        Harness.EnterLevel("level02");
        Move(0, 0, 1); // no keys yet: no way onto the centre, and no hint from roll 2
        Assert.Equal((new mapV3Pos(2, 0, 1), gameModel.GameResult.gameing, 0f), (M.playerCurPos, M.gameResult, Ui.inCirclePic.alpha));
        Move(2, 1, 1);
        // One of two keys leaves the win check false and the core's open flag unset; the second
        // key sets both.
        Assert.Equal((1, false, false), (M.curGetKeys, M.winLoseDecider(), M.getCoreAnimator().GetBool("open")));
        Move(2, 2, 1);
        Assert.Equal((2, true, true), (M.curGetKeys, M.winLoseDecider(), M.getCoreAnimator().GetBool("open")));
        Move(0, 0, 1);
        // Reaching the centre with both keys ends the game as a win.
        Assert.Equal((gameModel.GameResult.gameWin, gameModel.GameStatus.Gameover), (M.gameResult, M.gameStatus));
        Assert.Empty(Engine.Exceptions);
    }

    [Theory]
    [InlineData("level03", 2, 1, 1, gameModel.GameResult.gameLose)] // useRounds: the one round is used up
    [InlineData("level03", 0, 0, 1, gameModel.GameResult.gameWin)] // useRounds: the centre on the last round still wins
    [InlineData("level04", 2, 1, 1, gameModel.GameResult.gameLose)] // useStepCount: past the target step count
    [InlineData("level05", 2, 1, 1, gameModel.GameResult.gameLose)] // useMarkedCount: past the target marked count
    [InlineData("level06", 0, 0, 1, gameModel.GameResult.gameLose)] // useDeadlyEnd: the centre before the step target
    public void LevelConditionsEndTheGame(string level, int roll, int index, int height, gameModel.GameResult result)
    {
        Harness.EnterLevel(level);
        Move(roll, index, height);
        Harness.Run("wait 1");
        // Whatever the condition, one move and a wait end the game; the lose menu is up exactly
        // when the result is a loss.
        Assert.Equal((result, gameModel.GameStatus.Gameover), (M.gameResult, M.gameStatus));
        Assert.Equal(result == gameModel.GameResult.gameLose, Ui.loseMenu.alpha >= 1);
        Assert.Empty(Engine.Exceptions);
    }

    [Theory]
    [InlineData(0, 0)] // restart the level
    [InlineData(1, 1)] // next level
    [InlineData(2, -1)] // back to level select
    public void WinRecordsTheLevelAndItsMenuGoesOn(int button, int levelOffset)
    {
        WinLevel00();
        int level = Harness.LevelIndex("level00");
        saveGameData save = playerSetting.instance.playerSaveGameData;
        levelSaveData record = save.levelSaveArray[level];
        // A one-round win records best round 1 and unlocks the next level, which also becomes the
        // current one.
        Assert.Equal((1, level + 1, level + 1), (record.bestLeastRound, save.maxLevel, save.currentLevel));
        Assert.Equal(new[] { true, true }, record.achievementCompletedstatement);
        Assert.True(record.bestTime > 0 && Ui.winMenu.alpha >= 1);
        // Presses the end-menu button by index; the eight-unit wait covers the menu and the load
        // that follows it.
        Harness.Run("click uiView.gameEndAnimatorTrigger " + button + "\nwait 8");
        if (levelOffset < 0)
        {
            // Level select leaves the game scene, so no level state is left to check.
            Assert.Equal("temporaryLevelSelect", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            return;
        }
        // The loaded map's name starts with the database map's name for the target index.
        Assert.StartsWith(mapDataBase.instance.getMap(level + levelOffset).name, mapdata.instance.usingMap.name);
        Assert.Equal((level + levelOffset, gameModel.GameStatus.playerRound), (save.currentLevel, M.gameStatus));
        if (levelOffset == 0)
        {
            PlayLevel00(); // won again: the level after it stays the one open
            Assert.Equal((level + 1, gameModel.GameResult.gameWin), (save.maxLevel, M.gameResult));
        }
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void TheSaveIsWrittenOnTheWinAndReadBackOnTheNextStart()
    {
        WinLevel00();
        int level = Harness.LevelIndex("level00");
        // Parses the file written on the win with LitJson into the same type the game holds in
        // memory.
        saveGameData file = JsonMapper.ToObject<saveGameData>(File.ReadAllText(SavePath));
        Assert.Equal((level + 1, 1), (file.maxLevel, file.levelSaveArray[level].bestLeastRound));
        // A second boot from the persistent data path reads the save again, so the values checked
        // next come from the file.
        Program.Boot(Application.persistentDataPath);
        saveGameData read = playerSetting.instance.playerSaveGameData;
        Assert.Equal((level + 1, 1, true), (read.maxLevel, read.levelSaveArray[level].bestLeastRound, read.levelSaveArray[level].achievementCompletedstatement[0]));
    }

    [Fact]
    public void KeysZAndXInGameClearTheSave()
    {
        Harness.EnterLevel("level02");
        // Key z writes a save with maxLevel 99 and every achievement done, then leaves for the
        // start scene.
        Harness.Run("key z\nwait 5");
        saveGameData cheat = JsonMapper.ToObject<saveGameData>(File.ReadAllText(SavePath));
        Assert.Equal(("Start_animation", 99), (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name, cheat.maxLevel));
        Assert.All(cheat.levelSaveArray, l => Assert.All(l.achievementCompletedstatement, Assert.True));
        Harness.EnterLevel("level02");
        Harness.Run("key x\nwait 5");
        // Key x empties the file; memory and a fresh boot then both read maxLevel 0.
        Assert.Equal("", File.ReadAllText(SavePath));
        Assert.Equal(0, playerSetting.instance.playerSaveGameData.maxLevel);
        Program.Boot(Application.persistentDataPath);
        Assert.Equal(0, playerSetting.instance.playerSaveGameData.maxLevel);
        Assert.Empty(Engine.Exceptions);
        Engine.DebugBuild = false; // a release build has no developer keys
        // finally restores the flag so the tests that run after this one still have developer
        // keys.
        try
        {
            Harness.EnterLevel("level02");
            Harness.Run("key x\nwait 5");
            // With the keys off, x changes nothing: the scene stays and maxLevel still equals
            // level02's index.
            Assert.Equal(("gameScene", Harness.LevelIndex("level02")), (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name, playerSetting.instance.playerSaveGameData.maxLevel));
        }
        finally
        {
            Engine.DebugBuild = true;
        }
    }
}
