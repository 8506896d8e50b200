/*
 * Keeps one persistent audio object that plays game sound effects and toggles mute on both effects
 * and background music. Each effect method picks a fixed slot of inGameAudio and starts playDelay,
 * which waits the given delay and then plays that clip once on allGameSoundEffect at the given
 * volume scale. Most effect methods do nothing while soundLocker is true. The earthquake sound
 * instead runs on its own instantiated object and fades out through an update delegate registered
 * with gameController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class audioEffectScript : SingletonMonoBehavior<audioEffectScript>
{
    //MainGame sound
    public AudioSource allGameSoundEffect;
    public AudioSource BGM;
    /// <summary>
    /// The methods below read fixed slots up to 29, so this array needs at least 30 entries; slots
    /// not named below are not read in this class.
    /// </summary>
    public AudioClip[] inGameAudio;
    /// <summary>
    /// When true, the effect methods return before playing; playButtonSound, walkingSound and
    /// endEarthQuake ignore it.
    /// </summary>
    public bool soundLocker = false;
    public GameObject soundGoPrefab;
    public GameObject EarthquakeSoundGo;
    /// <summary>
    /// Drives the earthquake fade; earthQuakeIng writes its update value into the earthquake volume
    /// on each registered tick.
    /// </summary>
    private FloatLerp floatLerp = new FloatLerp();
    
    // Start is called before the first frame update
    
    public override void Awake()
    {
        // A copy created after the first instance destroys itself and returns before base.Awake,
        // so the existing instance stays registered.
        if (SingletonMonoBehavior<audioEffectScript>.instance != null)
        {
            Destroy(this.gameObject);
            return;
        }

        base.Awake();
    }
    void Start()
    {
        allGameSoundEffect = this.GetComponent<AudioSource>();
        // Requires an object tagged Background Music with an AudioSource in the loaded scene.
        BGM = GameObject.FindGameObjectWithTag("Background Music").GetComponent<AudioSource>();
        // Keeps this object and its effect source alive across scene loads.
        DontDestroyOnLoad(this.gameObject);
    }

    // Update is called once per frame
    void Update()
    {


    }
    //interface Sound 
    public void muteToggle()
    {
        // Mutes both only when both are audible; any mixed state, for example effects muted but
        // music playing, unmutes both.
        if (allGameSoundEffect.mute == false && BGM.mute == false)
        {
            allGameSoundEffect.mute = true;
            BGM.mute = true;
        }
        else
        {
            allGameSoundEffect.mute = false;
            BGM.mute = false;
        }
    }
    //in game sound 
    //BGM
    public void Bgm()
    {
        
    }
    //Sound effect

    public void groundUp()
    {
        if (soundLocker) { return; }
        StartCoroutine(playDelay(inGameAudio[1], 0, 1));
    }
    public void groundDownDeep()
    {
        if (soundLocker) { return; }
        StartCoroutine(playDelay(inGameAudio[2], 0, 0.4f));
    }
    public void gearRunning()
    {
        if (soundLocker) { return; }
        StartCoroutine(playDelay(inGameAudio[3], 0, 0.8f));
    }
    public void gearCar()
    {
        if (soundLocker) { return; }
        StartCoroutine(playDelay(inGameAudio[4], 0, 1));
    }
    public void pointSound()
    {
        if (soundLocker) { return; }
        StartCoroutine(playDelay(inGameAudio[5], 0, 0.45f));
    }
    public void goundFallDown(float volume)
    {
        if (soundLocker) { return; }
        StartCoroutine(playDelay(inGameAudio[6], 0, volume));
    }
    public void chessDown_middle()
    {
        if (soundLocker) { return; }
        StartCoroutine(playDelay(inGameAudio[10], 0, 1));
    }
    public void bookGet()
    {
        if (soundLocker) { return; }
        StartCoroutine(playDelay(inGameAudio[11], 0, 1));
    }
    public void charFallDown()
    {
        if (soundLocker) { return; }
        StartCoroutine(playDelay(inGameAudio[12], 0, 1));
    }
    public void moveWrong()
    {
        if (soundLocker) { return; }
        StartCoroutine(playDelay(inGameAudio[13], 0, 1));
    }
    public void win()
    {
        if (soundLocker) { return; }
        StartCoroutine(playDelay(inGameAudio[15], 0, 1));
    }
    public void fail()
    {
        if (soundLocker) { return; }
        // fail and groundCollase are the only effects with a start delay, 0.5 and 0.3 seconds; all
        // others pass 0.
        StartCoroutine(playDelay(inGameAudio[16], 0.5f, 0.8f));
    }
    public void ironCar()
    {
        if (soundLocker) { return; }
        StartCoroutine(playDelay(inGameAudio[18], 0, 1));
    }
    public void shot()
    {
        if (soundLocker) { return; }
        StartCoroutine(playDelay(inGameAudio[19], 0, 1));
    }
    public void bomb()
    {
        if (soundLocker) { return; }
        StartCoroutine(playDelay(inGameAudio[20], 0, 1));
    }
    public void chainBroken()
    {
        if (soundLocker) { return; }
        StartCoroutine(playDelay(inGameAudio[21], 0, 1));
    }
    public void rockDown()
    {
        if (soundLocker) { return; }
        StartCoroutine(playDelay(inGameAudio[22], 0, 1));
    }
    public void groundCollase()
    {
        if (soundLocker) { return; }
        StartCoroutine(playDelay(inGameAudio[23], 0.3f, 1));
    }
    public void playButtonSound()
    {
        StartCoroutine(playDelay(inGameAudio[25], 0, 1));
    }
    public void StartEarthquake()
    {
        if (soundLocker) { return; }
        // Each call creates a new instance from soundGoPrefab and makes it the tracked earthquake
        // object.
        EarthquakeSoundGo=Instantiate(soundGoPrefab);
        EarthquakeSoundGo.GetComponent<AudioSource>().clip = inGameAudio[29];
        EarthquakeSoundGo.GetComponent<AudioSource>().Play();
    }
    public void endEarthQuake()
    {
        // Unity's object test is false for a null or already destroyed object, so calling this
        // with no earthquake running does nothing.
        if (!EarthquakeSoundGo) { return; }
        // Passes start 1, end 0 and 3 with destroyEarthQuake as a callback; destroyEarthQuake
        // unregisters earthQuakeIng and destroys the object, so the delegate and object are
        // released together.
        floatLerp.startLerp(1, 0, 3, null, destroyEarthQuake);
        SingletonMonoBehavior<gameController>.instance.registerUpdateDg(earthQuakeIng);
    }
    void earthQuakeIng()
    {
        EarthquakeSoundGo.GetComponent<AudioSource>().volume = floatLerp.update();
    }
    void destroyEarthQuake()
    {
        SingletonMonoBehavior<gameController>.instance.UnregisterUpdateDg(earthQuakeIng);
        Destroy(EarthquakeSoundGo);
    }
    IEnumerator playDelay(AudioClip clip, float delay,float volScale)
    {
        yield return new WaitForSeconds(delay);
        // volScale multiplies the source volume for this one clip only, and overlapping one-shot
        // clips can play at once.
        allGameSoundEffect.PlayOneShot(clip, volScale);
    }
    public void walkingSound()
    {
        // Plays only while gameModel reports the player as moving.
        if(SingletonMonoBehavior<gameModel>.instance.gameStatus==gameModel.GameStatus.playerMoving)
        StartCoroutine(playDelay(inGameAudio[28], 0, 1));
    }
}
