/*
 * Loads the scene named in the save data asynchronously and feeds its progress to
 * GlobalCanvasController each frame. Scene activation is held back until one frame after the load
 * starts. It is then enabled, and the canvas is told that the target scene is coming in.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class loadingController : SingletonMonoBehavior<loadingController>
{
    AsyncOperation async;
    bool doOnce;
    // Start is called before the first frame update
    void Start()
    {
        init();
    }

    // Update is called once per frame
    void Update()
    {
        // async is already assigned at this point, because StartCoroutine runs the coroutine up to
        // its first yield inside Start.
        if (async.isDone == false)
        {
            SingletonMonoBehavior<GlobalCanvasController>.instance.progress = async.progress;
            return;
        }
    }

    void init()
    {
        doLoadingScreen();
    }

    void doLoadingScreen()
    {
        StartCoroutine(DisplayLoadingScreen(SingletonMonoBehavior<playerSetting>.instance.playerSaveGameData.needPassSceneIndex));
    }

    IEnumerator DisplayLoadingScreen(string sceneName)
    {
        Application.backgroundLoadingPriority = ThreadPriority.Low;
        async = SceneManager.LoadSceneAsync(sceneName);
        // Switched back on after the first yield, so the new scene activates as soon as loading
        // completes.
        async.allowSceneActivation = false;
        while (async.isDone == false)
        {
            yield return null;
            if (!async.allowSceneActivation)
            {
                async.allowSceneActivation = true;
                SingletonMonoBehavior<GlobalCanvasController>.instance.trueCompleted = true;
                SingletonMonoBehavior<GlobalCanvasController>.instance.ONTargetSceneIN();
            }
        }
    }

}
