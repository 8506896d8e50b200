using UnityEngine;
using UnityEngine.SceneManagement;

public class StartScript : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}

    public void ToMenu()
    {
        SingletonMonoBehavior<playerSetting>.instance.playerSaveGameData.needPassSceneIndex = "temporaryLevelSelect";
        SingletonMonoBehavior<GlobalCanvasController>.instance.doLoadingFadeIn();
    }

    public void delayOfTheAnimation()
    {
        
    }
}
