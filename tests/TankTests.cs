/*
 * Checks the player tank's driving, the camera that follows it and the aiming cursor. Each test
 * loads the battle scene, sets the stick, keys or mouse by command, lets time pass and compares
 * positions within a tolerance. The camera is checked against its starting offset from the tank.
 */
using UnityEngine;
using Xunit;

public class TankTests : GameTest
{
    /// <summary>
    /// Compares by distance, 0.2 by default, and prints both vectors on failure.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.2f) =>
        Assert.True(Vector3.Distance(expected, actual) < tolerance, "expected " + expected + ", got " + actual);

    [Fact]
    public void Driving_TheStickDrivesTheTankAlongTheGround_AndTheCameraFollowsWithAPreview()
    {
        Load(2);
        var tank = PlayerManager.playerTransform;
        var camera = Camera.main.transform;
        Vector3 offset = camera.position - tank.position;
        // The stick is sized as one eighth of the screen width.
        Assert.Equal(Screen.width * 0.125f, UIManager.Joystick[0].GetComponent<GUITexture>().pixelInset.width);
        // One second of full right stick moves the tank to x 6 and turns its armor to face +x,
        // while the camera leads by a further 2 along x.
        Run("stick 1 0", "wait 1");
        Near(new Vector3(6, 0.5f, 0), tank.position);
        Assert.True(tank.GetComponent<TankMovementMotor>().armors.forward.x > 0.9f);
        Near(tank.position + offset + new Vector3(2, 0, 0), camera.position);
        Run("stick 0 0", "wait 0.2");
        // After a 0.2 second stop the tank holds still within 0.01, and the camera is back at its
        // plain offset.
        Vector3 stopped = tank.position;
        Run("wait 0.5");
        Near(stopped, tank.position, 0.01f);
        Near(tank.position + offset, camera.position);
    }

    [Fact]
    public void Driving_TheSpeedPropSpeedsUp_AndOutOfPlayThereIsNoDriveAndNoSpin()
    {
        Load(2);
        var tank = PlayerManager.playerTransform;
        var body = tank.GetComponent<Rigidbody>();
        UIManager.speedProp = 1;
        Run("stick 0 1", "wait 0.5");
        UIManager.speedProp = 0;
        // Half a second of forward stick with the speed prop reaches a speed of 9.
        Assert.Equal(9f, body.velocity.magnitude, 2);
        // In the Shop state releasing the stick keeps the speed at 9, and the spin set on the body
        // is cleared.
        UIManager.gameState = UIManager.GameState.Shop;
        body.angularVelocity = Vector3.up;
        Run("stick 0 0", "wait 0.1");
        Assert.Equal(9f, body.velocity.magnitude, 2);
        Assert.Equal(Vector3.zero, body.angularVelocity);
    }

    [Theory]
    [InlineData(100, 60, 77, 38)]
    [InlineData(-100, -80, -77, -60)]
    [InlineData(10, -20, 10, -20)]
    public void Driving_TheCameraTargetStaysInsideTheBounds(float x, float z, float cameraX, float cameraZ)
    {
        Load(2);
        Vector3 offset = Camera.main.transform.position - PlayerManager.playerTransform.position;
        // The target is held within x ±77 and z from -60 to 38, so (100, 60) gives (77, 38) and
        // (10, -20) passes unchanged.
        PlayerManager.playerTransform.position = new Vector3(x, 0.5f, z);
        Run("wait 0.2");
        Near(new Vector3(cameraX, 0.5f, cameraZ) + offset, Camera.main.transform.position);
    }

    [Fact]
    public void Cursor_FollowsTheStick_ShowsTheSystemCursorOffScreen_AndOPKLTuneItsFactorsWithin01()
    {
        Load(2);
        var controller = One<TankMoveController>();
        Run("stick 1 0", "wait 0.1");
        // The cursor sits 1 unit along the stick, turned to 90 degrees, and a mouse off screen
        // brings the system cursor back.
        Near(new Vector3(1, 0, 0), controller.cursorObject.position, 0.01f);
        Assert.Equal(90f, controller.cursorObject.eulerAngles.y, 1);
        Assert.False(Cursor.visible);
        Host.Mouse(new Vector3(-10, 100, 0), false);
        Run("wait 0.1");
        Assert.True(Cursor.visible);
        // Holding O for 2.5 seconds raises the facing factor to 1 and no further, and P lowers it
        // to 0. K raises the distance factor to 1, which scales the cursor to 0.7, and L lowers it
        // to 0.
        Run("key O 2.5");
        Assert.Equal(1f, controller.cursorFacingCamera);
        Run("key P 2.5", "key K 2.5");
        Assert.Equal(0f, controller.cursorFacingCamera);
        Assert.Equal(1f, controller.cursorSmallerWithDistance);
        Assert.Equal(0.7f, controller.cursorObject.localScale.x, 3);
        Run("key L 2.5");
        Assert.Equal(0f, controller.cursorSmallerWithDistance);
    }
}
