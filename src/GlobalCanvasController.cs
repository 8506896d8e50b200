/*
 * Drives a persistent loading overlay: an Animator plays the fade in and out through its "Fade"
 * bool, the details panel fades its alpha through a FloatLerp, and a slider eases toward the
 * externally set progress value each frame. Callers start with doLoadingFadeIn, call
 * ONLoadedLoadingScene once the loading scene is up and ONTargetSceneIN when the target arrives.
 * doLoadingFadeOut then waits extraLoadingSeconds before ONLoadCompleted fades everything out. For
 * "gameScene", ONTargetSceneIN skips the fade-out, and completion starts the gameView fall-down
 * counter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GlobalCanvasController : SingletonMonoBehavior<GlobalCanvasController> {
    public Animator loadingFadeAnimator;
    public bool inLoadingFade;
    public GameObject details;
    public Slider progressSlider; //實際進度條
    public CanvasGroup detailsCanvasGroup; //漸變文字框
    private float extraLoadingSeconds;

    [HideInInspector]
    public float progress;

    [SerializeField] private AnimationCurve detailsFadeOutCurve;

    FloatLerp DetailsAlphaLerp = new FloatLerp();

    private float progressSliderLerpTVal;
    public bool trueCompleted;
    
    
    /// <summary>
    /// A duplicate destroys itself before base.Awake, so the first canvas keeps the singleton slot
    /// and survives scene loads.
    /// </summary>
    public override void Awake() {
        if (instance != null) {
            Destroy(gameObject);
            return;
        }
        base.Awake();
    }
    
    void Start() {
        init();
    }

    void Update() {
        if (details.activeSelf && inLoadingFade) {
            // The t value is frame time times two, so at 60 fps the slider closes about 3.3% of
            // the remaining gap each frame; it moves only while details is active and a fade is
            // running.
            progressSliderLerpTVal = Time.deltaTime * 2f;
            progressSlider.value = Mathf.Lerp(progressSlider.value, progress, progressSliderLerpTVal);
        }

        if (DetailsAlphaLerp.isLerping) updateDetailsAlpha(DetailsAlphaLerp.update());
    }

    void init() {
        DontDestroyOnLoad(gameObject);
        stoploadingFade();
        updateDetailsAlpha(0f);
    }

    public void updateDetailsAlpha(float val) {
        detailsCanvasGroup.alpha = val;
    }

    public void stoploadingFade() {
        // Playing the fade-out state at normalized time 1 with speed 0 freezes the animator on its
        // last frame, so the overlay starts hidden.
        loadingFadeAnimator.Play("loadingFadeOut", 0, 1f);
        loadingFadeAnimator.speed = 0f;
    }

    public void ONLoadedLoadingScene() {
        // The details panel fades in from 0 to 1 while the slider and its lerp value reset to zero
        // for the new load.
        DetailsAlphaLerp.startLerp(0, 1f, 0.4f);
        tipsTextController.instance.updateTipsTextUI();
        progressSlider.value = 0;
        progressSliderLerpTVal = 0f;
    }

    public void ONTargetSceneIN() {
        if(playerSetting.instance.playerSaveGameData.needPassSceneIndex == "gameScene") {
            return;
        }
        doLoadingFadeOut();
    }

    public void ONLoadCompleted() {
        // A fresh FloatLerp replaces the fade-in lerp, so the curve-driven fade-out starts cleanly
        // from 1 to 0.
        DetailsAlphaLerp = new FloatLerp();
        DetailsAlphaLerp.startLerp(1f, 0f, detailsFadeOutCurve, 0.5f);
        trueFadeOut();
        progressSlider.value = 1f;
        if(playerSetting.instance.playerSaveGameData.needPassSceneIndex == "gameScene")
        gameView.instance.StartCoroutine(gameView.instance.startInitializeFallDownCounter());
    }

    public void doLoadingFadeIn() {
        loadingFadeAnimator.speed = 1f;
        inLoadingFade = true;
        trueCompleted = false;
        loadingFadeAnimator.SetBool("Fade", inLoadingFade);
    }

    void trueFadeOut() {
        loadingFadeAnimator.speed = 1f;
        inLoadingFade = false;
        loadingFadeAnimator.SetBool("Fade", inLoadingFade);
    }

    public void doLoadingFadeOut() {
        // If Fade is already false, no fade-in is active, so only the fall-down counter starts and
        // the delay and ONLoadCompleted are skipped.
        if (loadingFadeAnimator.GetBool("Fade") == false) {
            gameView.instance.StartCoroutine(gameView.instance.startInitializeFallDownCounter());

            return;
        }
        // "gameScene" holds the overlay an extra random 1.4 to 3 seconds before completing; other
        // scenes use a zero-second wait.
        if (playerSetting.instance.playerSaveGameData.needPassSceneIndex == "gameScene")
            extraLoadingSeconds = UnityEngine.Random.Range(1.4f, 3f);
        else
            extraLoadingSeconds = 0;
        StartCoroutine(wait());
    }

    IEnumerator wait() {
        yield return new WaitForSeconds(extraLoadingSeconds);
        ONLoadCompleted();
    }
}
