// The game's tests, played on the engine stand-in through the scene that example/ builds.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    public GameTests()
    {
        // Seeding before the scene is built makes every random draw in the test, such as a piece's
        // shape, column or colour, the same on each run.
        UnityEngine.Random.InitState(7);
        SceneManager.AddScene("Main", Program.BuildScene);
        // Each test gets a fresh instance, and loading outside a frame clears the old scene and
        // builds a new one at once. The 15 frames after it let every script start.
        SceneManager.LoadScene("Main");
        Play(15);
    }

    /// <summary>
    /// These look the objects up again on each use, because a scene reload, as after game over,
    /// puts new objects in place of the old ones.
    /// </summary>
    private static ShipMov Ship => Find<ShipMov>("Ship");

    private static SpawnTetriminos Board => Find<SpawnTetriminos>("BoardManager");

    private static int Lives => Find<LivesManager>("Lives").currentLife;

    private static int Score => Find<Score>("Value").score;

    private static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    private static void Play(int frames, params KeyCode[] keys)
    {
        for (int i = 0; i < frames; i++)
        {
            PlayerLoop.Frame(keys);
        }
    }

    // Plays until the first piece is on the board and gives its four cells.
    private static GameObject[] FirstPiece()
    {
        Play(60);
        return Board.SpawnedMonominos.Take(4).ToArray();
    }

    // Fires a bullet that is inside the cell after its first move, and plays that move.
    private static BulletMov Shoot(GameObject cell)
    {
        // 15 frames at 1/60 s make 0.25 s, which equals timeBetweenShots, so the shot that follows
        // is not held back by the one before.
        Play(15);
        Play(1, KeyCode.Space);
        BulletMov bullet = Find<ShootBullet>("Ship").allBullets.Last().GetComponent<BulletMov>();
        bullet.bulletPosition = cell.transform.position + new Vector3(0f, 1f, 0f);
        Play(1);
        return bullet;
    }

    // Keeps the ship on the cell for some frames.
    private static void Touch(GameObject cell, int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            // The position is set again before each frame, so the ship's own movement cannot carry
            // it off the cell.
            Ship.shipPosition = cell.transform.position;
            Play(1);
        }
    }

    private static void EndGame()
    {
        // One life left means a single touch ends the game. Two frames are enough for the touch to
        // be seen and acted on.
        Find<LivesManager>("Lives").currentLife = 1;
        Touch(FirstPiece()[0], 2);
    }

    private static void AssertColour(Color expected, Color actual)
    {
        // Only red, green and blue are compared, to three decimal places; alpha is ignored.
        Assert.Equal(expected.r, actual.r, 3);
        Assert.Equal(expected.g, actual.g, 3);
        Assert.Equal(expected.b, actual.b, 3);
    }

    [Fact]
    public void TheShipTurnsThrustsSlowsToAStopAndBouncesAtItsTopSpeed()
    {
        Play(10, KeyCode.LeftArrow);
        // Ten frames turn the ship by 30 degrees, 3 a frame, and sin 30 = 0.5 gives the y of its
        // direction.
        Assert.Equal(30f, Ship.angleOfRotation, 3);
        Assert.Equal(0.5f, Ship.shipDirection.y, 3);
        Play(10, KeyCode.UpArrow);
        Assert.Equal(0.1f, Ship.magnitude, 3);
        // y / |position| = 0.5 shows that the ship moved along its 30-degree heading.
        Assert.Equal(0.5f, Ship.shipPosition.y / Ship.shipPosition.magnitude, 3);
        Play(30);
        Assert.Equal(0f, Ship.magnitude);
        Ship.shipPosition = new Vector3(61f, 0f, 0f);
        Ship.shipVelocity = new Vector3(9f, 0f, 0f);
        Play(1, KeyCode.UpArrow);
        // Starting from a speed of 9 near the edge at x = 61, one thrust frame leaves the speed at
        // 4.3 with x reversed, which is the bounce the test name describes.
        Assert.Equal(4.3f, Ship.magnitude, 3);
        Assert.True(Ship.shipVelocity.x < 0f);
    }

    [Fact]
    public void HoldingSpaceFiresABulletEveryQuarterSecondFromTheShip()
    {
        Ship.shipPosition = new Vector3(10f, 20f, 0f);
        Play(30, KeyCode.Space);
        List<GameObject> bullets = Find<ShootBullet>("Ship").allBullets;
        // Thirty frames hold Space for half a second, which at one shot every 15 frames gives two
        // bullets.
        Assert.Equal(2, bullets.Count);
        BulletMov bullet = bullets[0].GetComponent<BulletMov>();
        Assert.Equal(20f, bullet.bulletPosition.y);
        Assert.Equal(2f, bullet.bulletVelocity.x, 3);
        Play(10, KeyCode.LeftArrow);
        Play(15, KeyCode.Space);
        Assert.Equal(Ship.transform.rotation.z, bullets.Last().transform.rotation.z, 4);
    }

    [Fact]
    public void APieceAppearsAtTheTopInItsColourFallsAndGoesBelowTheBoard()
    {
        GameObject[] cells = FirstPiece();
        GameObject shell = Board.SpawnedTetriminos.Single();
        // The spawn height is 75. The colour locations listed below are the values the test
        // accepts, and all four cells must share one.
        Assert.Equal(75f, shell.transform.position.y);
        oneUnitStats stats = cells[0].GetComponent<oneUnitStats>();
        Assert.Contains(stats.colorLocation, new[] { 0.14f, 0.72f, 0.28f, 0.57f, 0.88f, 0f, 0.43f });
        Assert.All(cells, c => Assert.Equal(stats.colorLocation, c.GetComponent<oneUnitStats>().colorLocation));
        AssertColour(Board.monominoGradient.Evaluate(stats.colorLocation), cells[0].GetComponent<Renderer>().material.color);
        float y = cells[0].transform.position.y;
        Play(45);
        // Falling 7.5 units in 45 frames is 1/6 of a unit a frame, or 10 units a second.
        Assert.Equal(y - 7.5f, cells[0].transform.position.y, 2);
        Assert.Equal(2, Board.SpawnedTetriminos.Count);
        foreach (GameObject cell in cells)
        {
            cell.transform.position = new Vector3(cell.transform.position.x, -101f, 0f);
        }
        // Moving the cells below y = -100 must remove them, and with them the shell, within two
        // frames.
        Play(2);
        Assert.True(cells.All(c => c == null) && shell == null);
    }

    [Fact]
    public void ShootingAnAttachedCellFreesItsPieceAndAFreeCellIsRemoved()
    {
        GameObject[] cells = FirstPiece();
        // The bullet is gone after the hit, so it compares equal to null. Hitting an attached cell
        // gives 20 points and frees all four cells, each with an upward velocity.
        Assert.True(Shoot(cells[0]) == null);
        Assert.Equal(20, Score);
        foreach (GameObject cell in cells)
        {
            Assert.True(cell.GetComponent<oneUnitStats>().independent);
            Vector3 velocity = cell.GetComponent<monominoMov>().velocity;
            Assert.InRange(velocity.x, -5f, 5f);
            Assert.InRange(velocity.y, 8f, 16f);
        }
        Shoot(cells[1]);
        // Shooting a free cell adds 50 (20 + 50 = 70) and removes the cell.
        Assert.Equal(70, Score);
        Assert.True(cells[1] == null);
        oneUnitStats stats = cells[2].GetComponent<oneUnitStats>();
        float colour = stats.colorLocation;
        cells[2].GetComponent<monominoMov>().velocity = new Vector3(-3f, 10f, 0f);
        cells[2].transform.position = new Vector3(-104.99f, 40f, 0f);
        Play(1);
        // At x = -104.99 and moving left, the cell bounces, so -3 becomes 3; its colour location
        // moves on by 0.005 a frame and wraps at 1.
        Assert.Equal(3f, cells[2].GetComponent<monominoMov>().velocity.x);
        Assert.Equal((colour + .005f) % 1f, stats.colorLocation, 4);
        cells[2].transform.position = new Vector3(-105.2f, 40f, 0f);
        Play(1);
        // Already moving right at x = -105.2, the cell is not turned again, so the bounce only
        // reverses a cell that is moving outward.
        Assert.Equal(3f, cells[2].GetComponent<monominoMov>().velocity.x);
    }

    [Fact]
    public void ALockedDownPieceNeitherFallsNorScoresNorFrees()
    {
        GameObject[] cells = FirstPiece();
        Board.SpawnedTetriminos[0].GetComponent<tetriminoMov>().LockDown();
        float y = cells[0].transform.position.y;
        Shoot(cells[0]);
        Assert.Equal(y, cells[0].transform.position.y);
        Assert.Equal(0, Score);
        Assert.DoesNotContain(cells, c => c.GetComponent<oneUnitStats>().independent);
    }

    [Fact]
    public void ACellTouchingTheShipCostsALifeThenTheShipSpinsAndIsSafeForFiveSeconds()
    {
        GameObject cell = FirstPiece()[0];
        // 290 frames is under 5 s (300 frames), so only the first touch costs a life and the third
        // icon is hidden at z = 9999. By frame 310 the safe time is over and the next touch costs
        // another life.
        Touch(cell, 290);
        Assert.Equal(2, Lives);
        Assert.Equal(9999f, GameObject.Find("Lives").transform.GetChild(2).position.z);
        Assert.NotEqual(0f, Ship.angleOfRotation);
        Touch(cell, 20);
        Assert.Equal(1, Lives);
    }

    [Fact]
    public void TheScoreIsPaddedToSevenDigitsAndALongerOneIsNotCut()
    {
        Find<Score>("Value").score = 20;
        Play(1);
        Assert.Equal("0000020", Find<TextMesh>("Value").text);
        Find<Score>("Value").score = 12345678;
        Play(1);
        Assert.Equal("12345678", Find<TextMesh>("Value").text);
    }

    [Fact]
    public void AtZeroLivesTheCellsAndTheShipGoAndGameOverShowsOnce()
    {
        EndGame();
        Assert.Equal(0, Lives);
        // After game over no cells are left and the ship is gone.
        Assert.Empty(Board.SpawnedMonominos);
        Assert.Null(GameObject.Find("Ship"));
        GameObject text = GameObject.Find("GameOverText");
        Assert.Equal("GAME OVER", text.GetComponent<TextMesh>().text);
        Object.Destroy(text);
        Play(60);
        Assert.Null(GameObject.Find("GameOverText"));
        // Once the text is destroyed it is not made again in 60 frames, and no new piece spawns
        // after the first.
        Assert.Single(Board.SpawnedTetriminos);
    }

    [Fact]
    public void SpaceAfterGameOverStartsAFreshGame()
    {
        Find<Score>("Value").score = 70;
        EndGame();
        // A frame without keys comes first, so Space in the next frame counts as a new press. A
        // load asked for during a frame happens at its end, so the last frame runs the new scene's
        // scripts.
        Play(1);
        Play(1, KeyCode.Space);
        Play(1);
        Assert.Equal("0000000", Find<TextMesh>("Value").text);
        Assert.Equal(3, Lives);
        Assert.NotNull(GameObject.Find("Ship"));
        Play(60);
        Assert.NotEmpty(Board.SpawnedMonominos);
    }

    [Fact]
    public void TheShipColourRunsThroughItsGradientEvery2000Frames()
    {
        ShipColor colour = Find<ShipColor>("Ship");
        colour.gradientPercent = 49.95f;
        Play(1);
        // 49.95 plus 0.05 a frame (100 over 2000 frames) is 50%, which lies midway between the
        // keys at 1/3 and 2/3: the average of (0.6, 0.2, 1) and (1, 0.4, 0.6) is (0.8, 0.3, 0.8).
        AssertColour(new Color(0.8f, 0.3f, 0.8f), Find<Renderer>("Ship").material.color);
        colour.gradientPercent = 99.96f;
        Play(1);
        // 99.96 + 0.05 = 100.01 wraps round to 0.01.
        Assert.Equal(0.01f, colour.gradientPercent, 3);
    }

    [Fact]
    public void TheExhaustTakesTheShipsAngleAndColourAndEmitsBySpeed()
    {
        ParticleSystem exhaust = GameObject.Find("Ship").GetComponentInChildren<ParticleSystem>();
        Play(10, KeyCode.LeftArrow);
        // The exhaust's start rotation is the ship's angle in radians with the sign flipped: 30
        // degrees gives -30π/180. At rest it emits 1 a second, and after the thrust frame it emits
        // 25.
        Assert.Equal(-30f * Mathf.PI / 180f, exhaust.main.startRotation, 4);
        AssertColour(Find<Renderer>("Ship").material.color, exhaust.main.startColor);
        Assert.Equal(1f, exhaust.emission.rateOverTime, 3);
        Ship.shipVelocity = new Vector3(9f, 0f, 0f);
        Play(1, KeyCode.UpArrow);
        Assert.Equal(25f, exhaust.emission.rateOverTime, 3);
    }

    [Fact]
    public void PlayTimeCountsTheSecondsSinceTheSceneBegan()
    {
        Play(105);
        // 15 frames in the constructor plus 105 here make 120 frames, which at 1/60 s is 2 s.
        Assert.Equal(2f, Find<ScoreManager>("ScoreManager").time, 3);
    }

    [Fact]
    public void ANewPieceLiesInsideColumns0To39WhateverColumnIsDrawn()
    {
        MethodInfo create = typeof(SpawnTetriminos).GetMethod("CreateTetrimino", BindingFlags.Instance | BindingFlags.NonPublic);
        for (int i = 0; i < 28; i++)
        {
            // Columns 0 and 39 alternate, 14 times each, so that the random draws cover many
            // pieces at both edges.
            create.Invoke(Board, new object[] { i % 2 * 39 });
        }
        Assert.All(Board.SpawnedMonominos, c => Assert.InRange(c.transform.position.x, -105.21f, 58.61f));
    }

    [Fact]
    public void LifeIconsShowTheFirstCurrentLifeAllAboveTheTotalAndNoneAtZeroOrBelow()
    {
        LivesManager lives = Find<LivesManager>("Lives");
        foreach (int count in new[] { 2, 5, 0, -1 })
        {
            // Counts 2, 5, 0 and -1 cover fewer icons than the three there are, more, zero and
            // below zero: an icon i is shown only when i < count.
            lives.currentLife = count;
            Play(1);
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal(i < count ? 0f : 9999f, lives.transform.GetChild(i).position.z);
            }
        }
    }

    [Fact]
    public void ABulletOutsideThePlayAreaGoesOnlyWhileMovingOutwardAndAfterItsTrail()
    {
        Play(20, KeyCode.Space);
        List<GameObject> bullets = Find<ShootBullet>("Ship").allBullets;
        BulletMov inward = bullets[0].GetComponent<BulletMov>(), outward = bullets[1].GetComponent<BulletMov>();
        // Both bullets are put outside the play area at x = 70; only one is then aimed back
        // inward.
        inward.bulletPosition = outward.bulletPosition = new Vector3(70f, 0f, 0f);
        inward.bulletDirection = new Vector3(-1f, 0f, 0f);
        Play(30);
        Assert.False(inward.gameObject.GetComponentInChildren<ParticleSystem>().isStopped);
        Assert.True(outward.gameObject.GetComponentInChildren<ParticleSystem>().isStopped && outward != null);
        Play(31);
        // The trail's duration was set to 1 s in BuildScene. After 30 frames the outward bullet's
        // trail has stopped but the bullet remains; by 61 frames it is gone, while the inward
        // bullet stays.
        Assert.True(outward == null && inward != null);
    }

    [Fact]
    public void ABulletHitsOneCellOnly()
    {
        GameObject[] cells = FirstPiece();
        Shoot(cells[0]);
        cells[1].transform.position = cells[2].transform.position;
        cells[1].GetComponent<monominoMov>().velocity = cells[2].GetComponent<monominoMov>().velocity;
        Shoot(cells[2]);
        Assert.Equal(70, Score);
        // The two cells overlap, yet the shot scores 50 only once (20 + 50 = 70) and exactly one
        // of the two cells is removed.
        Assert.True(cells[1] == null ^ cells[2] == null);
    }
}
