using UnityEngine;

/// <summary>
/// Base of the scene singletons. instance is set in Awake, so until then it still holds the
/// previous owner (or null), which lets a duplicate see it and destroy itself.
/// </summary>
public class SingletonMonoBehavior<T> : MonoBehaviour {
    public static T instance;

    public virtual void Awake() {
        instance = (T)(object)this;
    }
}
