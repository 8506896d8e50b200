/*
 * Prints half the height of the attached mesh's bounds; reading MeshFilter.mesh creates an
 * instance of the mesh.
 */
using UnityEngine;

public class findHeight : SingletonMonoBehavior<findHeight> {
    public findHeight()
		: base() {
        /* 建構子段落 */
    }
    
    public void testFind() {
        print(gameObject.GetComponent<MeshFilter>().mesh.bounds.extents.y);
    }
}
