/*
 * Races in level3 through Host's commands. Physics readings such as wheel rpm, position and
 * velocity are set by "set", the finger by "touch", tilt by "tilt" and triggers by "enter". The
 * tests then step frames and read the car's fields and wheel torques. Screen.width is 1200, so the
 * screen's thirds split at x 400 and 800.
 */
using UnityEngine;
using Xunit;

public class RaceTests
{
	static CarControlerScript car => Host.Get<CarControlerScript>("car");
	static WheelCollider wheel(string name) => Host.Get<WheelCollider>(name);

	[Fact]
	public void First_race_of_a_run_goes_to_the_main_menu_once()
	{
		// Host started in level1 (index 0), and its first frame took it to main_menu (12). A later
		// level1 load stays at index 0 after a frame.
		Assert.Equal((0, 12), (Host.started, Host.afterFirstFrame));
		Host.Load("level1");
		Host.Run("frames 1");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void Race_start_sets_up_the_car()
	{
		Host.Load("level3");
		Assert.Equal(-0.3f, car.rigidbody.centerOfMass.y);
		Assert.True(car.fps_view.enabled);
		// GameObject.Find skips inactive objects, so both objects are expected to be inactive once
		// the race starts.
		Assert.Null(GameObject.Find("return_back_notification"));
		Assert.Null(GameObject.Find("start_trigger"));
	}

	[Fact]
	public void Drive_brake_coast_and_steer()
	{
		Host.Load("level3");
		// Sets the rpm on one rear wheel, a touch in the right third and a tilt of 0.5.
		Host.Run("set wheelRL rpm 500", "touch 1000 Stationary", "tilt 0.5", "frames 1");
		Assert.Equal((75f, 75f), (car.currentSpeed, car.returnspeed()));
		Assert.Equal((30f, 30f), (wheel("wheelRL").motorTorque, wheel("wheelRR").motorTorque));
		Assert.Equal((15f, 15f), (wheel("wheelFL").steerAngle, wheel("wheelFR").steerAngle));
		Host.Run("touch 100 Stationary", "frames 1");
		Assert.Equal((150f, 150f), (wheel("wheelRL").brakeTorque, wheel("wheelRR").brakeTorque));
		// A bare "touch" lifts the finger, so the second frame runs with no input.
		Host.Run("touch 100 Stationary", "frames 1", "touch", "frames 1");
		Assert.Equal((0f, 0f, 0f), (wheel("wheelRL").motorTorque, wheel("wheelRL").brakeTorque, wheel("wheelRR").brakeTorque));
	}

	[Fact]
	public void Past_top_speed_the_torque_is_cut()
	{
		Host.Load("level3");
		Host.Run("set wheelRL rpm 500", "touch 1000 Stationary", "frames 1", "set wheelRL rpm 1000", "frames 1");
		Assert.Equal(0f, wheel("wheelRR").motorTorque);
	}

	[Fact]
	public void The_middle_third_neither_drives_nor_brakes()
	{
		Host.Load("level3");
		// x 600 lies between 400 and 800.
		Host.Run("touch 100 Stationary", "frames 1", "touch 600 Stationary", "frames 1");
		Assert.Equal((0f, 0f), (wheel("wheelRL").motorTorque, wheel("wheelRL").brakeTorque));
	}

	[Fact]
	public void The_reverse_button_drives_backwards()
	{
		Host.Load("level3");
		Host.Run("tap car change_to_reverse", "touch 1000 Stationary", "frames 1");
		Assert.Equal(-30f, wheel("wheelRL").motorTorque);
		// At -300 rpm in reverse the torque is expected to be cut, as it is at top speed going
		// forward.
		Host.Run("set wheelRL rpm -300", "frames 1");
		Assert.Equal(0f, wheel("wheelRL").motorTorque);
		Host.Run("tap car change_to_reverse");
		Assert.Equal(1, car.rev_forward);
	}

	[Fact]
	public void The_camera_button_switches_views()
	{
		Host.Load("level3");
		Host.Run("tap car changeView");
		Assert.Equal((false, true), (car.fps_view.enabled, car.tpv.enabled));
		Host.Run("tap car changeView");
		Assert.Equal((true, false), (car.fps_view.enabled, car.tpv.enabled));
	}

	[Fact]
	public void The_chase_camera_trails_the_car_and_swings_round_in_reverse()
	{
		Host.Load("level3");
		Transform camera = GameObject.Find("tpv").transform;
		// 300 frames of 0.02 s give the camera 6 s to settle.
		Host.Run("set car position 0 1 0", "frames 300");
		Assert.Equal("(0.00, 30.00, -6.40)", camera.position.ToString());
		Host.Run("set car velocity 0 0 -3", "frames 300");
		// Replace folds "-0.00", the F2 form of a tiny negative number, into "0.00".
		Assert.Equal("(0.00, 30.00, 6.40)", camera.position.ToString().Replace("-0.00", "0.00"));
		Assert.Equal(180, camera.eulerAngles.y, 1);
	}

	[Fact]
	public void One_way_ends_at_half_lap()
	{
		Host.Load("level3", ("setto_1way", "0"));
		// A wheel is a Collider too, so "enter wheelFL" is a trigger that must not end the race.
		Host.Run("enter wheelFL");
		Assert.False(car.gameover);
		Host.Run("enter half_lap");
		Assert.True(car.gameover);
	}

	[Fact]
	public void Full_lap_arms_the_start_trigger_at_half_lap_and_ends_there()
	{
		Host.Load("level3", ("setto_1way", "1"));
		Host.Run("enter half_lap");
		Assert.False(car.gameover);
		// Find now sees the start trigger, so the half lap has activated it.
		Assert.NotNull(GameObject.Find("start_trigger"));
		Host.Run("enter start_trigger");
		Assert.True(car.gameover);
	}

	[Fact]
	public void The_engine_pitch_follows_the_speed()
	{
		Host.Load("level3");
		Host.Run("set wheelRL rpm 232", "frames 1");
		Assert.Equal(1.5f, car.audio.pitch, 2);
		Host.Run("set wheelRL rpm 0", "frames 1");
		Assert.Equal(1f, car.audio.pitch);
		// Engine.Send prints any exception thrown by a message, so empty output means the frame at
		// 1200 rpm threw nothing.
		Assert.Empty(Host.Run("set wheelRL rpm 1200", "frames 1"));
	}
}
