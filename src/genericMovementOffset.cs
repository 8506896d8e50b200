using UnityEngine;

public partial class genericMovement {
    /// <summary>
    /// Moves the walk target by the small random offsets: x and z across the board, y up.
    /// </summary>
    private void combineWhereTo(ref Vector3 to, float x, float z, float y) {
        to = new Vector3(to.x + x, to.y + y, to.z + z);
    }
}
