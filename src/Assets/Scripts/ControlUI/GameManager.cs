using UnityEngine;
#if UNITY_EDITOR
using UnityEditor;
using UnityEditor.SearchService;
#endif


public class GameManager : MonoBehaviour
{
    public static GameManager instance = null;

    public GameObject playerUI;

    float timePassed = 0;
    bool gameStarted = false;

    public float maxTime;
    public int targetTiles;
    public int numPlayers = 4;
    public int numCarControls = 5;

    public int minSecToRadioChange = 45;
    public int maxSecToRadioChange = 75;

    private int tilesPassed = 0;
    private int tilesNeeded = 15;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        ControlAssign.init(numCarControls, numPlayers, minSecToRadioChange, maxSecToRadioChange, playerUI);
    }


    public void startGame()
    {
        gameStarted = true;
    }

    public void increaseTilesPassed()
    {
        tilesPassed += 1;
        Debug.Log("checkpoints: " + tilesPassed);
    }

    public void resetGame()
    {
        tilesPassed = 0;
        timePassed = 0;
        gameStarted = false;
    }

    public float timeLeft()
    {
        return maxTime - timePassed;
    }

    public int tilesLeft()
    {
        return targetTiles - tilesPassed;
    }

    public void Update()
    {
        if (gameStarted)
        {
            timePassed += Time.deltaTime;
        }

        ControlAssign.update();

    }
 }
