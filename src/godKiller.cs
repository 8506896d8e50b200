/*
 * Persistent singleton that destroys any later copy in Awake before it registers, so only the
 * first survives scene reloads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class godKiller : god<godKiller> {
    public void Awake() {
        if (instance != null) {
            killGod();

            return;
        }
        base.Awake();
        DontDestroyOnLoad(gameObject);
    }

    public void Start() {
    }

    public void killGod() {
        Destroy(gameObject);
    }
}
