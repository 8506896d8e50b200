using UnityEngine;

public class rotationTest : MonoBehaviour
{

    public Vector3 rotation;
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        transform.localRotation = Quaternion.Euler(rotation);
	}
}
