// The example's scenes: one builder for each scene the game's code names, making the objects that scene holds,
// their serialized values and the references between them, as the engine would load them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    public static void Register()
    {
        Engine.RegisterScene("Start_animation", StartAnimation);
        Engine.RegisterScene("loadingScene", () => Assets.Node("loadingController").AddComponent<loadingController>());
        Engine.RegisterScene("temporaryLevelSelect", LevelSelect);
        Engine.RegisterScene("gameScene", GameScene);
    }

    /// <summary>The objects kept across scenes: the settings, the sound and the loading canvas.</summary>
    static void Persistent()
    {
        if (!playerSetting.instance)
        {
            GameObject god = Assets.Node("God");
            god.AddComponent<godKiller>();
            god.AddComponent<playerSetting>();
            Settings(god.AddComponent<developerSetting>());
            Assets.Set(god.AddComponent<mapDataBase>(), "fileName", "levels");
            god.AddComponent<toNextLevelScript>().lastTimeLevelIndex = -1;
            god.AddComponent<facebookScript>();
        }
        if (!audioEffectScript.instance)
        {
            GameObject sound = Assets.Node("Audio", null, null, typeof(AudioSource));
            audioEffectScript audio = sound.AddComponent<audioEffectScript>();
            Assets.Node("BGM", sound.transform, "Background Music", typeof(AudioSource));
            audio.inGameAudio = new AudioClip[30];
            for (int i = 0; i < audio.inGameAudio.Length; i++) audio.inGameAudio[i] = new AudioClip { name = "clip " + i };
            audio.soundGoPrefab = Assets.soundGo;
        }
        if (!GlobalCanvasController.instance)
        {
            GameObject canvas = Assets.Node("GlobalCanvas", null, null, typeof(RectTransform), typeof(Canvas));
            Animator fade = canvas.AddComponent<Animator>();
            fade.AddClipEvent("Fade", "detailsIn", 0.5f);
            fade.AddClipEvent("Fade", "enterLoadingScene", 0.6f);
            canvas.AddComponent<loadingFadeEvent>();
            GlobalCanvasController controller = canvas.AddComponent<GlobalCanvasController>();
            controller.loadingFadeAnimator = fade;
            controller.details = Assets.Node("details", canvas.transform, null, typeof(RectTransform), typeof(CanvasGroup));
            controller.detailsCanvasGroup = controller.details.GetComponent<CanvasGroup>();
            controller.progressSlider = Assets.Node("progress", controller.details.transform, null, typeof(RectTransform), typeof(Slider)).GetComponent<Slider>();
            Assets.Set(controller, "detailsFadeOutCurve", Assets.Linear());
            tipsTextController tips = Assets.Node("tips", controller.details.transform, null, typeof(RectTransform)).AddComponent<tipsTextController>();
            Assets.FillReferences(tips);
            Assets.Set(tips, "firstTips", "Turn a ring to open a way.");
            Assets.Set(tips, "tipsArray", new[] { new tipsText { tips = "Keys open the centre." }, new tipsText { tips = "Enemies on your height chase you.", levelShowUp = 1 } });
        }
    }

    /// <summary>developerSetting's groups: the pickUpChess movement, the pc input driver, speeds, times and curves.</summary>
    static void Settings(developerSetting setting)
    {
        Assets.Set(setting, "_pathParticleSetting.SpawnTime", 0.2f);
        Assets.Set(setting, "_pathParticleSetting.SpeedTime", 0.3f);
        Assets.Set(setting, "_pathParticleSetting.destoryDelayTime", 0.5f);
        playerMovementSetting move = setting.playerMovementSetting;
        move.speed = 3;
        move.movementMethod = playerMovementSetting.movementMethodEnum.pickUpChess;
        move.chessDropDownTime = 0.3f;
        move.chessDropDownCurve = Assets.Linear();
        move.chessReturnTime = 0.5f;
        move.chessReturnHighNormalDisantce = 100;
        move.chessReturnCurve = Assets.Linear();
        setting.npcSetting.npcMovementMethod = npcSetting.npcMovementMethodEnum.pathfinding;
        setting.npcSetting.canKillPlayer = true;
        setting.npcSetting.detectPlayerRange = 3;
        setting.npcSetting.howManyStepAllowMoveInOneRound = 1;
        setting.arrowSetting.shooterCountDown = 3;
        setting.arrowSetting.howManyStepAllowMoveInOneRound = 1;
        setting.arrowSetting.canKillPlayer = true;
        setting.arrowSetting.canKillNpc = true;
        setting.mineCartSetting.howManyTimePassSingleBox = 0.3f;
        circleSetting circle = setting.circleSetting;
        circle.dragCircleRotationPower = 1;
        circle.misjudgment = 0.5f;
        circle.HODLdetectRange = 10;
        circle.isLerpCanelMove = true;
        circle.canelRewindCurve = Assets.Linear();
        setting.colorDisplaySetting.doNotPaint = true;
        setting.experimentFeaturesSetting.driverSetting = experimentFeaturesSetting.driverSettingEnum.pcInputOnly;
        setting.experimentFeaturesSetting.pickUpHeight = new float[] { 14, 16, 18, 20 };
        InitializeFallDownSetting fall = setting.InitializeFallDownSetting;
        fall.isNeedInitializeFallDown = true;
        fall.waitHowManySecondToEnterFallDownProgress = 0.3f;
        fall.fallDownHowManyEachRollNeedSecondWait = 0.1f;
        fall.chessThingFallDownSecondWait = 0.1f;
        fall.playerChessFallDownsecondWait = 0.5f;
        fall.height = 15;
        fall.heightRandomValue = 5;
        fall.Second = 0.6f;
        fall.SecondRandomValue = 0.2f;
        fall.playerDropDownDisantce = 12;
        fall.initializeFallDownCurve = Assets.Linear();
    }

    static void StartAnimation()
    {
        Persistent();
        Assets.Node("StartScript").AddComponent<StartScript>();
    }

    static void LevelSelect()
    {
        Persistent();
        GameObject canvas = Assets.Node("Canvas", null, null, typeof(RectTransform), typeof(Canvas), typeof(CanvasScaler));
        canvas.GetComponent<CanvasScaler>().referenceResolution = new Vector2(1920, 1080);
        GameObject map = Assets.Node("levelSelect", canvas.transform, null, typeof(RectTransform));
        temporaryLevelSelectScript select = map.AddComponent<temporaryLevelSelectScript>();
        select.testPeople = Assets.Node("testPeople", map.transform, null, typeof(RectTransform));
        charactorMoveScript walker = select.testPeople.AddComponent<charactorMoveScript>();
        walker.takeCharactor = select.testPeople.AddComponent<Animator>();
        walker.curve = Assets.Linear();
        walker.lerpTime = 1;
        Assets.FillReferences(select);
        select.inGameButtonOn.AddComponent<Button>();
        select.soundOff.SetActive(false);
        int levels = mapDataBase.instance.getMapCount();
        select.levelButtonForCharactorMovement = new GameObject[levels + 1];
        for (int i = 0; i <= levels; i++)
        {
            GameObject button = Assets.Node("level " + i, select.mapGroup.transform, null, typeof(RectTransform), typeof(Button));
            ((RectTransform)button.transform).anchoredPosition = new Vector2(300 * i, 0);
            button.GetComponent<Button>().interactable = false;
            select.levelButtonForCharactorMovement[i] = button;
            achievementStarStar stars = new achievementStarStar { starListPerLevel = new List<Animator>() };
            int count = i < levels ? mapDataBase.instance.getLevelAchievementsCount(i) : 0;
            for (int s = 0; s < count; s++) stars.starListPerLevel.Add(Assets.Node("star " + s, button.transform).AddComponent<Animator>());
            select.achievementStarStar.Add(stars);
        }
        select.lockleft = new Vector2(0, 0);
        select.lockright = new Vector2(-300 * levels, 0);
        select.orlFriction = 3000;
        Assets.Node("leftButton", canvas.transform, null, typeof(RectTransform)).AddComponent<leftButton>();
        Assets.Node("rightButton", canvas.transform, null, typeof(RectTransform)).AddComponent<rightButton>();
    }

    static void GameScene()
    {
        Persistent();
        GameObject managers = Assets.Node("GameManagers");
        managers.AddComponent<startLoadingManager>().loadSceneGap = 0.05f;
        managers.AddComponent<gameController>();
        managers.AddComponent<gameModel>();
        gameView view = managers.AddComponent<gameView>();
        foreach (string field in new[] { "point_in", "point_out", "track_in", "track_ing", "fallenDownEffectPacticle", "gearEffectPacticle",
            "minecartMoveEffect", "playerWalkPacticle", "enemyWalkPacticle", "arrowBulletBurst", "alertCube", "AlertCantwalk" })
            Assets.Set(view, field, Assets.particle);
        managers.AddComponent<circleSlide>();
        managers.AddComponent<specialLevelDirector>();
        managers.AddComponent<shrinkManager>();
        boxMeshBase meshes = managers.AddComponent<boxMeshBase>();
        meshes.rollFloorMeshlList.AddRange(Assets.rollFloor);
        meshes.centre_MeshList.AddRange(Assets.centre);
        meshes.cameraPrefabList.AddRange(Assets.cameraRig);
        meshes.gear_MeshList.AddRange(Assets.gear);
        meshes.fallenDown_MeshList.AddRange(Assets.fallenDown);
        for (int roll = 2; roll <= 5; roll++)
        {
            Assets.Set(meshes, "roll_" + roll + "_MeshlList", new List<GameObject>(Assets.wallMeshes));
            Assets.Set(meshes, "rollFloor_" + roll + "_MeshlList", new List<GameObject>(Assets.floorMeshes));
        }
        raycastHeight heights = managers.AddComponent<raycastHeight>();
        Assets.Set(heights, "maxHeight", 10);
        Assets.Set(heights, "HowHighEachLayer", 1);
        Assets.Node("PlayerMover").AddComponent<playerMovement>();

        GameObject mapObject = Assets.Node("mapdata");
        mapObject.AddComponent<mapdata>();
        MapGenScript gen = mapObject.AddComponent<MapGenScript>();
        gen.shadow = Assets.shadow;
        gen.whichRollStartHaveBlock = 2;

        GameObject factories = Assets.Node("Factories");
        foreach (Type factory in new[] { typeof(playerFactory), typeof(keyFactory), typeof(npcFactory), typeof(npcPaganFactory), typeof(arrowFactory),
            typeof(arrowShooterFactory), typeof(FillFactory), typeof(dynamicFillFactory), typeof(dynamicOnceFillFactory), typeof(turnDirFactory),
            typeof(portalFactory), typeof(pathParticleFactory), typeof(pathShowUpParticleFactory), typeof(blockFactory) })
            factories.AddComponent(factory);
        factories.AddComponent<teachArrawFactory>().spawnObject = Assets.teachArrow;
        minecartFactory carts = factories.AddComponent<minecartFactory>();
        carts.minecartSpawnObjectArray = new GameObject[] { Assets.minecart, Assets.minecart, Assets.minecart, Assets.minecart, Assets.minecart, Assets.minecart };

        Assets.Node("stageStuff").AddComponent<stageStuffManager>().stageStuffArray = new[] { Assets.stageStuff };

        GameObject pointer = Assets.Node("pointer", null, "pointObject");
        Assets.Node("pointerModel", pointer.transform).AddComponent<Animator>();

        GameObject canvas = Assets.Node("Canvas", null, null, typeof(RectTransform), typeof(Canvas));
        GameObject ui = Assets.Node("UI", canvas.transform, null, typeof(RectTransform));
        uiView uiView = ui.AddComponent<uiView>();
        Assets.FillReferences(uiView);
        uiView.SoundOff.SetActive(false);
        foreach (GameObject hint in new[] { uiView.teachTouch, uiView.teachRotate, uiView.teachPull }) hint.SetActive(false);
        ui.AddComponent<uiModel>();
        ui.AddComponent<uiSettingScript>();
        ui.AddComponent<buttonAnimationScript>();
        uiAchievementScript achievements = ui.AddComponent<uiAchievementScript>();
        Assets.FillReferences(achievements);
        foreach (GameObject panel in new[] { achievements.lv1to2Achievenemt, achievements.lv3to9Achievement, achievements.starDestinationClearLv1,
            achievements.starDestinationClearLv3, achievements.starInRoundClear })
            panel.SetActive(false);
        foreach (GameObject star in new[] { achievements.starDestinationClearLv1, achievements.starDestinationClearLv3, achievements.starInRoundClear })
            star.AddComponent<Animator>();
        uiView.achievementButton.gameObject.AddComponent<animationEvent>();
        for (int i = 0; i < 4; i++)
        {
            // Named after its onClick call, which the example's click command matches.
            GameObject button = Assets.Node("uiView.gameEndAnimatorTrigger " + i, canvas.transform, "uiButton", typeof(RectTransform), typeof(Button));
            button.AddComponent<Animator>().AddClipEvent("Pressed", "finishedButtonAni", 0.3f, i);
            button.AddComponent<gameFinishAnimationEvent>();
        }
        Assets.Node("share", canvas.transform, null, typeof(RectTransform)).AddComponent<facebookButtonEvent>();
    }
}
