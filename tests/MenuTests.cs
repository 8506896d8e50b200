// Scenes, level select and menus: the loading screen, level select, achievements, settings, sound and share.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Each test boots a fresh world and drives the menus with Harness.Run commands, then reads the
/// scene name, the save and the UI singletons directly. Frame-by-frame waits are used wherever a
/// fade or an animation must finish first.
/// </summary>
public class MenuTests
{
    /// <summary>
    /// Read through playerSetting.instance on each use, so the save is the one that belongs to the
    /// current boot.
    /// </summary>
    static saveGameData Save => playerSetting.instance.playerSaveGameData;
    static string Scene => SceneManager.GetActiveScene().name;
    static GlobalCanvasController Fade => GlobalCanvasController.instance;
    /// <summary>
    /// The fade counts as in for as long as the loading animator's Fade bool is true.
    /// </summary>
    static bool FadeIn => Fade.loadingFadeAnimator.GetBool("Fade");
    static temporaryLevelSelectScript Select => temporaryLevelSelectScript.instance;
    /// <summary>
    /// This is the horizontal scroll offset of the level map. In the drag test, 0 is the left end
    /// and lockright.x is the right end.
    /// </summary>
    static float MapX => ((RectTransform)Select.mapGroup.transform).anchoredPosition.x;

    /// <summary>Runs a command that changes the scene: the target is stored, the fade goes in, the loading scene
    /// comes, then the target scene, and the fade goes out.</summary>
    static void ChangeScene(string command, string target)
    {
        Harness.Run(command);
        // The target scene name is already stored in the save before any frame has run.
        Assert.Equal(target, Save.needPassSceneIndex);
        Assert.True(FadeIn);
        bool loaded = false;
        // The loop stops after at most 400 frames, or sooner once the target scene is active and
        // the fade is out.
        for (int i = 0; i < 400 && (Scene != target || FadeIn); i++)
        {
            Program.Wait(Program.FrameTime);
            // This flag latches, because the loop exits on the target scene and would otherwise
            // miss the loading scene shown in between.
            loaded |= Scene == "loadingScene";
        }
        // A change that loads the target directly, skipping the loading scene, fails here.
        Assert.True(loaded);
        Assert.Equal(target, Scene);
        Assert.False(FadeIn);
    }

    static void ToLevelSelect()
    {
        Harness.Boot();
        // The test waits half a second on the start screen before clicking, as EnterLevel does.
        Harness.Run("wait 0.5");
        ChangeScene("click StartScript.ToMenu", "temporaryLevelSelect");
    }

