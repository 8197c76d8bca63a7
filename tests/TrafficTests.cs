/*
 * Builds small scenes from objects made by Place, adds one traffic, horn or camera script,
 * activates them and steps fixed 0.1 s frames, checking positions after each step. Triggers tagged
 * endmove, left and right, and plain ones, make the vehicles turn, change lane or stop. Expected
 * coordinates follow from speed times elapsed frames.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Crossing, shuttle and side traffic, the horn and the camera, each on a small scene.
/// </summary>
public class TrafficTests : WorldTest
{
    /// <summary>
    /// Callers activate the object themselves, after adding and setting its scripts.
    /// </summary>
    static GameObject Place(string name, string tag, Vector3 position, Vector3 size, bool isTrigger)
    {
        var g = Level.Make(name, tag);
        g.transform.position = position;
        Level.Box(g, size, isTrigger);
        return g;
    }

    [Theory]
    [InlineData("bus", 5)]
    [InlineData("car", 1)]
    public void CrossingTrafficTurnsAtEndmoveAndAgainAtAnyOtherTrigger(string kind, float step)
    {
        var vehicle = Place("Vehicle", "Untagged", new Vector3(0, 0, 0), new Vector3(2, 1, 2), false);
        // A yaw of 90 points the vehicle along +x; at speed 0.5 it advances 0.5 per 0.1 s frame,
        // so three frames reach x 1.5.
        vehicle.transform.rotation = Quaternion.Euler(0, 90, 0);
        if (kind == "bus")
        {
            vehicle.AddComponent<BusCrossMove>().speed = 0.5f;
        }
        else
        {
            vehicle.AddComponent<CarCrossMove>().speed = 0.5f;
        }
        // The 2-wide vehicle meets the endmove trigger, spanning x 2.5 to 3.5, on its way out, and
        // the untagged one, spanning x -3.7 to -2.7, on its way back.
        Place("EndMove", "endmove", new Vector3(3, 0, 0), new Vector3(1, 1, 20), true).SetActive(true);
        Place("Other", "Untagged", new Vector3(-3.2f, 0, 0), new Vector3(1, 1, 20), true).SetActive(true);
        vehicle.SetActive(true);

        Frames(3);
        Assert.Equal(1.5f, vehicle.transform.position.x, 3);
        // Once started, the script tags its object Vehicle.
        Assert.Equal("Vehicle", vehicle.tag);
        World.Frame(0.1f);
        Assert.Equal(2.5f, vehicle.transform.position.x, 3);
        // At endmove a bus shifts z by 5 and a car by 1, and the vehicle then heads back along -x.
        Assert.Equal(step, vehicle.transform.position.z, 3);
        World.Frame(0.1f);
        Assert.Equal(2.0f, vehicle.transform.position.x, 3);
        Frames(8);
        // The untagged trigger returns the vehicle to z 0 and sends it along +x again.
        Assert.Equal(-1.5f, vehicle.transform.position.x, 3);
        Assert.Equal(0, vehicle.transform.position.z, 3);
        World.Frame(0.1f);
        Assert.Equal(-1.0f, vehicle.transform.position.x, 3);
    }

    [Fact]
    public void ShuttleGoesToEndJumpsLaneAndResetsAtStart()
    {
        var g = Level.Make("Shuttle");
        var shuttle = g.AddComponent<VehicleMovement>();
        // EndPoint_x 2 at Speed 10 takes two 0.1 s frames of 1 unit each.
        shuttle.EndPoint_x = 2;
        shuttle.nextPosition_z = 5;
        shuttle.Speed = 10;
        g.SetActive(true);

        Frames(2);
        Assert.Equal(new Vector3(2, 0, 0), g.transform.position);
        World.Frame(0.1f);
        // At the end the shuttle jumps to lane z 5 and faces the other way, a half turn about y.
        Assert.Equal(new Vector3(2, 0, 5), g.transform.position);
        Assert.Equal(1, System.Math.Abs(g.transform.rotation.y), 4);
        Frames(2);
        Assert.Equal(new Vector3(0, 0, 5), g.transform.position);
        World.Frame(0.1f);
        // Back at x 0 it resets to the start with its original facing and sets off again, 1 unit
        // per frame.
        Assert.Equal(new Vector3(0, 0, 0), g.transform.position);
        Assert.Equal(1, System.Math.Abs(g.transform.rotation.w), 4);
        World.Frame(0.1f);
        Assert.Equal(new Vector3(1, 0, 0), g.transform.position);
    }

    [Fact]
    public void LeftCarHeadsToPointOneAndTurnsOnLeftAndRight()
    {
        var car = Place("LeftCar", "Untagged", new Vector3(0, 0, 0), new Vector3(1, 1, 1), false);
        var left = car.AddComponent<LeftCar>();
        // Speed 50 covers 5 units per 0.1 s frame, so point1 at x 10 is two frames away.
        left.speed = 50;
        left.point1 = Place("Point1", "left", new Vector3(10, 0, 0), new Vector3(1, 1, 1), false).transform;
        left.point2 = Place("Point2", "right", new Vector3(-10, 0, 0), new Vector3(1, 1, 1), false).transform;
        left.point1.gameObject.SetActive(true);
        left.point2.gameObject.SetActive(true);
        car.SetActive(true);

        World.Frame(0.1f);
        Assert.Equal(5, car.transform.position.x, 3);
        Assert.True(left.move);
        World.Frame(0.1f);
        // Reaching point1, which is tagged left, clears move; on the following frame the car sits
        // at x 9.9.
        Assert.False(left.move);
        World.Frame(0.1f);
        Assert.Equal(9.9f, car.transform.position.x, 3);
        // Placed on point2, which is tagged right, the car starts moving again and heads for
        // point1 at 5 units per frame.
        car.transform.position = left.point2.position;
        World.Frame(0.1f);
        Assert.True(left.move);
        World.Frame(0.1f);
        Assert.Equal(-5, car.transform.position.x, 3);
    }

    [Fact]
    public void EnemyAndRightCarsDriveAtSpeedPerSecondAndStopAtEndmove()
    {
        var enemy = Place("Enemy", "Untagged", new Vector3(0, 0, 0), new Vector3(1, 1, 1), false);
        // Speed is per second: ten 0.1 s frames move the EnemyCar 2 units along +x and the
        // RightCar 2 units along -x.
        enemy.AddComponent<EnemyCar>().speed = 2;
        var enemyBody = enemy.AddComponent<Rigidbody>();
        var right = Place("Right", "Untagged", new Vector3(0, 0, 10), new Vector3(1, 1, 1), false);
        right.AddComponent<RightCar>().speed = 2;
        var rightBody = right.AddComponent<Rigidbody>();
        // Each car has an endmove box 4 units ahead of it; after contact the bodies go to sleep
        // and the cars do not move again.
        Place("End", "endmove", new Vector3(4, 0, 0), new Vector3(1, 1, 1), false).SetActive(true);
        Place("End", "endmove", new Vector3(-4, 0, 10), new Vector3(1, 1, 1), false).SetActive(true);
        enemy.SetActive(true);
        right.SetActive(true);

        Frames(10);
        Assert.Equal(2, enemy.transform.position.x, 3);
        Assert.Equal(-2, right.transform.position.x, 3);
        Assert.False(enemyBody.IsSleeping() || rightBody.IsSleeping());
        Frames(10);
        Assert.True(enemyBody.IsSleeping());
        Assert.True(rightBody.IsSleeping());
        Vector3 enemyStop = enemy.transform.position, rightStop = right.transform.position;
        Frames(5);
        Assert.Equal(enemyStop, enemy.transform.position);
        Assert.Equal(rightStop, right.transform.position);
    }

    [Fact]
    public void HornSoundsForEachVehicleAndNothingElse()
    {
        var sounds = Level.Make("AudioManager");
        var audio = sounds.AddComponent<audiomanager>();
        audio.AS = sounds.AddComponent<AudioSource>();
        audio.Horn = new AudioClip { name = "horn" };
        var horn = Place("Horn", "Untagged", new Vector3(0, 0, 0), new Vector3(4, 4, 4), true);
        horn.AddComponent<Horn>();
        var bus = Place("Bus", "Untagged", new Vector3(20, 0, 0), new Vector3(1, 1, 1), false);
        // BusCrossMove gives the bus the Vehicle tag, as the crossing test shows, while the coin
        // carries the Coin tag instead.
        bus.AddComponent<BusCrossMove>();
        var coin = Place("Coin", "Coin", new Vector3(-20, 0, 0), new Vector3(1, 1, 1), true);
        foreach (var g in new[] { sounds, horn, bus, coin })
        {
            g.SetActive(true);
        }
        // A first frame lets every object start before anything enters the horn's 4-unit trigger.
        World.Frame(0.1f);

        bus.transform.position = new Vector3(0, 0, 0);
        World.Frame(0.1f);
        // The bus entering the trigger plays one clip, and the coin entering adds none.
        Assert.Single(audio.AS.played);
        coin.transform.position = new Vector3(0, 0, 0);
        World.Frame(0.1f);
        Assert.Single(audio.AS.played);
    }

    [Fact]
    public void CameraEasesTowardThePlayerUntilStopped()
    {
        var player = new GameObject("Player");
        var camera = Level.Make("Camera");
        var follow = camera.AddComponent<CameraFollow>();
        follow.playercar = player.transform;
        follow.offset = new Vector3(0, 8, -10);
        follow.Speed = 0.5f;
        camera.SetActive(true);

        // Speed 0.5 moves the camera half the way from the origin toward the player plus the
        // offset (0, 8, -10) in one frame, reaching (0, 4, -5).
        World.Frame(0.1f);
        Assert.Equal(new Vector3(0, 4, -5), camera.transform.position);
        // With stop set, the camera keeps its place while the player moves 30 units.
        follow.stop = true;
        player.transform.position = new Vector3(0, 0, 30);
        World.Frame(0.1f);
        Assert.Equal(new Vector3(0, 4, -5), camera.transform.position);
    }
}
