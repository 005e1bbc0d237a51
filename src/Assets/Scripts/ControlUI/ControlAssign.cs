/*
 * Keeps in static state which player holds each car control and reshuffles that mapping after
 * random waits. init must run first: it stores the counts and wait limits, finds the AssignSymbol
 * display, allocates one entry per control and makes the first assignment. After that, update is
 * polled every frame. Each reshuffle ends in updateGame, which passes the array to the display and
 * the wait length to SoundManager.
 */
using System.Collections.Generic;
using UnityEngine;

public static class ControlAssign
{
    public const int I_STEER = 0;
    public const int I_ACCEL = 1;
    public const int I_GEAR = 2;
    public const int I_NAVI = 3;
    public const int I_HORN = 4;
    public const int I_SCRWIPER = 5;
    public const int I_AIRTEMP = 6;
    public const int I_LIGHT = 7;
    public const int I_DOOROPEN = 8;

    public static int[] playerAssignments;
    private static AssignSymbol plUI;

    private static int minControlDuranceSec;
    private static int maxControlDuranceSec;

    private static float lastUpdate;
    private static float elapseTime;

    private static int nControls;
    private static int nPlayers;

    private static int nextDurance;

    public static void init(int numControls, int numPlayers, int minDurance, int maxDurance, GameObject playerUI)
    {
        nControls = numControls;
        minControlDuranceSec = minDurance;
        maxControlDuranceSec = maxDurance;
        nPlayers = numPlayers;

        plUI = playerUI.GetComponent<AssignSymbol>();

        if (plUI == null)
        {
            Debug.Log("WARNING! could not retrive AssignSymbol");
        }

        lastUpdate = Time.time;
        playerAssignments = new int[nControls];

        // The first reshuffle waits the full maximum; later waits are drawn at random.
        nextDurance = maxDurance;
        assignNew();
    }

    public static void update()
    {
        float timeSinceLastChange = Time.time - lastUpdate;

        System.Random r = new System.Random();

        if (timeSinceLastChange > nextDurance)
        {
            lastUpdate = Time.time;
            // The +1 is needed because the upper bound of Next is exclusive, so limits 45 and 75
            // give a whole number of seconds from 45 to 75. Changes made through setMinDur or
            // setMaxDur take effect only here, at the next draw.
            nextDurance = r.Next(minControlDuranceSec, maxControlDuranceSec + 1);
            assignNew();
        }

    }

    public static void setMaxDur(int maxDurance)
    {
        maxControlDuranceSec = maxDurance;
    }

    public static void setMinDur(int minDurance)
    {
        minControlDuranceSec = minDurance;
    }


    public static void assignNew()
    {
       
        Debug.Log("assign new UI");

        List<int> playerList = getPlayerList();
        System.Random random = new System.Random();

        // Deals controls like cards from a pool of player numbers and refills the pool when it is
        // empty, so the counts per player differ by at most one. With 5 controls and 4 players,
        // each player gets one of the first four controls in random order and any player may get
        // the fifth.
        for (int i = 0; i < nControls; i++)
        {
            if (playerList.Count == 0)
            {
                playerList = getPlayerList();
            }

            int selectedPlayer = random.Next(playerList.Count);
            playerAssignments[i] = playerList[selectedPlayer];
            playerList.RemoveAt(selectedPlayer);
        }

        updateGame();

    }


    private static List<int> getPlayerList()
    {
        List<int> playerList = new List<int>(nPlayers);

        for (int i = 0; i < nPlayers; i++)
        {
            playerList.Add(i);
        }

        return playerList;

    }

    public static void updateGame()
    {
        plUI.setControls(playerAssignments);
        SoundManager.instance.setNextInterrupt(nextDurance);
    }

}