    [Fact]
    public void LoadingScreenShowsATipAndTheProgressBetweenScenes()
    {
        Harness.Boot();
        Harness.Run("wait 0.5\nclick StartScript.ToMenu\nwait 0.3\nclick StartScript.ToMenu"); // a double press changes scene once
        // Despite the second press, the target is still the level select.
        Assert.Equal("temporaryLevelSelect", Save.needPassSceneIndex);
        Harness.WaitFor(() => Scene == "loadingScene");
        Text tip = Fade.details.GetComponentInChildren<Text>();
        Assert.Equal("Keys open the centre.", tip.text);
        // The tip panel is visible while the loading scene is shown.
        Assert.True(Fade.detailsCanvasGroup.alpha > 0);
        // The tip panel fades out only after the level select has arrived.
        Harness.WaitFor(() => Scene == "temporaryLevelSelect" && Fade.detailsCanvasGroup.alpha == 0);
        Assert.False(FadeIn);
        // The slider ends full once loading is done.
        Assert.Equal(1f, Fade.progressSlider.value);

        // Into the game the fade waits a while on the loading screen, the slider follows the progress, then goes out.
        Harness.Run("click temporaryLevelSelectScript.toGameScene");
        Harness.WaitFor(() => Scene == "gameScene");
        // This load shows a different tip.
        Assert.Equal("Turn a ring to open a way.", tip.text);
        Harness.Run("wait 1");
        Assert.True(FadeIn);
        // One second in, the slider is partway along and the fade is still in.
        Assert.InRange(Fade.progressSlider.value, 0.3f, 0.9f);
        Harness.WaitFor(() => gameModel.instance.gameStatus == gameModel.GameStatus.playerRound);
        Assert.False(FadeIn);
        Assert.Equal(1f, Fade.progressSlider.value);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void EveryCallerOfTheFadeGoesThroughTheLoadingScene()
    {
        // Each ChangeScene call below checks one caller of the fade: entering the game, restart,
        // openLoadingFade with a scene name, back to the level select, and back to the start
        // screen.
        ToLevelSelect();
        ChangeScene("click temporaryLevelSelectScript.toGameScene", "gameScene");
        ChangeScene("click uiModel.blackScreenOfRestart", "gameScene");
        ChangeScene("click uiView.openLoadingFade temporaryLevelSelect", "temporaryLevelSelect");
        ChangeScene("click temporaryLevelSelectScript.toGameScene", "gameScene");
        ChangeScene("click uiModel.temporaryScene", "temporaryLevelSelect");
        ChangeScene("click temporaryLevelSelectScript.ToStart", "Start_animation");
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void LevelSelectShowsTheProgressOfTheSave()
    {
        Harness.Boot();
        Save.maxLevel = 1;
        Save.levelSaveArray[0].achievementCompletedstatement[0] = true;
        // The edited save is written to disk. Program.Boot is then called directly rather than
        // Harness.Boot, which would delete playerData.txt, so the level select reads this file.
        playerSetting.instance.savePlayerData();
        Program.Boot(Application.persistentDataPath);
        Harness.Run("wait 0.5");
        ChangeScene("click StartScript.ToMenu", "temporaryLevelSelect");

        GameObject[] buttons = Select.levelButtonForCharactorMovement;
        // With maxLevel 1, only the buttons for levels 0 and 1 accept clicks.
        for (int i = 0; i < buttons.Length; i++) Assert.Equal(i <= 1, buttons[i].GetComponent<Button>().interactable);
        List<Animator> stars = Select.achievementStarStar[0].starListPerLevel;
        Assert.True(stars[0].gameObject.activeSelf);
        // The earned star is shown but not animated on a plain visit.
        Assert.Equal(0f, stars[0].speed);
        Assert.False(stars[1].gameObject.activeSelf);
        Assert.All(Select.achievementStarStar[1].starListPerLevel, s => Assert.False(s.gameObject.activeSelf));

        Assert.True(Select.inGameButtonOn.activeSelf);
        Harness.Run("click temporaryLevelSelectScript.temporaryLevel 2");
        // Choosing level 2, which is past maxLevel, swaps the play button to its off state.
        Assert.False(Select.inGameButtonOn.activeSelf);
        Assert.True(Select.inGameButtonoff.activeSelf);
        Harness.Run("click temporaryLevelSelectScript.temporaryLevel 1");
        Assert.True(Select.inGameButtonOn.activeSelf);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ChosenLevelIsWalkedToAndEntered()
    {
        ToLevelSelect();
        int level = Harness.LevelIndex("level20");
        // maxLevel is raised so the chosen level is reachable.
        Save.maxLevel = level;
        Harness.Run("click temporaryLevelSelectScript.temporaryLevel " + level + "\nclick charactorMoveScript.moveToNextPt\nwait 0.5");
        Assert.Equal(level, Save.currentLevel);
        Vector2 target = Select.getButtonRectTransformPos(level);
        Vector2 walker = ((RectTransform)Select.testPeople.transform).anchoredPosition;
        // After half a second the walker lies strictly between the first level's button and the
        // target's, with a margin of one unit, so it is still walking.
        Assert.InRange(walker.x, Select.getButtonRectTransformPos(0).x + 1, target.x - 1);
        Harness.Run("wait 0.6");
        // After another 0.6 seconds it stands exactly on the target button.
        Assert.Equal(target, ((RectTransform)Select.testPeople.transform).anchoredPosition);

        Harness.Run("click temporaryLevelSelectScript.pressCharactorToLevel");
        Harness.WaitFor(() => Scene == "gameScene" && gameModel.instance.gameStatus == gameModel.GameStatus.playerRound);
        Assert.StartsWith("level20", mapdata.instance.usingMap.name);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void LevelPastMaxLevelDoesNotStart()
    {
        ToLevelSelect();
        // With the empty save from Boot, level 1 is past maxLevel, so pressing to enter leaves the
        // scene unchanged.
        Harness.Run("click temporaryLevelSelectScript.temporaryLevel 1\nclick temporaryLevelSelectScript.pressCharactorToLevel\nwait 2");
        Assert.Equal("temporaryLevelSelect", Scene);
        Assert.False(FadeIn);
        // The stored target remains the one from the previous change.
        Assert.Equal("temporaryLevelSelect", Save.needPassSceneIndex);
    }

    [Fact]
    public void LevelMapIsDraggedFlickedAndPagedWithinItsEnds()
    {
        ToLevelSelect();
        Select.lockright = new Vector2(-600, Select.lockright.y); // within one drag, however many levels there are
        // The pointer is pressed and then held 200 to the right, which would move the map past its
        // left end, so the map stops at 0.
        Harness.Run("wait 1\npointer 800 500 down\nwait 0.6\npointer 1000 500 held");
        Assert.Equal(0f, MapX); // dragged right past lockleft
        Harness.Run("wait 0.5");
        // At the left end the left arrow hides and the right arrow shows.
        Assert.Equal(0f, Select.leftArrowDisplay.alpha);
        Assert.Equal(1f, Select.rightArrowDisplay.alpha);
        // Dragging 900 to the left overshoots -600, so the map stops at lockright.
        Harness.Run("pointer 100 500 held\nwait 1");
        Assert.Equal(Select.lockright.x, MapX);
        Assert.Equal(1f, Select.leftArrowDisplay.alpha);
        Assert.Equal(0f, Select.rightArrowDisplay.alpha);
        Harness.Run("pointer 100 500 up");

        // A flick: let go while moving and the map slides on, slowing to a stop.
        Harness.Run("pointer 500 500 down\npointer 650 500 held\npointer 800 500 held");
        float held = MapX;
        Harness.Run("pointer 800 500 up\nwait 1");
        // A release after moving 300 to the right carries the map on by 20 to 200 more, and
        // slideSpeed falls back to 0.
        Assert.InRange(MapX, held + 20, held + 200);
        Assert.Equal(0f, Select.slideSpeed);

        Harness.Run("click temporaryLevelSelectScript.toNextPage true\nwait 2");
        // Paging with true returns the map to the left end.
        Assert.Equal(0f, MapX);
        Harness.Run("click temporaryLevelSelectScript.toNextPage false\nwait 2");
        // Paging with false either moves the map more than 1500 to the left or stops it at
        // lockright.
        Assert.True(MapX < -1500 || MapX == Select.lockright.x);

        // The side buttons: a press marks its side until the pointer is let go; a click stops the drag under way.
        Harness.Run("click leftButton.OnPointerDown -\nclick rightButton.OnPointerDown -");
        Assert.True(Select.leftButton && Select.rightButton);
        Harness.Run("pointer 500 500 down\npointer 600 500 held");
        float dragged = MapX;
        Harness.Run("click temporaryLevelSelectScript.leftButtonClick\npointer 900 500 held");
        // After leftButtonClick, further pointer movement leaves the map where it was, to one
        // decimal place.
        Assert.Equal(dragged, MapX, 1);
        Harness.Run("pointer 900 500 up");
        // Letting go of the pointer clears both side flags.
        Assert.False(Select.leftButton || Select.rightButton);
        Assert.Empty(Engine.Exceptions);
    }

    /// <summary>
    /// This is two moves: from (3,0) to (2,0), then from (2,0) straight to (0,0). The longer final
    /// wait gives the win time to finish.
    /// </summary>
    const string ToKeyThenCentre = "press 3 0 1\ndrag 3 0 1\ndrag 2 0 1\nwait 0.1\nrelease 2 0 1\nwait 2\n"
        + "press 2 0 1\ndrag 2 0 1\ndrag 0 0 1\nwait 0.1\nrelease 0 0 1\nwait 3";

    [Fact]
    public void AchievementsAreJudgedFromThePlayShownInTheMenuAndReplayedOnTheLevelSelect()
    {
        Harness.EnterLevel("level20");
        int level = Harness.LevelIndex("level20");
        uiAchievementScript menu = uiAchievementScript.instance;
        // Which achievement panel is shown depends on whether the level index is below 2.
        Assert.True((level < 2 ? menu.lv1to2Achievenemt : menu.lv3to9Achievement).activeSelf);
        Harness.Run(ToKeyThenCentre);
        Assert.Equal(gameModel.GameResult.gameWin, gameModel.instance.gameResult);
        Assert.Equal(1, gameModel.instance.rounds);
        // getInGoal won; roundNumber 0 passed by the one round; round15, EliminateLimit met; the enemy left alive
        // fails EliminateAll; catchLittleThings, arrowKill and damagedShooter are never judged done.
        bool[] done = { true, false, true, true, false, false, false, false };
        // The judged results, in ListAchievements' order, must match the expected flags.
        Assert.Equal(done, gameModel.instance.ListAchievements.ConvertAll(a => a.isDone));
        // The same flags are written into the save at the level's slot.
        Assert.Equal(done, Save.levelSaveArray[level].achievementCompletedstatement);
        Assert.True((level < 2 ? menu.starDestinationClearLv1 : menu.starDestinationClearLv3).activeSelf);
        if (level >= 2) Assert.Equal(0f, menu.starInRoundClear.GetComponent<Animator>().speed);

        uiView view = uiView.instance;
        // The test fires the opening animation event itself after the fade-in.
        Harness.Run("click uiView.achievementFadeIn\nclick animationEvent.animationEventAchievementOpen\nwait 1");
        Assert.Equal(1f, view.achievementCanvasGp.alpha);
        Assert.True(view.isOpenAchievementMenu && view.achievementCanvasGp.interactable);
        // Opening the menu enlarges its own button and leaves the settings button unchanged.
        Assert.True(view.achievementButton.GetBool("changeSize"));
        Assert.False(view.settingButton.GetBool("changeSize"));
        Harness.Run("click uiView.achievementFadeOut\nclick animationEvent.animationEventAchievementOff\nwait 1");
        Assert.Equal(0f, view.achievementCanvasGp.alpha);
        Assert.False(view.isOpenAchievementMenu || view.achievementCanvasGp.interactable);
        Assert.True(view.settingButton.GetBool("comeBack"));

        // Back on the level select the stars of the level just won are played again after a delay.
        Harness.Run("click uiModel.temporaryScene");
        Harness.WaitFor(() => Scene == "temporaryLevelSelect");
        List<Animator> stars = Select.achievementStarStar[level].starListPerLevel;
        // On arrival the stars are still.
        Assert.Equal(0f, stars[0].speed);
        Harness.Run("wait 2.1");
        // After 2.1 seconds, the shown stars are exactly the achievements earned, and they
        // animate.
        Assert.Equal(done, stars.ConvertAll(s => s.gameObject.activeSelf));
        Assert.Equal(1f, stars[0].speed);
        // After the replay, the last level index is reset to -1.
        Assert.Equal(-1, toNextLevelScript.instance.lastTimeLevelIndex);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void EliminateAllIsMetWhenNoEnemyIsLeftOnTheBoard()
    {
        Harness.EnterLevel("level20");
        // The setting is switched on before the moves, so the enemy is walled in during play.
        Harness.Run("set developerSetting npcSetting.surroundKill true\n" + ToKeyThenCentre);
        Assert.Equal(gameModel.GameResult.gameWin, gameModel.instance.gameResult);
        Assert.False(gameModel.instance.npcObjectsData[0]); // the one enemy was walled in and removed
        Assert.True(gameModel.instance.ListAchievements.Find(a => a.achievementEnum == AchievementName.EliminateAll).isDone);
    }

    [Fact]
    public void SettingsMenuFadesSoundTogglesAndExitQuits()
    {
        ToLevelSelect();
        AudioSource effects = audioEffectScript.instance.allGameSoundEffect, music = audioEffectScript.instance.BGM;
        // Pressing the toggle once mutes both the effects and the music and swaps the icons. The
        // second press restores both.
        Harness.Run("click temporaryLevelSelectScript.SoundToggle");
        Assert.True(effects.mute && music.mute && Select.soundOff.activeSelf && !Select.soundOn.activeSelf);
        Harness.Run("click temporaryLevelSelectScript.SoundToggle");
        Assert.False(effects.mute || music.mute || Select.soundOff.activeSelf || !Select.soundOn.activeSelf);

        // With the empty save, this enters the first level.
        ChangeScene("click temporaryLevelSelectScript.pressCharactorToLevel", "gameScene");
        uiView view = uiView.instance;
        // UIsetting and settingFadeIn are both needed to open the menu, and both are used again to
        // close it.
        Harness.Run("click uiView.UIsetting\nclick uiView.settingFadeIn\nwait 1");
        Assert.Equal(1f, view.settingCanvasGp.alpha);
        Assert.True(view.isOpenSettingMenu && view.settingCanvasGp.interactable);
        Assert.True(view.settingButton.GetBool("changeSize"));
        Assert.False(view.restartButton.GetBool("changeSize"));
        Harness.Run("click uiView.UIsetting\nclick uiView.settingFadeOut\nwait 1");
        Assert.Equal(0f, view.settingCanvasGp.alpha);
        Assert.False(view.isOpenSettingMenu || view.settingCanvasGp.interactable);
        Assert.True(view.restartButton.GetBool("comeBack"));

        // The in-game toggle mutes the same two sources and uses its own icons.
        Harness.Run("click uiModel.SoundToggle");
        Assert.True(effects.mute && music.mute && view.SoundOff.activeSelf && !view.soundOn.activeSelf);
        Harness.Run("click uiModel.exitGame");
        // Quitting only sets Engine.QuitRequested, so the test run carries on.
        Assert.True(Engine.QuitRequested);
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void GameEventsPlayTheirClipsAndTheEarthquakeFadesOut()
    {
        Harness.EnterLevel("level00");
        audioEffectScript audio = audioEffectScript.instance;
        // The music source is the AudioSource on the object tagged Background Music.
        Assert.Same(GameObject.FindGameObjectWithTag("Background Music").GetComponent<AudioSource>(), audio.BGM);
        Harness.Run(ToKeyThenCentre);
        Assert.Same(audio.inGameAudio[15], audio.allGameSoundEffect.lastOneShot); // the win
        Harness.Run("click uiView.UIrestart\nwait 0.1");
        Assert.Same(audio.inGameAudio[25], audio.allGameSoundEffect.lastOneShot); // a button

        Harness.Run("click audioEffectScript.StartEarthquake");
        AudioSource quake = audio.EarthquakeSoundGo.GetComponent<AudioSource>();
        Assert.Same(audio.inGameAudio[29], quake.clip);
        Assert.True(quake.isPlaying);
        Harness.Run("click audioEffectScript.endEarthQuake\nwait 1.5");
        // About 1.5 seconds after the quake ends, its volume has fallen to roughly half.
        Assert.InRange(quake.volume, 0.45f, 0.55f);
        Harness.Run("wait 1.6");
        // This compares with == null so Unity's equality reports the destroyed object as null.
        Assert.True(audio.EarthquakeSoundGo == null);
        Harness.Run("click audioEffectScript.endEarthQuake\nwait 0.1"); // no quake sound left to fade
        Assert.Empty(Engine.Exceptions);
    }

    [Fact]
    public void ShareIsSentThroughTheSdkAndThePageLinkOpens()
    {
        Harness.EnterLevel("level00");
        Assert.True(Facebook.Unity.FB.IsInitialized);
        Harness.Run(ToKeyThenCentre);
        // Only console output written during these commands is captured, split into lines with the
        // whitespace trimmed.
        string[] lines = Harness.Output(() => Harness.Run("click uiView.gameEndAnimatorTrigger 3\nwait 0.5\nclick facebookButtonEvent.share\nclick facebookScript.Share2")).Split('\n', StringSplitOptions.TrimEntries);
        // The page link is shared twice and the store link once, and three error lines are
        // printed.
        Assert.Equal(2, Array.FindAll(lines, l => l == "FB.ShareLink: https://www.facebook.com/ExampleGamePage/").Length);
        Assert.Contains("FB.ShareLink: https://play.google.com/store/apps/details?id=com.example.game", lines);
        Assert.Equal(3, Array.FindAll(lines, l => l == "ShareLink Error:").Length);

        Harness.Run("click facebookScript.openPageLink");
        // Exactly one URL is opened, and it is the page link.
        Assert.Equal(new[] { "https://www.facebook.com/ExampleGamePage/" }, Engine.OpenedUrls);
        Harness.Run("click uiView.gameEndAnimatorTrigger 2\nwait 8"); // after a share the other buttons still work
        // The end trigger followed by an 8 second wait ends back on the level select.
        Assert.Equal("temporaryLevelSelect", Scene);
        Assert.Empty(Engine.Exceptions);
    }
}
