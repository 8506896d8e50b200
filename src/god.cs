/*
 * Singleton base that also keeps its object alive across scene loads.
 */
using UnityEngine;

public class god<T> : SingletonMonoBehavior<T> {
    public void Awake() {
        base.Awake();
        DontDestroyOnLoad(gameObject);
    }
}
