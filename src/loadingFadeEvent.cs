/*
 * Fade events: one calls the global canvas controller's loading-scene hook, and the other loads
 * loadingScene by name.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class loadingFadeEvent : MonoBehaviour
{

    void detailsIn() {
        SingletonMonoBehavior<GlobalCanvasController>.instance.ONLoadedLoadingScene();
    }

    void enterLoadingScene() {
        SceneManager.LoadScene("loadingScene");
    }
}
