/*
 * Runs the scene start-up as a chain of coroutines, each waiting loadSceneGap seconds before
 * starting the next group of initialisations: map, map data, game model, board controls, the six
 * view stages, roll shadows, player and controller. Each step starts the next only after finishing
 * its own work, so the order is fixed and a full load takes ten gaps. The chain ends early if
 * mapdata has no usingMap after Init. soundLocker is set from the third step to the last.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class startLoadingManager : SingletonMonoBehavior<startLoadingManager>
{
    public float loadSceneGap;

    public void Start()
    {
        // Copies currentLevel into nowLevel before the first gap, ahead of every initialisation in
        // the chain.
        SingletonMonoBehavior<playerSetting>.instance.playerSaveGameData.nowLevel = SingletonMonoBehavior<playerSetting>.instance.playerSaveGameData.currentLevel;
        StartCoroutine(start1Enumerator());
    }

    IEnumerator start1Enumerator()
    {
        yield return new WaitForSeconds(loadSceneGap);
        SingletonMonoBehavior<gameController>.instance.initMap();
        StartCoroutine(start2Enumerator());
    }

    IEnumerator start2Enumerator()
    {
        yield return new WaitForSeconds(loadSceneGap);

        SingletonMonoBehavior<mapdata>.instance.Init();

        // A missing or destroyed object converts to false in Unity. With no map selected, the
        // chain ends here and no later step runs.
        if (SingletonMonoBehavior<mapdata>.instance.usingMap)
            StartCoroutine(start3Enumerator());
    }

    IEnumerator start3Enumerator()
    {
        yield return new WaitForSeconds(loadSceneGap);
        // soundLocker stays set while the model and view initialise. start10Enumerator clears it
        // and stops allGameSoundEffect.
        SingletonMonoBehavior<audioEffectScript>.instance.soundLocker = true;
        SingletonMonoBehavior<gameModel>.instance.init();
        SingletonMonoBehavior<MapGenScript>.instance.spawnSingleRollShadow(2);
        StartCoroutine(start4Enumerator());
    }

    IEnumerator start4Enumerator()
    {
        yield return new WaitForSeconds(loadSceneGap);
        SingletonMonoBehavior<circleSlide>.instance.init();
        
        // These singletons may be absent from a scene, so each is checked before init. Stage stuff
        // is spawned only if none exists yet.
        if (SingletonMonoBehavior<shrinkManager>.instance)
            SingletonMonoBehavior<shrinkManager>.instance.init();
        if (SingletonMonoBehavior<bottomAniController>.instance)
            SingletonMonoBehavior<bottomAniController>.instance.init();
        if (SingletonMonoBehavior<stageStuffManager>.instance && !SingletonMonoBehavior<stageStuffManager>.instance.stageStuffObject)
            SingletonMonoBehavior<stageStuffManager>.instance.spawnStageStuff();

        if (SingletonMonoBehavior<gearPlaneAniController>.instance)
            SingletonMonoBehavior<gearPlaneAniController>.instance.init();

        SingletonMonoBehavior<gameView>.instance.init1();
        StartCoroutine(start5Enumerator());
    }

        IEnumerator start5Enumerator()
    {
        yield return new WaitForSeconds(loadSceneGap);
        SingletonMonoBehavior<gameView>.instance.init2();
        StartCoroutine(start6Enumerator());
    }

        IEnumerator start6Enumerator()
    {
        yield return new WaitForSeconds(loadSceneGap);
        SingletonMonoBehavior<gameView>.instance.init3();
        StartCoroutine(start7Enumerator());
    }

        IEnumerator start7Enumerator()
    {
        yield return new WaitForSeconds(loadSceneGap);
        SingletonMonoBehavior<gameView>.instance.init4();
        StartCoroutine(start8Enumerator());
    }

        IEnumerator start8Enumerator()
    {
        yield return new WaitForSeconds(loadSceneGap);
        // Shadows for rolls 2 to 5 are spawned one per step in steps 3, 8, 9 and 10, spreading the
        // work across separate frames.
        SingletonMonoBehavior<MapGenScript>.instance.spawnSingleRollShadow(3);
        SingletonMonoBehavior<gameView>.instance.init5();
        StartCoroutine(start9Enumerator());
    }

        IEnumerator start9Enumerator()
    {
        yield return new WaitForSeconds(loadSceneGap);
        SingletonMonoBehavior<MapGenScript>.instance.spawnSingleRollShadow(4);
        SingletonMonoBehavior<gameView>.instance.init6();
        StartCoroutine(start10Enumerator());
    }

        IEnumerator start10Enumerator()
    {
        yield return new WaitForSeconds(loadSceneGap);
        SingletonMonoBehavior<MapGenScript>.instance.spawnSingleRollShadow(5);
        playerMovement.instance.init();
        SingletonMonoBehavior<gameController>.instance.init();
        SingletonMonoBehavior<gameController>.instance.ONGameStart();
        // In the scene named gameScene the loading overlay fades out. In any other scene the
        // fall-down counter coroutine starts on gameView instead.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "gameScene")
            SingletonMonoBehavior<GlobalCanvasController>.instance.doLoadingFadeOut();
        else
            SingletonMonoBehavior<gameView>.instance.StartCoroutine(SingletonMonoBehavior<gameView>.instance.startInitializeFallDownCounter());
        SingletonMonoBehavior<audioEffectScript>.instance.soundLocker = false;
        SingletonMonoBehavior<audioEffectScript>.instance.allGameSoundEffect.Stop();
    }

}
