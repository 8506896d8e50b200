using UnityEngine;

public class mouseover : MonoBehaviour
{
    public GameObject[] uicomponent;

    // Use this for initialization
    void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        OnMouseOver(); 

    }
    public void mapRotation()
    {
       uicomponent = GameObject.FindGameObjectsWithTag("uiButton");
    }

    private void OnMouseOver()
    {
        if (GameObject.FindGameObjectWithTag("uiButton")) { }
    }
}
