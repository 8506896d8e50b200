/*
 * Runs the scripted tutorial and story steps of special levels as a state machine.
 * specialLevelIndex, read from the loaded map, picks the level script, and eventProgressIndex
 * picks the step within it. Game events arrive through the ON... methods, and each decides, per
 * level, whether to call nextEventInScript. That call increments the step and reruns the level
 * script. A step can therefore chain straight into the next one, or do so after a delay through
 * waiter. Several one-shot flags keep a repeated event from advancing the script more than once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class specialLevelDirector : SingletonMonoBehavior<specialLevelDirector>
{
    /// <summary>
    /// This is read fresh on every access from mapdata's usingMap, so it needs a loaded map that
    /// carries a mapEditorData component.
    /// </summary>
    public int specialLevelIndex
    {
        get
        {
            return SingletonMonoBehavior<mapdata>.instance.usingMap.GetComponent<mapEditorData>().specialLevelIndex;
        }
    }

    /// <summary>
    /// A value of -1 means no step has run yet; the first nextEventInScript makes it 0. Step values
    /// with no case in a level script do nothing.
    /// </summary>
    public int eventProgressIndex = -1;
    /// <summary>
    /// Set only for level 2: ONGameStart finds and hides this object, and step 5 of the level 2
    /// script shows it again.
    /// </summary>
    private GameObject specialObjectRock;
    private bool firstTimeClickPlayerModel;
    /// <summary>
    /// These guards let an event advance the level 2 script only the first time:
    /// firstTimeSelectCircle on circle select, walked and walked2 on reaching two tiles, and
    /// firstTimeDroped on the first drop.
    /// </summary>
    private bool firstTimeSelectCircle;
    private bool walked, walked2, firstTimeDroped;

    public Animator tutorFingerAnimation;

    /// <summary>
    /// Sends the current step to the script for specialLevelIndex. Level 0 and any index outside 1
    /// to 9 do nothing.
    /// </summary>
    public void getScript()
    {
        switch (specialLevelIndex)
        {
            case 0:
                break;
            case 1:
                specialLevel_01_Script();
                break;
            case 2:
                specialLevel_02_Script();
                break;
            case 3:
                specialLevel_03_Script();
                break;
            case 4:
                specialLevel_04_Script();
                break;
            case 5:
                specialLevel_05_Script();
                break;
            case 6:
                specialLevel_06_Script();
                break;
            case 7:
                specialLevel_07_Script();
                break;
            case 8:
                specialLevel_08_Script();
                break;
            case 9:
                specialLevel_09_Script();
                break;
        }
    }

    /// <summary>
    /// Level 1 drag-to-walk tutorial. Step 0 shows a talk line. Step 1 swaps the talk panel for the
    /// teaching panel with the drag hint and puts an arrow on the player. Step 2 moves the arrow to
    /// the first key point. Steps 3 and 4 are talk. Step 5 points the arrow at the centre, and step
    /// 6 clears it.
    /// </summary>
    public void specialLevel_01_Script()
    {
        switch (eventProgressIndex)
        {
            case 0:
                SingletonMonoBehavior<uiView>.instance.writeTalkText("我看看……985 - 274 - 150，客人要借的書好像在這附近……");
                SingletonMonoBehavior<uiView>.instance.triggerTalkIn();
                break;
            case 1:
                SingletonMonoBehavior<uiView>.instance.teachingText.text = "拖曳主角，放開後可以使卡瑞娜行走一格。";
                SingletonMonoBehavior<uiView>.instance.triggerTalkOut();
                SingletonMonoBehavior<uiView>.instance.teachPull.SetActive(true);
                SingletonMonoBehavior<uiView>.instance.triggerTeachingIn();
                // The arrow is spawned at the player's current cell, so it marks the character
                // that the hint says to drag.
                SingletonMonoBehavior<gameView>.instance.spawnTeachArrow(SingletonMonoBehavior<gameModel>.instance.playerCurPos);
                break;
            case 2:
                SingletonMonoBehavior<uiView>.instance.teachingText.text = "幫助卡瑞娜找到書籍。";
                SingletonMonoBehavior<uiView>.instance.teachPull.SetActive(false);
                // mapV3Pos is a struct, so this local is a copy. Raising its Height below does not
                // change the entry in keyPointSeekerData.
                mapV3Pos bookPos = SingletonMonoBehavior<gameModel>.instance.keyPointSeekerData[0];
                // Lifts the arrow one Height level above the first key point, for example from (r,
                // i, 0) to (r, i, 1).
                bookPos.Height += 1;
                SingletonMonoBehavior<gameView>.instance.spawnTeachArrow(bookPos);
                break;
            case 3:
                SingletonMonoBehavior<uiView>.instance.writeTalkText("太好了，找到了。");
                SingletonMonoBehavior<uiView>.instance.triggerTeachingOut();
                // Dereferences the arrow spawned in step 2, so that arrow must still exist when
                // step 3 runs. Step 5 spawns a new one.
                Destroy(SingletonMonoBehavior<gameView>.instance.teachArrow.gameObject);
                SingletonMonoBehavior<uiView>.instance.triggerTalkIn();
                break;
            case 4:
                SingletonMonoBehavior<uiView>.instance.writeTalkText("接下來下一本…….，似乎在別的房間呢。");
                break;
            case 5:
                SingletonMonoBehavior<uiView>.instance.teachingText.text = "成功取得書籍後，走向中心。";
                SingletonMonoBehavior<uiView>.instance.triggerTalkOut();
                // Roll 0, Index 0, Height 1 is the cell the step's hint text sends the player to.
                SingletonMonoBehavior<gameView>.instance.spawnTeachArrow(new mapV3Pos(0, 0, 1));
                SingletonMonoBehavior<uiView>.instance.triggerTeachingIn();
                break;
            case 6:
                Destroy(SingletonMonoBehavior<gameView>.instance.teachArrow.gameObject);
                SingletonMonoBehavior<uiView>.instance.triggerTeachingOut();
                break;
        }
    }

    /// <summary>
    /// Level 2 earthquake and blocked-path tutorial. Steps 2, 5 and 7 run their effects and
    /// immediately call nextEventInScript. Each of them therefore flows into the following talk or
    /// teaching step within the same call.
    /// </summary>
    public void specialLevel_02_Script()
    {
        switch (eventProgressIndex)
        {
            case 0:
                SingletonMonoBehavior<uiView>.instance.writeTalkText("763-948-231……. 763-948-231…….，好暗啊，光線只有手上的小提燈，看不清楚……");
                SingletonMonoBehavior<uiView>.instance.triggerTalkIn();
                break;
            case 1:
                SingletonMonoBehavior<uiView>.instance.triggerTalkOut();
                break;
            case 2:
                SingletonMonoBehavior<shrinkManager>.instance.startShrink();
                SingletonMonoBehavior<audioEffectScript>.instance.StartEarthquake();
                // This runs case 3 before returning, so the quake's talk line appears in the same
                // call that starts the shrink and the earthquake sound.
                nextEventInScript();
                break;
            case 3:
                SingletonMonoBehavior<uiView>.instance.writeTalkText("又來了……地震，每當地震發生，都會有不少落石掉下，得小心才行。");
                SingletonMonoBehavior<uiView>.instance.triggerTalkIn();
                break;
            case 4:
                SingletonMonoBehavior<uiView>.instance.triggerTalkOut();
                break;
            case 5:
                // Relies on ONGameStart having found and hidden this object for level 2. Showing
                // it here, together with the rock sound, is what blocks the path.
                specialObjectRock.SetActive(true);
                SingletonMonoBehavior<audioEffectScript>.instance.rockDown();
                SingletonMonoBehavior<shrinkManager>.instance.endShrink();
                SingletonMonoBehavior<audioEffectScript>.instance.endEarthQuake();
                nextEventInScript();
                break;
            case 6:
                SingletonMonoBehavior<uiView>.instance.writeTalkText("糟糕……路被堵住了，過不去，該怎麼辦?");
                SingletonMonoBehavior<uiView>.instance.triggerTalkIn();
                break;
            case 7:
                SingletonMonoBehavior<uiView>.instance.triggerTalkOut();
                nextEventInScript();
                break;
            case 8:
                SingletonMonoBehavior<uiView>.instance.teachingText.text = "路被巨石擋住了，點住輪盤拖曳可以旋轉。";
                // ONGameStart turned circle sliding off for level 2. This step is the first point
                // where the player may rotate.
                SingletonMonoBehavior<circleSlide>.instance.playerCanSlideCircle = true;
                SingletonMonoBehavior<uiView>.instance.teachTouch.SetActive(true);
                SingletonMonoBehavior<uiView>.instance.triggerTeachingIn();
                break;
            case 9:
                SingletonMonoBehavior<uiView>.instance.teachingText.text = "旋轉錯誤時，拖曳到左右兩側即可取消旋轉。";
                SingletonMonoBehavior<uiView>.instance.teachTouch.SetActive(false);
                SingletonMonoBehavior<uiView>.instance.triggerLRCancelArea();
                break;
            case 10:
                // The hint wording depends on the input driver setting. The PC-only driver gets
                // the mouse-wheel-button text, while auto and Android get the two-finger text. An
                // enum value with no case here leaves the text and the rotate hint unchanged.
                switch (SingletonMonoBehavior<developerSetting>.instance.experimentFeaturesSetting.driverSetting)
                {
                    case (experimentFeaturesSetting.driverSettingEnum.auto):
                        SingletonMonoBehavior<uiView>.instance.teachingText.text = "看不見書的位置？兩指點住拖曳旋轉視角";
                        SingletonMonoBehavior<uiView>.instance.teachRotate.SetActive(true);
                        break;
                    case experimentFeaturesSetting.driverSettingEnum.pcInputOnly:
                        SingletonMonoBehavior<uiView>.instance.teachingText.text = "看不見書的位置？滑鼠中鍵點住拖曳旋轉視角";
                        SingletonMonoBehavior<uiView>.instance.teachRotate.SetActive(true);
                        break;
                    case experimentFeaturesSetting.driverSettingEnum.androidInputOnly:
                        SingletonMonoBehavior<uiView>.instance.teachingText.text = "看不見書的位置？兩指點住拖曳旋轉視角";
                        SingletonMonoBehavior<uiView>.instance.teachRotate.SetActive(true);
                        break;
                }

                break;
            case 11:
                SingletonMonoBehavior<uiView>.instance.teachRotate.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// Level 3 teaches that floor heights change when the board is turned. The script stays on step
    /// 3 until ONRoundStart finds the player standing low enough, and then moves to step 4, which
    /// closes the teaching panel.
    /// </summary>
    public void specialLevel_03_Script()
    {
        switch (eventProgressIndex)
        {
            case 0:
                SingletonMonoBehavior<uiView>.instance.writeTalkText("嗯……找到下一本書了，但是……那書在二樓……");
                SingletonMonoBehavior<uiView>.instance.triggerTalkIn();
                break;
            case 1:
                SingletonMonoBehavior<uiView>.instance.writeTalkText("傷腦筋……沒有梯子，我該如何上去呢?");
                break;
            case 2:
                SingletonMonoBehavior<uiView>.instance.teachingText.text = "轉動外圈，會影響內圈部分地板的高度";
                SingletonMonoBehavior<uiView>.instance.triggerTalkOut();
                SingletonMonoBehavior<uiView>.instance.triggerTeachingIn();
                break;
            case 3:
                SingletonMonoBehavior<uiView>.instance.teachingText.text = "現在的位置與中心不在同一高度，是無法走向中心的";
                break;
            case 4:
                SingletonMonoBehavior<uiView>.instance.triggerTeachingOut();
                break;
            case 5:
                break;
        }
    }

    /// <summary>
    /// Level 4 shows three talk lines and then closes the talk panel. Key box hits and cancel-start
    /// events move it forward.
    /// </summary>
    public void specialLevel_04_Script()
    {
        switch (eventProgressIndex)
        {
            case 0:
                SingletonMonoBehavior<uiView>.instance.writeTalkText("嗯?地上有張紙，是哪位客人落下的?");
                SingletonMonoBehavior<uiView>.instance.triggerTalkIn();
                break;
            case 1:
                SingletonMonoBehavior<uiView>.instance.writeTalkText("我看看……是舊式的世界地圖呢，以前原來這麼小啊……現在的世界版圖因不停地開拓已經擴大很多了呢。");
                break;
            case 2:
                SingletonMonoBehavior<uiView>.instance.writeTalkText("嗯?以前怎麼沒看過這間房間?");
                break;
            case 3:
                SingletonMonoBehavior<uiView>.instance.triggerTalkOut();
                break;
        }
    }

    /// <summary>
    /// Level 5 timed earthquake. Step 2 starts the quake, sets gameStatus to playerMoving and
    /// waits. Steps 3 and 4 each advance two fallenDownBox blocks and wait again. Step 5 ends the
    /// quake and chains to talk. Step 7 sets gameStatus back to playerRound.
    /// </summary>
    public void specialLevel_05_Script()
    {
        fallenDownBox[] earthQuakeBoxs = new fallenDownBox[2];

        switch (eventProgressIndex)
        {
            case 0:
                SingletonMonoBehavior<uiView>.instance.writeTalkText("好隱秘的房間啊……");
                SingletonMonoBehavior<uiView>.instance.triggerTalkIn();
                break;
            case 1:
                SingletonMonoBehavior<uiView>.instance.triggerTalkOut();
                nextEventInScript();
                break;
            case 2:
                SingletonMonoBehavior<shrinkManager>.instance.startShrink();
                SingletonMonoBehavior<audioEffectScript>.instance.StartEarthquake();
                // The game stays in playerMoving from here until step 7 sets playerRound.
                SingletonMonoBehavior<gameModel>.instance.gameStatus = gameModel.GameStatus.playerMoving;
                StartCoroutine(waiter(2));
                break;
            case 3:
                // The cells at Roll 2, Index 10 and Index 9, Height 0 must hold fallenDownBox
                // instances. Each result is used below without a null check.
                earthQuakeBoxs[0] = SingletonMonoBehavior<gameModel>.instance.findBoxClass(new mapV3Pos(2, 10, 0)) as fallenDownBox;
                earthQuakeBoxs[1] = SingletonMonoBehavior<gameModel>.instance.findBoxClass(new mapV3Pos(2, 9, 0)) as fallenDownBox;

                foreach (fallenDownBox currentBox in earthQuakeBoxs)
                {
                    // The counter is bumped before action runs. Across steps 3 and 4, each box's
                    // stepCounter therefore rises by two and action runs twice.
                    currentBox.stepCounter++;
                    currentBox.action();
                }

                // The waits are 2 s after step 2, 1 s after step 3 and 2 s after step 4, so step 5
                // ends the quake about 5 seconds after it began.
                StartCoroutine(waiter(1));
                break;
            case 4:
                earthQuakeBoxs[0] = SingletonMonoBehavior<gameModel>.instance.findBoxClass(new mapV3Pos(2, 10, 0)) as fallenDownBox;
                earthQuakeBoxs[1] = SingletonMonoBehavior<gameModel>.instance.findBoxClass(new mapV3Pos(2, 9, 0)) as fallenDownBox;

                foreach (fallenDownBox currentBox in earthQuakeBoxs)
                {
                    currentBox.stepCounter++;
                    currentBox.action();
                }

                StartCoroutine(waiter(2));
                break;
            case 5:
                SingletonMonoBehavior<shrinkManager>.instance.endShrink();
                SingletonMonoBehavior<audioEffectScript>.instance.endEarthQuake();
                nextEventInScript();
                break;
            case 6:
                SingletonMonoBehavior<uiView>.instance.writeTalkText("有些地板都已經腐爛了，走路得小心才行。");
                SingletonMonoBehavior<uiView>.instance.triggerTalkIn();
                break;
            case 7:
                SingletonMonoBehavior<uiView>.instance.triggerTalkOut();
                SingletonMonoBehavior<gameModel>.instance.gameStatus = gameModel.GameStatus.playerRound;
                break;
        }
    }

    /// <summary>
    /// Runs on this MonoBehaviour: it waits the given seconds and then advances one step. The wait
    /// stops if the GameObject is deactivated or destroyed first.
    /// </summary>
    IEnumerator waiter(float second)
    {
        yield return new WaitForSeconds(second);
        nextEventInScript();
    }

    /// <summary>
    /// Level 6 shows three talk lines and then closes the talk panel.
    /// </summary>
    public void specialLevel_06_Script()
    {
        switch (eventProgressIndex)
        {
            case 0:
                SingletonMonoBehavior<uiView>.instance.writeTalkText("結束了，可以回家休息了");
                SingletonMonoBehavior<uiView>.instance.triggerTalkIn();
                break;
            case 1:
                SingletonMonoBehavior<uiView>.instance.writeTalkText("對了，家裡的光線好像不夠了，順便撿些發光石回去好了");
                break;
            case 2:
                SingletonMonoBehavior<uiView>.instance.writeTalkText("現在礦工的台車還在運作呢，得小心不被撞到");
                break;
            case 3:
                SingletonMonoBehavior<uiView>.instance.triggerTalkOut();
                break;
        }
    }

    /// <summary>
    /// Level 7 sets the speaker label to a news heading for the step 0 line, and step 1 sets it
    /// back to a character name as the panel closes.
    /// </summary>
    public void specialLevel_07_Script()
    {
        switch (eventProgressIndex)
        {
            case 0:
                SingletonMonoBehavior<uiView>.instance.triggerTalkIn();
                SingletonMonoBehavior<uiView>.instance.talkByText.text = "每日新聞";
                SingletonMonoBehavior<uiView>.instance.writeTalkText("以下罪犯因信奉太陽神之邪說，編造謠言造成恐慌，與政府理念背道而馳，視為異教，請大家留意");
                break;
            case 1:
                SingletonMonoBehavior<uiView>.instance.talkByText.text = "卡瑞娜";
                SingletonMonoBehavior<uiView>.instance.triggerTalkOut();
                break;
            case 2:
                break;
        }
    }

    public void specialLevel_08_Script()
    {
        switch (eventProgressIndex)
        {
            case 0:

                break;
            case 1:

                break;
            case 2:

                break;
        }
    }

    public void specialLevel_09_Script()
    {
        switch (eventProgressIndex)
        {
            case 0:

                break;
            case 1:

                break;
            case 2:

                break;
        }
    }

    /// <summary>
    /// This is where the script moves forward: it increments the step and then dispatches it. A
    /// step that calls this therefore runs the next step recursively before its own call returns.
    /// </summary>
    public void nextEventInScript()
    {
        eventProgressIndex++;
        getScript();
    }

    /// <summary>
    /// Advances one step for every level from 1 to 9. Level 0 and any other index ignore the event.
    /// </summary>
    public void OnCancelStart()
    {
        switch (specialLevelIndex)
        {
            case 0:
                break;
            case 1:
                nextEventInScript();
                break;
            case 2:
                nextEventInScript();
                break;
            case 3:
                nextEventInScript();
                break;
            case 4:
                nextEventInScript();
                break;
            case 5:
                nextEventInScript();
                break;
            case 6:
                nextEventInScript();
                break;
            case 7:
                nextEventInScript();
                break;
            case 8:
                nextEventInScript();
                break;
            case 9:
                nextEventInScript();
                break;
        }
    }

    /// <summary>
    /// Advances one step for levels 1, 2, 3, 5 and 6. Levels 0, 4 and any index above 6 stay on
    /// their current step.
    /// </summary>
    public void ONFallDownProgressEnd()
    {
        switch (specialLevelIndex)
        {
            case 0:
                break;
            case 1:
                nextEventInScript();
                break;
            case 2:
                //特殊關卡2專屬
                nextEventInScript();
                break;
            case 3:
                nextEventInScript();
                break;
            case 4:
                break;
            case 5:
                nextEventInScript();
                break;
            case 6:
                nextEventInScript();
                break;
        }
    }

    /// <summary>
    /// Prepares per-level state before play. Levels 1 and 2 turn circle sliding off; of these, only
    /// the level 2 script turns it back on, at step 8. Level 2 also finds and hides its rock.
    /// </summary>
    public void ONGameStart()
    {
        switch (specialLevelIndex)
        {
            case 0:
                break;
            case 1:
                //特殊關卡1專屬
                SingletonMonoBehavior<circleSlide>.instance.playerCanSlideCircle = false;
                break;
            case 2:
                //特殊關卡2專屬
                specialObjectRock = GameObject.FindGameObjectWithTag("rockdown").transform.parent.parent.parent.gameObject;
                specialObjectRock.SetActive(false);
                SingletonMonoBehavior<circleSlide>.instance.playerCanSlideCircle = false;
                break;
            case 3:
                break;
            default:
                break;
        }

    }

    public void ONPlayerClickPlayerModel()
    {
        switch (specialLevelIndex)
        {
            case 0:
                break;
            case 1:
                //特殊關卡1專屬
                if (firstTimeClickPlayerModel == false)
                {
                    firstTimeClickPlayerModel = true;
                }
                break;
            case 2:
                break;
            case 3:
                break;
        }
    }

    /// <summary>
    /// On level 2 the first circle select advances the script once, and any later select is
    /// ignored.
    /// </summary>
    public void ONPlayerSelectTheCircle()
    {
        switch (specialLevelIndex)
        {
            case 0:
                break;
            case 1:
                break;
            case 2:
                if (firstTimeSelectCircle == false)
                {
                    nextEventInScript();
                    firstTimeSelectCircle = true;
                }
                break;
            case 3:
                break;
        }
    }

    /// <summary>
    /// Checked at the start of every round, so each level's condition is tested each round.
    /// </summary>
    public void ONRoundStart()
    {
        switch (specialLevelIndex)
        {
            case 0:
                break;
            case 1:
                // Level 1 advances whenever a round starts with curStepCount equal to 2.
                if (SingletonMonoBehavior<gameModel>.instance.curStepCount == 2)
                {
                    nextEventInScript();
                }
                break;
            case 2:
                // Uses the member-wise == of mapV3Pos. Each of the two cells advances the script
                // only the first time the player stands on it.
                if (walked == false && (SingletonMonoBehavior<gameModel>.instance.playerCurPos == new mapV3Pos(3, 8, 1)))
                {
                    nextEventInScript();
                    walked = true;
                }

                if (walked2 == false && (SingletonMonoBehavior<gameModel>.instance.playerCurPos == new mapV3Pos(3, 7, 1)))
                {
                    nextEventInScript();
                    walked2 = true;
                }

                break;
            case 3:
                // Level 3 leaves step 3 only when the player is at Height level 1 and that block's
                // real height is at most 0.25. For example, a block at 0.2 passes and one at 0.5
                // does not.
                if (eventProgressIndex == 3 && 
                    SingletonMonoBehavior<gameModel>.instance.playerCurPos.Height == 1 && 
                    SingletonMonoBehavior<gameModel>.instance.getBoxRealHeight(SingletonMonoBehavior<gameModel>.instance.playerCurPos) <= 0.25f)
                {
                    nextEventInScript();
                }
                break;
            case 4:
                break;
            case 5:
                break;
        }
    }

    /// <summary>
    /// On level 2 only the first drop advances the script.
    /// </summary>
    public void ONPlayerDropDownRoll()
    {
        switch (specialLevelIndex)
        {
            case 0:
                break;
            case 1:
                break;
            case 2:
                if (firstTimeDroped == false)
                {
                    firstTimeDroped = true;
                    nextEventInScript();
                }
                break;
            case 3:
                break;
        }
    }

    /// <summary>
    /// On level 1 every core hit advances one step.
    /// </summary>
    public void ONPlayerHitTheMapCore()
    {
        switch (specialLevelIndex)
        {
            case 0:
                break;
            case 1:
                nextEventInScript();
                break;
            case 2:
                break;
            case 3:
                break;
        }
    }

    /// <summary>
    /// Levels 1, 3, 4 and 7 advance one step on a key box hit. Level 2 only closes the teaching
    /// panel.
    /// </summary>
    public void ONCharacterHitKeyBox() 
    {
        switch (specialLevelIndex)
        {
            case 0:
                break;
            case 1:
                nextEventInScript();
                break;
            case 2:
                SingletonMonoBehavior<uiView>.instance.triggerTeachingOut();
                //特殊關卡2專屬
                break;
            case 3:
                nextEventInScript();
                break;
            case 4:
                nextEventInScript();
                //特殊關卡4專屬
                break;
            case 5:

                break;
            case 6:
                break;
            case 7:
                nextEventInScript();
                break;
        }
    }

    /// <summary>
    /// On level 2, starting a board rotation closes the teaching panel.
    /// </summary>
    public void ONPlayerStartRotateBoard()
    {
        switch (specialLevelIndex)
        {
            case 0:
                break;
            case 1:
                break;
            case 2:
                SingletonMonoBehavior<uiView>.instance.triggerTeachingOut();
                break;
            case 3:
                break;
        }
    }

    public void ONPlayerEndRotateBoard()
    {
    }
}
