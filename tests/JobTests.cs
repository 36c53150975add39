/*
 * xUnit tests that rebuild SampleScene before each test and drive it through Play.Run command
 * lines. They check the ball's Rigidbody, Physics.gravity and the text from Play.Screen. Scene,
 * time and quit flag are static, so the constructor resets them and clears the object list before
 * Load.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class JobTests
{
    public JobTests()
    {
        (Time.time, Application.quitRequested) = (0, false);
        SceneManager.objects.Clear();
        Play.Load();
    }

    static Rigidbody Ball => GameObject.Find("Player").GetComponent<Rigidbody>();

    /// <summary>
    /// Two frames without a push lower vertical velocity by 2 * 9.81 * 0.02 = 0.39. So a rise above
    /// 4 needs a jump, and a result below 0 means no jump came.
    /// </summary>
    static float Rise(string line)
    {
        float before = Ball.velocity.y;
        Play.Run(line);
        return Ball.velocity.y - before;
    }

    /// <summary>
    /// Prefabs never enter the scene list, so only spawned copies are found here.
    /// </summary>
    static Transform[] Platforms() => SceneManager.objects.Where(o => o.GetComponent<PlatformMovementScript>() != null).Select(o => o.transform).ToArray();

    [Fact]
    public void SteeringIsCappedAndVerticalIsHalf()
    {
        Play.Run("20 right up");
        Assert.Equal(100, Ball.maxAngularVelocity);
        // A z/x velocity ratio of 0.5 after equal right and up input means the vertical axis
        // counts half.
        Assert.Equal(0.5f, Ball.velocity.z / Ball.velocity.x, 3);
        Play.Run("500 right");
        Assert.True(Ball.velocity.magnitude < 10.5f);
    }

    [Fact]
    public void JumpWaitsForATouch()
    {
        Assert.True(Rise("2 jump") > 4);
        Assert.True(Rise("2 jump") < 0);
        Play.Run("land");
        Assert.True(Rise("2 jump") > 4);
    }

    [Fact]
    public void FlipWaitsForATouchAndJumpThenPushesDown()
    {
        Play.Run("shift");
        Play.Run("shift");
        Assert.Equal(9.81f, Physics.gravity.y);
        Assert.True(Rise("2 jump") < -4);
        Play.Run("land shift");
        Assert.Equal(-9.81f, Physics.gravity.y);
    }

    [Fact]
    public void CameraKeepsItsOffset()
    {
        Transform camera = GameObject.Find("Main Camera").transform, ball = Ball.transform;
        Vector3 offset = camera.position - ball.position;
        Play.Run("30 right");
        // Vector3 has no Equals of its own, so this compares its float fields exactly.
        Assert.Equal(offset + ball.position, camera.position);
    }

    [Fact]
    public void CountdownThenStartPlatformsGo()
    {
        Play.Run("");
        Assert.Contains("Starting in / 5", Play.Screen());
        // Time grows 0.02 per frame. 1 + 248 frames reach 4.98 s, and two more frames reach 5.02
        // s, by which time the countdown and start platforms must be gone from the screen.
        Play.Run("248");
        Assert.Contains("Starting in / 1", Play.Screen());
        Play.Run("2");
        Assert.DoesNotMatch("Starting|StartPlatform", Play.Screen());
    }

    [Fact]
    public void OnlyTheBallCollectsACoin()
    {
        // StartPlatform1's collider is passed as the other side, so the coin must stay. Plain
        // "touch Coin1" uses the ball.
        Play.Run("touch Coin1 StartPlatform1");
        Assert.Contains("Coin1", Play.Screen());
        Play.Run("touch Coin1");
        Assert.DoesNotContain("Coin1", Play.Screen());
        Assert.Contains("Coins x 1", Play.Screen());
    }

    [Fact]
    public void OnlyTheBallEndsTheGame()
    {
        Play.Run("touch End Coin1");
        Assert.DoesNotContain("GAME OVER", Play.Screen());
        Play.Run("touch Coin1");
        Play.Run("touch End");
        Assert.Contains(": GAME OVER / Score: 1", Play.Screen());
        Assert.DoesNotMatch("Coins x|Player", Play.Screen());
    }

    [Fact]
    public void ReturnRestartsWithNoCoins()
    {
        Play.Run("100 touch Coin1");
        // Frame applies a pending LoadScene only at the end of a frame, so the empty line runs the
        // rebuilt scene once before its text is read. The regex needs CoinText's line directly
        // before Countdown's, matching build order.
        Play.Run("shift enter");
        Play.Run("");
        Assert.Equal(-9.81f, Physics.gravity.y);
        Assert.Matches("Coins x 0\n.*Starting in / 5", Play.Screen());
    }

    [Fact]
    public void EscapeQuits()
    {
        Play.Run("escape");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void LanePlatformsComeEvery111FramesInDistinctLanes()
    {
        // Frame skips inactive objects, so this leaves only the lane spawner at z 60 running.
        GameObject.Find("PlatformSpawner").SetActive(false);
        for (int spawn = 0; spawn < 50; spawn++)
        {
            Play.Run("111");
            Transform[] made = Platforms().Where(p => p.position.z == 60).ToArray();
            Assert.InRange(made.Length, 1, 2);
            Assert.Equal(made, made.DistinctBy(p => p.position.x));
            Assert.All(made, p => Assert.Matches(@"^\((8|0|-8)\.00, 0\.00, 60\.00\) -0\.2$", $"{p.position} {p.GetComponent<PlatformMovementScript>().speed}"));
        }
    }

    [Fact]
    public void FloorAndCeilingPlatformsComeEvery150FramesNearTheLastOne()
    {
        GameObject.Find("LaneSpawner").SetActive(false);
        float lastX = 0;
        for (int spawn = 0; spawn < 30; spawn++)
        {
            Play.Run("150");
            Transform made = Assert.Single(Platforms(), p => p.position.z == 80);
            Assert.InRange(made.position.x, lastX - 26, lastX + 26);
            // Expects either y 0 with up still pointing up, or y 10 turned upside down, each with
            // speed -0.065.
            Assert.Matches("^(0 1|10 -1) -0.065$", $"{made.position.y} {(made.rotation * Vector3.up).y:F0} {made.GetComponent<PlatformMovementScript>().speed}");
            lastX = made.position.x;
        }
        // Copies are named like "Platform3(Clone)", so this shows the third prefab was used.
        Assert.Contains("Platform3", Play.Screen());
    }

    [Fact]
    public void PlatformsMoveAndTheDespawnerRemovesThem()
    {
        Play.Run("150");
        foreach (Transform platform in Platforms())
        {
            float z = platform.position.z;
            // The foreach runs over an array taken beforehand, so removals don't disturb it. One
            // frame should move the platform by its speed once and then remove it.
            Play.Run("touch Despawner " + platform.gameObject.name);
            Assert.Equal(z + platform.GetComponent<PlatformMovementScript>().speed, platform.position.z, 3);
            Assert.DoesNotContain(platform.gameObject, SceneManager.objects);
        }
    }
}
