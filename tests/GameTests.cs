/*
 * Exercises the game's menu, round clock, control dealing, radio, chunk growth, NPC cars,
 * checkpoints, car driving and flies against the engine, stepping simulated time in tenth-second
 * frames. Each scene test starts through startGame, which clears input, redirects console output
 * into a fresh writer, builds the game scene and runs its first frame. playUntil then runs frames
 * up to a time counted from just before that first frame. deals reads the console text captured
 * since the last startGame, so it means something only after that call. The static begin and log
 * fields carry this shared state from one test to the next.
 */
using System;
using System.IO;
using System.Linq;
using ElbeBex;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// the engine is one per process
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// Engine time just before the scene's first frame; playUntil measures its targets from here.
    /// </summary>
    private static float begin;
    /// <summary>
    /// Collects everything the game writes to the console since the last startGame, for deals to
    /// search.
    /// </summary>
    private static StringWriter log;

    // the game scene as the start builds it, after its first frame
    private static LevelGenerator startGame()
    {
        // Input.axes is static, so axis values set by an earlier test would otherwise still be
        // read here.
        Input.axes.Clear();
        log = new StringWriter();
        Console.SetOut(log);
        // Marks build index 2 active, the index the menu's StartGame is shown to switch to in
        // theMenuAsksForTheGameAndTheCredits.
        SceneManager.LoadScene(2);
        LevelGenerator level = Scenes.buildGame();
        begin = Time.time;
        // After this one frame the tests expect the neighbouring chunks, their NPC cars and a
        // first deal of controls to exist already.
        Engine.frame(0.1f);
        return level;
    }

    /// <summary>
    /// Runs tenth-second frames until Time.time reaches begin plus seconds; right after startGame
    /// Time.time is about begin + 0.1, so playUntil(1) runs about 0.9 seconds. The empty callback
    /// checks nothing between frames.
    /// </summary>
    private static void playUntil(float seconds) => Engine.run(begin + seconds - Time.time, 0.1f, () => { });

    /// <summary>
    /// Splitting on the marker gives one more piece than it has occurrences; text holding the
    /// marker twice splits into three parts, giving 2.
    /// </summary>
    private static int deals() => log.ToString().Split("assign new UI").Length - 1;

    /// <summary>
    /// Gives null when no chunk found by FindObjectsOfType carries that grid index.
    /// </summary>
    private static Chunk chunkAt(int x, int z) => Engine.FindObjectsOfType<Chunk>().FirstOrDefault(c => c.ID == new Index2D(x, z));

    [Fact]
    public void aChunkTurnedToEachDirectionHasItsStreetsTurnedWithIt()
    {
        Chunk chunk = new GameObject().AddComponent<Chunk>();
        // With north and east streets set, a chunk turned to facing f should have streets exactly
        // at f and the next enum value; facing value 3 expects streets at 3 and (3 + 1) % 4 = 0.
        chunk.northstreet = chunk.eaststreet = true;
        foreach (Chunk.direction facing in Enum.GetValues<Chunk.direction>())
        {
            chunk.setDirection(facing);
            foreach (Chunk.direction dir in Enum.GetValues<Chunk.direction>())
            {
                Assert.Equal(dir == facing || (int)dir == ((int)facing + 1) % 4, chunk.isStreet(dir));
            }
        }
    }

    [Fact]
    public void index2DEqualityAndNoCrossroadBesideACrossroad()
    {
        Assert.True(new Index2D(1, 2) == new Index2D(1, 2));
        Assert.False(new Index2D(1, 2) != new Index2D(1, 2));
        Assert.True(new Index2D(1, 2) != new Index2D(2, 2));
        Assert.True(new Index2D(1, 2) != new Index2D(1, 3));
        Assert.False(new Index2D(1, 2) == new Index2D(1, 3));
        // A crossroad must never be followed directly by another, so passing true has to give
        // false.
        Assert.False(LevelGenerator.getNextCrossroadBool(true));
    }

    [Fact]
    public void theMenuAsksForTheGameAndTheCredits()
    {
        // A fresh menu is built for each message, since each message switches the active scene.
        Scenes.buildMenu().SendMessage("StartGame");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Scenes.buildMenu().SendMessage("ShowCredits");
        Assert.Equal(3, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void theRoundsTimeRunsOnlyOnceStartedAndResetGameBringsItBack()
    {
        startGame();
        GameManager game = GameManager.instance;
        playUntil(1);
        // Before startGame the round clock must stand still at maxTime, even after a second of
        // frames.
        Assert.Equal(game.maxTime, game.timeLeft());
        game.startGame();
        playUntil(2);
        // One second passes between playUntil(1) and playUntil(2); the 0.05 margin allows for
        // frame steps not landing on the exact second.
        Assert.InRange(game.timeLeft(), game.maxTime - 1.05f, game.maxTime - 0.95f);
        game.increaseTilesPassed();
        Assert.Equal(game.targetTiles - 1, game.tilesLeft());
        game.resetGame();
        // A further second after resetGame shows the clock is stopped again as well as refilled.
        playUntil(3);
        Assert.Equal(game.maxTime, game.timeLeft());
        Assert.Equal(game.targetTiles, game.tilesLeft());
    }

    [Fact]
    public void everyControlIsDealtEvenlyShownToItsPlayerAndDealtAnew()
    {
        startGame();
        AssignSymbol ui = Engine.FindObjectsOfType<AssignSymbol>()[0];
        // Element i holds the player given control i, and the test pairs control i with sprites[i]
        // below.
        int[] dealt = ControlAssign.playerAssignments;
        Assert.Equal(GameManager.instance.numCarControls, dealt.Length);
        int[] held = Enumerable.Range(0, ui.nPlayers).Select(p => dealt.Count(q => q == p)).ToArray();
        // Dealing must be even: every player gets at least one control and counts differ by at
        // most one; five controls for two players must split 3 and 2.
        Assert.True(held.Min() >= 1 && held.Max() - held.Min() <= 1);
        GameObject[][] images = { new[] { ui.p1Control1, ui.p1Control2 }, new[] { ui.p2Control1, ui.p2Control2 }, new[] { ui.p3Control1, ui.p3Control2 }, new[] { ui.p4Control1, ui.p4Control2 } };
        Sprite[] sprites = { ui.steer, ui.accel, ui.gear, ui.navi, ui.horn };
        for (int p = 0; p < ui.nPlayers; p++)
        {
            // Enabled images are read in slot order, so each player's enabled slots must show
            // exactly their controls' sprites in ascending control index.
            Sprite[] shown = images[p].Select(o => o.GetComponent<Image>()).Where(i => i.enabled).Select(i => i.sprite).ToArray();
            Assert.Equal(Enumerable.Range(0, dealt.Length).Where(i => dealt[i] == p).Select(i => sprites[i]), shown);
        }
        // One second before maxSecToRadioChange only the deal made at startup may have happened;
        // one second after it, a second deal.
        playUntil(GameManager.instance.maxSecToRadioChange - 1);
        Assert.Equal(1, deals());
        playUntil(GameManager.instance.maxSecToRadioChange + 1);
        Assert.Equal(2, deals());
    }

    [Fact]
    public void theRadioPlaysSongAfterSongAndTheStaticComesBeforeADeal()
    {
        startGame();
        // The first AudioSource is taken as the radio and the second as the static, relying on
        // component order.
        AudioSource[] sources = SoundManager.instance.GetComponents<AudioSource>();
        AudioSource radio = sources[0];
        AudioSource noise = sources[1];
        Assert.Contains(radio.clip, SoundManager.instance.radioFiles);
        // Half a second past the first song's length the radio must already be playing again from
        // near the start.
        playUntil(radio.clip.length + 0.5f);
        Assert.True(radio.isPlaying && radio.time < 1);

        int deal = GameManager.instance.maxSecToRadioChange;
        playUntil(deal - 6);
        // Six seconds before the deal the radio is at full volume and the static is silent.
        Assert.Equal((1, 0), (radio.volume, noise.volume));
        playUntil(deal - 0.5f);
        Assert.Equal(1, deals());
        (float radioBefore, float noiseBefore) = (radio.volume, noise.volume);
        // Half a second before the deal, with no new deal yet, the radio has dipped and the static
        // has risen.
        Assert.True(radioBefore < 1 && noiseBefore > 0);
        playUntil(deal + 4);
        Assert.Equal(2, deals());
        // After the deal the mix moves back toward the radio.
        Assert.True(radio.volume > radioBefore && noise.volume < noiseBefore);
    }

    [Fact]
    public void chunksGrowWhereTheStreetsLeadAndTheOthersGoWhenTheCarMovesOn()
    {
        LevelGenerator level = startGame();
        Chunk north = chunkAt(0, 1);
        Chunk south = chunkAt(0, -1);
        // At first only the start chunk and the two chunks its streets lead to exist, 50 units
        // along z either way, each facing away from the start.
        Assert.Equal(3, Engine.FindObjectsOfType<Chunk>().Length);
        Assert.Equal(new Vector3(0, 0, 50), north.transform.position);
        Assert.Equal(new Vector3(0, 0, -50), south.transform.position);
        Assert.Equal(1, north.transform.forward.z, 3);
        Assert.Equal(-1, south.transform.forward.z, 3);
        foreach (Chunk chunk in new[] { north, south })
        {
            NavMeshSurface plane = Engine.FindObjectsOfType<NavMeshSurface>().Single(s => s.transform.parent == chunk.transform);
            // Each chunk's navigation plane is a child half a unit below it and has been built, so
            // it is listed in activeSurfaces.
            Assert.Equal(chunk.transform.position + new Vector3(0, -0.5f, 0), plane.transform.position);
            Assert.Contains(plane, NavMeshSurface.activeSurfaces);
        }

        // At z = 30 the car is 20 units from chunk 0,1 at z = 50 and 30 from the start, so one
        // frame must drop the southern chunk and grow chunk 0,2.
        level.car.transform.position = new Vector3(0, 0, 30);
        Engine.frame(0.1f);
        Assert.True(south == null);
        Assert.True(chunkAt(0, 0) != null && chunkAt(0, 1) == north && chunkAt(0, 2) != null);
    }

    [Fact]
    public void aNewChunkGetsNPCCarsThatDriveTowardTheirTargets()
    {
        startGame();
        // Picks an NPC within 25 units of the northern chunk's centre at (0, 0, 50), one placed
        // with that chunk.
        NPC npc = Engine.FindObjectsOfType<NPC>().First(n => Math.Abs(n.transform.position.x) <= 25 && Math.Abs(n.transform.position.z - 50) <= 25);
        NavMeshAgent agent = npc.GetComponent<NavMeshAgent>();
        float distance = Vector3.Distance(npc.transform.position, agent.destination);
        playUntil(0.5f);
        // Half a second of frames must bring the NPC closer to its agent's destination.
        Assert.True(Vector3.Distance(npc.transform.position, agent.destination) < distance);
    }

    [Fact]
    public void onlyThePlayerCarCountsACrossroadsCheckpoint()
    {
        LevelGenerator level = null;
        CheckpointCounter checkpoint = null;
        // Placement is random, so fresh games are built, at least 20 to check every checkpoint
        // found and up to 40 until any checkpoint turns up.
        for (int run = 0; run < 40 && (run < 20 || checkpoint == null); run++)
        {
            level = startGame();
            foreach (CheckpointCounter placed in Engine.FindObjectsOfType<CheckpointCounter>())
            {
                checkpoint = placed;
                Chunk crossroad = checkpoint.transform.parent.GetComponent<Chunk>();
                Vector3 street = checkpoint.transform.position - crossroad.transform.position;
                Assert.True(crossroad.isCrossroad);
                Assert.Equal(20, street.magnitude, 3);
                // A checkpoint sits 20 units from its crossroad's centre along a street, and 2.5
                // times that offset, 50 units or one chunk step, must hold no chunk.
                Assert.DoesNotContain(Engine.FindObjectsOfType<Chunk>(), c => Vector3.Distance(c.transform.position, crossroad.transform.position + street * 2.5f) < 1);
            }
        }
        Assert.True(checkpoint != null);

        GameObject other = new GameObject("Other car");
        // An object with only a collider reaching the checkpoint must leave the tile count and the
        // checkpoint itself untouched.
        other.AddComponent<SphereCollider>();
        other.transform.position = checkpoint.transform.position;
        Engine.frame(0.1f);
        Assert.Equal(GameManager.instance.targetTiles, GameManager.instance.tilesLeft());
        Assert.True(checkpoint != null);

        // The player's car reaching it must count one tile and remove the checkpoint.
        level.car.transform.position = checkpoint.transform.position;
        Engine.frame(0.1f);
        Assert.Equal(GameManager.instance.targetTiles - 1, GameManager.instance.tilesLeft());
        Assert.True(checkpoint == null);
    }

    [Fact]
    public void theAcceleratorDrivesTheCarAlongItsHeadingUpToMaxSpeedAndSteeringTurnsIt()
    {
        LevelGenerator level = startGame();
        PlayerCarController car = level.car.GetComponent<PlayerCarController>();
        // Half of each deadzone must be ignored, leaving the car exactly at the origin after a
        // second.
        Input.axes[car.accelAxis] = car.accelDeadzone / 2;
        Input.axes[car.steeringAxis] = car.steeringDeadzone / 2;
        playUntil(1);
        Assert.Equal(Vector3.zero, car.transform.position);

        Input.axes[car.accelAxis] = 1;
        playUntil(6);
        Vector3 before = car.transform.position;
        Engine.frame(0.1f);
        Vector3 step = car.transform.position - before;
        Assert.Equal(0, step.x);
        // After five seconds of full throttle one frame's step must lie on z only, between
        // (maxSpeed - 1) / 100 and (maxSpeed + forwardForceFactor) / 100; a maxSpeed of 30 needs
        // at least 0.29.
        Assert.InRange(step.z, (car.maxSpeed - 1) / 100, (car.maxSpeed + car.forwardForceFactor) / 100);

        Input.axes[car.steeringAxis] = 1;
        playUntil(7);
        // A second of full stick must turn the heading toward positive x.
        Assert.True(car.transform.forward.x > 0.1f);
        before = car.transform.position;
        Engine.frame(0.1f);
        // While turning, one frame's step may not exceed twice the top-speed step.
        Assert.InRange((car.transform.position - before).magnitude, 0, 2 * car.maxSpeed / 100);

        // the stick let go, the car goes straight on along its heading
        Input.axes[car.steeringAxis] = 0;
        Engine.frame(0.1f);
        Vector3 heading = car.transform.forward;
        before = car.transform.position;
        playUntil(8);
        step = car.transform.position - before;
        Assert.Equal(heading, car.transform.forward);
        // The normalised step must match the heading to three decimals, so the car moves along its
        // heading with no sideways drift.
        Assert.Equal(0, Vector3.Distance(step / step.magnitude, heading), 3);

        // reverse is held to maxSpeed, and the car comes to a stop once the pedal is let go
        Input.axes[car.accelAxis] = -1;
        // Ten seconds of full reverse settles the speed, whose step must fall in the same band as
        // forward top speed.
        playUntil(18);
        before = car.transform.position;
        Engine.frame(0.1f);
        Assert.InRange((car.transform.position - before).magnitude, (car.maxSpeed - 1) / 100, (car.maxSpeed + car.forwardForceFactor) / 100);
        Input.axes[car.accelAxis] = 0;
        // Five seconds with the pedal released must stop the car completely, so a further frame
        // moves it not at all.
        playUntil(23);
        before = car.transform.position;
        Engine.frame(0.1f);
        Assert.Equal(before, car.transform.position);
    }

    [Fact]
    public void fliesLandOnTheScreenAtRandomTimesAndCleanScreenTakesThemAll()
    {
        startGame();
        playUntil(10);
        GameObject[] flies = GameObject.FindGameObjectsWithTag("Fly");
        // Ten seconds should bring between 3 and 10 flies, each at its own position.
        Assert.InRange(flies.Length, 3, 10);
        Assert.Equal(flies.Length, flies.Select(f => f.transform.position).Distinct().Count());
        float height = Camera.main.orthographicSize;
        // The view's half-width is its half-height scaled by the screen's aspect ratio; size 5 on
        // a 1920 by 1080 screen gives about 8.89.
        float width = height * Screen.width / Screen.height;
        Assert.All(flies, f => Assert.True(Math.Abs(f.transform.position.x) <= width && Math.Abs(f.transform.position.y) <= height));

        // cleanScreen must remove every fly at once, without a frame in between.
        Engine.FindObjectsOfType<FlyGenerator>()[0].cleanScreen();
        Assert.Empty(GameObject.FindGameObjectsWithTag("Fly"));
    }
}
