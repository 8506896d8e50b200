using UnityEngine;

/// <summary>
/// The board's collapse during a tutorial earthquake: inShrink holds from startShrink to endShrink.
/// </summary>
public class shrinkManager : SingletonMonoBehavior<shrinkManager> {
    public bool inShrink;

    public void init() {
        inShrink = false;
    }

    public void startShrink() {
        inShrink = true;
    }

    public void endShrink() {
        inShrink = false;
    }
}
