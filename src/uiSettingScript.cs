/*
 * Opens and closes the settings panel held by uiView with coroutine fades at twice frame time,
 * about half a second. Each fade sets isOpenSettingMenu and the panel's input flags at once, then
 * after one frame fades alpha only if the panel starts fully hidden or fully shown.
 */
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

public class uiSettingScript : SingletonMonoBehavior<uiSettingScript>
{
    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
    }

    public IEnumerator FadeInSettingGroup()
    {
        SingletonMonoBehavior<uiView>.instance.isOpenSettingMenu = true;
        SingletonMonoBehavior<uiView>.instance.settingCanvasGp.interactable = true;
        SingletonMonoBehavior<uiView>.instance.settingCanvasGp.blocksRaycasts = true;

        yield return 0;

        // A panel caught partway through a fade keeps its current alpha, so starting this while
        // FadeOutSettingGroup is mid-fade changes only the flags.
        if (SingletonMonoBehavior<uiView>.instance.settingCanvasGp.alpha == 0)
        {
            while (SingletonMonoBehavior<uiView>.instance.settingCanvasGp.alpha < 1)
            {
                SingletonMonoBehavior<uiView>.instance.settingCanvasGp.alpha += Time.deltaTime * 2;
                yield return 0;
            }
        }
    }

    public IEnumerator FadeOutSettingGroup()
    {
        SingletonMonoBehavior<uiView>.instance.isOpenSettingMenu = false;
        SingletonMonoBehavior<uiView>.instance.settingCanvasGp.interactable = false;
        SingletonMonoBehavior<uiView>.instance.settingCanvasGp.blocksRaycasts = false;

        yield return 0;

        // The fade-out likewise runs only from exactly 1, the value a finished fade-in leaves
        // after clamping.
        if (SingletonMonoBehavior<uiView>.instance.settingCanvasGp.alpha == 1)
        {
            while (SingletonMonoBehavior<uiView>.instance.settingCanvasGp.alpha > 0)
            {
                SingletonMonoBehavior<uiView>.instance.settingCanvasGp.alpha -= Time.deltaTime * 2;
                yield return 0;
            }
        }
    }
}
