/*
 * Plays random radio clips and periodically cross-fades them into looping static. Awake keeps a
 * single instance and adds two audio sources, with the static already playing silently. Update
 * counts down the current clip's length and picks a new random clip when it runs out. A second
 * countdown starts a static phase: startNoise fades the static in and the radio out, and when
 * whiteNoiseTime expires the state returns to RADIO and endNoise reverses the fades.
 */
using System.Collections;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance = null;

    public AudioClip[] radioFiles;
    public AudioClip jingle;
    public AudioClip whiteNoise;
    public AudioClip sirenSound;
    public AudioClip wiperSound;

    private AudioSource radioSource;
    private AudioSource whiteNoiseSource;
    private AudioSource sirenSource;
    private AudioSource wiperSource;

    private enum RADIO_STATES { RADIO, WHITE_NOISE };

    private RADIO_STATES CURRENT_STATE = RADIO_STATES.RADIO;
    private float songDuration;
    private float lowPitchRange = 0.6F;
    private float highPitchRange = 1.4F;
    private int fadingTime = 2;
    private int jingleTime = 8;
    private float whiteNoiseTime = 4.0f;
    /// <summary>
    /// Seconds until the first static phase; setNextInterrupt sets every later interval.
    /// </summary>
    private float timeToInterrupt = 10.0f;


    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        } else if (instance != this)
        {
            Destroy(gameObject);
        }

        radioSource = gameObject.AddComponent<AudioSource>();
        whiteNoiseSource = gameObject.AddComponent<AudioSource>();
        // The static plays from the start at zero volume, so bringing it in only needs a volume
        // fade, not a Play call.
        whiteNoiseSource.volume = 0;
        whiteNoiseSource.clip = whiteNoise;
        whiteNoiseSource.loop = true;
        whiteNoiseSource.Play();
    }

    public void Start()
    {
        loadNextSong();
    }

    public void Update()
    {
        songDuration -= Time.deltaTime;
        timeToInterrupt -= Time.deltaTime;

        if (songDuration <= 0)
        {
            loadNextSong();
        }

        if (timeToInterrupt <= 0)
        {
            startNoise();
            CURRENT_STATE = RADIO_STATES.WHITE_NOISE;
            // The static phase lasts 5 seconds, and the next one is scheduled 50 - 5 = 45 seconds
            // later.
            whiteNoiseTime = 5.0f;
            setNextInterrupt(50);
        }

        if (CURRENT_STATE == RADIO_STATES.WHITE_NOISE)
        {
            whiteNoiseTime -= Time.deltaTime;
            if (whiteNoiseTime <= 0)
            {
                CURRENT_STATE = RADIO_STATES.RADIO;
                endNoise();
            }
        }
    }

    void loadNextSong()
    {
        int rand = UnityEngine.Random.Range(0, radioFiles.Length);
        radioSource.clip = radioFiles[rand];
        radioSource.Play();
        songDuration = radioFiles[rand].length;
    }

    void startNoise()
    {
        // Cancels fades still running so opposite fades never pull the same volume both ways.
        StopAllCoroutines();
        StartCoroutine(fadeInSong(1.0f, whiteNoiseSource));
        StartCoroutine(fadeOutSong(1.0f, radioSource));
    }

    void endNoise()
    {
        StopAllCoroutines();
        StartCoroutine(fadeInSong(1.0f, radioSource));
        StartCoroutine(fadeOutSong(1.0f, whiteNoiseSource));
    }

    public void setNextInterrupt(int seconds)
    {
        timeToInterrupt = seconds - 5;
    }

    public IEnumerator fadeOutSong(float FadeTime, AudioSource source)
    {
        while (source.volume > 0)
        {
            // With FadeTime 1, volume drops 0.1 per second, so a fade from 1 to 0 takes about 10
            // seconds.
            source.volume -= 0.1f * Time.deltaTime / FadeTime;
            yield return null;
        }
    }

    public IEnumerator fadeInSong(float FadeTime, AudioSource source)
    {
        while (source.volume < 1)
        {
            source.volume += 0.1f * Time.deltaTime / FadeTime;
            yield return null;
        }
    }
}
