/*
 * Drives the game scripts one message at a time and checks the state they leave behind. Before
 * each step, a test sets Time.time, the mouse and touches by hand. Each test builds its objects
 * through the SceneTest helpers, most after StartGame. It then sends Awake, Start, Update,
 * FixedUpdate and collision or trigger messages itself, so the order of calls is the one written
 * here. Pointer positions count from the centre of the 1280 by 720 screen, and the tests reach an
 * object 5 units away with 5 * 36 pixels.
 */
using UnityEngine;
using Xunit;

public class GameTests : SceneTest
{
	[Fact]
	public void AdjustableLightChargesWhileHeldOnItAndFadesWhenReleased()
	{
		StartGame();
		scrAdjustableLight lnkLight = Make<scrAdjustableLight>("tagAdjustableLight", true);
		lnkLight.objLight = Make<Renderer>().gameObject;
		lnkLight.texStatus = Textures(2);
		// A second object 5 units to the right is made with the same flag as the light. The first
		// press lands on it rather than on the light, so the light must not charge.
		Make<Renderer>("Untagged", true).transform.position = new Vector3(5, 0, 0);
		Send("Awake", lnkLight);

		Input.mouseButton = true;
		// (640, 360) is the centre of the default 1280 by 720 screen. Adding 5 * 36 pixels puts
		// the pointer on the object at x 5.
		Input.mousePosition = new Vector3(640 + 5 * 36, 360, 0);
		Send("Update", lnkLight);
		Assert.Equal(0, lnkLight.fltLightIntensity);

		Input.mousePosition = new Vector3(640, 360, 0);
		// Charging adds 0.025 a frame, the step the handheld check below shows, so 80 frames reach
		// 2. The 81st frame shows that the intensity stops at 2.
		for (int i = 0; i < 81; i++)
		{
			Send("Update", lnkLight);
		}
		Assert.Equal(2, lnkLight.fltLightIntensity);
		Assert.Equal(3, lnkLight.objLight.transform.localScale.x);
		Assert.Same(lnkLight.texStatus[1], lnkLight.renderer.material.mainTexture);
		Assert.True(lnkLight.audio.isPlaying);

		Input.mouseButton = false;
		// Once released, the same 81 frames bring the light fully back to 0, to scale 1 and to the
		// first texture, and the sound stops.
		for (int i = 0; i < 81; i++)
		{
			Send("Update", lnkLight);
		}
		Assert.Equal(0, lnkLight.fltLightIntensity);
		Assert.Equal(1, lnkLight.objLight.transform.localScale.x);
		Assert.Same(lnkLight.texStatus[0], lnkLight.renderer.material.mainTexture);
		Assert.False(lnkLight.audio.isPlaying);

		SystemInfo.deviceType = DeviceType.Handheld;
		Input.touches = new[] { new Touch { phase = TouchPhase.Stationary, position = new Vector2(640, 360) } };
		Send("Update", lnkLight);
		// On a handheld, a held touch at the centre charges it instead: one step of 0.025 from
		// zero.
		Assert.Equal(0.025f, lnkLight.fltLightIntensity);
	}

	[Fact]
	public void FlashingLightComesOnAfterItsDelayThenBlinksAndMovesToAndFro()
	{
		StartGame();
		scrFlashingLight lnkLight = Make<scrFlashingLight>("tagFlashingLight");
		lnkLight.objLight = Make<Renderer>().gameObject;
		lnkLight.texStatus = Textures(2);
		lnkLight.fltDelay = 1;
		lnkLight.fltFrequency = new[] { 0.5f, 1 };
		lnkLight.fltMoveXRadius = 2;
		lnkLight.fltSpeed = 0.5f;
		Send("Awake", lnkLight);

		// After the 1 s delay the light is on for fltFrequency[1], 1 s (on at 1, off at 2), then
		// off for fltFrequency[0], 0.5 s (back on at 2.5).
		float[] fltTimes = { 0.98f, 1, 1.98f, 2, 2.48f, 2.5f, 2.6f, 2.7f, 2.8f };
		float[] fltIntensities = { 0, 1, 1, 0, 0, 1, 1, 1, 1 };
		// Before the delay the light stays at x 0. After it, each FixedUpdate moves the light
		// fltSpeed 0.5 along x, out to fltMoveXRadius 2 and back.
		float[] fltX = { 0, 0.5f, 1, 1.5f, 2, 1.5f, 1, 0.5f, 0 };
		for (int i = 0; i < fltTimes.Length; i++)
		{
			Time.time = fltTimes[i];
			// Stopping the sound first makes isPlaying show only whether this step played it. That
			// happens just at the two switch-on times, 1 and 2.5.
			lnkLight.audio.Stop();
			Send("FixedUpdate", lnkLight);
			Assert.Equal(fltIntensities[i], lnkLight.fltLightIntensity);
			Assert.Equal(fltIntensities[i] == 1 ? 2.25f : 1, lnkLight.objLight.transform.localScale.x);
			Assert.Same(lnkLight.texStatus[(int)fltIntensities[i]], lnkLight.renderer.material.mainTexture);
			Assert.Equal(i == 1 || i == 5, lnkLight.audio.isPlaying);
			Assert.Equal(fltX[i], lnkLight.transform.position.x, 4);
		}
	}

	[Fact]
	public void ClickTogglesAControllableLampOnlyAndACircularLampStaysOnItsCircle()
	{
		StartGame();
		scrMovingLight lnkLamp = Make<scrMovingLight>("tagMovingLight", true);
		scrMovingLight lnkFixedLamp = Make<scrMovingLight>("tagMovingLight", true);
		foreach (scrMovingLight lnk in new[] { lnkLamp, lnkFixedLamp })
		{
			lnk.objLight = Make<Renderer>().gameObject;
			lnk.texStatus = Textures(3);
		}
		// The second lamp cannot be controlled and moves in a circle. It starts at x 5 with radius
		// 1, so its circle is centred on (6, 0, 0).
		lnkFixedLamp.bolControllable = false;
		lnkFixedLamp.bolCircularMove = true;
		lnkFixedLamp.fltMoveXRadius = 1;
		lnkFixedLamp.fltSpeed = 0.1f;
		lnkFixedLamp.transform.position = new Vector3(5, 0, 0);
		Send("Awake", lnkLamp, lnkFixedLamp);
		Assert.Equal(0, lnkLamp.fltLightIntensity);

		// Clicking the lamp at the screen centre turns it on, with scale 2.25, the second texture
		// and its sound; a second click turns it off, and a handheld tap turns it on again.
		Click(lnkLamp, 640, 640);
		Assert.Equal(1, lnkLamp.fltLightIntensity);
		Assert.Equal(2.25f, lnkLamp.objLight.transform.localScale.x);
		Assert.Same(lnkLamp.texStatus[1], lnkLamp.renderer.material.mainTexture);
		Assert.True(lnkLamp.audio.isPlaying);
		Click(lnkLamp, 640, 640);
		Assert.Equal(0, lnkLamp.fltLightIntensity);
		Assert.Equal(1, lnkLamp.objLight.transform.localScale.x);
		Assert.Same(lnkLamp.texStatus[0], lnkLamp.renderer.material.mainTexture);
		SystemInfo.deviceType = DeviceType.Handheld;
		Tap(lnkLamp, 640, 640);
		Assert.Equal(1, lnkLamp.fltLightIntensity);

		// After the click, the uncontrollable lamp is at intensity 1 and shows its third texture
		// rather than the second one a controllable lamp uses.
		Click(lnkFixedLamp, 640 + 5 * 36, 640 + 5 * 36);
		Assert.Equal(1, lnkFixedLamp.fltLightIntensity);
		Assert.Same(lnkFixedLamp.texStatus[2], lnkFixedLamp.renderer.material.mainTexture);
		for (int i = 0; i < 20; i++)
		{
			Send("FixedUpdate", lnkFixedLamp);
			// Every step must keep the lamp 1 unit from the centre, to three decimals.
			Assert.Equal(1, Vector3.Distance(lnkFixedLamp.transform.position, new Vector3(6, 0, 0)), 3);
		}
	}

	[Fact]
	public void PullIsTheSumOfEveryLightsDirectionTimesIntensityOverFourPiDistance()
	{
		// There is no StartGame here. The firefly sits at the origin, and each light pulls along
		// the direction to it, scaled by intensity / (4 pi distance).
		Make<Renderer>("tagFirefly");
		scrAdjustableLight lnkAdjustable = Make<scrAdjustableLight>("tagAdjustableLight");
		scrFlashingLight lnkFlashing = Make<scrFlashingLight>("tagFlashingLight");
		scrMovingLight lnkMoving = Make<scrMovingLight>("tagMovingLight");
		lnkAdjustable.transform.position = new Vector3(5, 0, 0);
		lnkFlashing.transform.position = new Vector3(0, -2, 0);
		lnkMoving.transform.position = new Vector3(-4, 3, 0);
		scrDetectLights lnkDetectLights = Make<scrDetectLights>("tagLightContainer");
		Send("Awake", lnkDetectLights);

		lnkAdjustable.fltLightIntensity = 2;
		Send("Update", lnkDetectLights);
		// The light at (5, 0, 0) with intensity 2 gives 2 / (4 pi * 5) = 0.0318 along +x.
		Assert.Equal(0.0318, lnkDetectLights.vecResultant.x, 4);
		Assert.Equal(0, lnkDetectLights.vecResultant.y);

		lnkFlashing.fltLightIntensity = 1;
		lnkMoving.fltLightIntensity = 1;
		Send("Update", lnkDetectLights);
		// The flashing light at (0, -2) adds 1 / (8 pi) toward -y. The one at (-4, 3) is 5 away
		// along (-0.8, 0.6) and adds 1 / (20 pi) along that direction.
		Assert.Equal(0.0318 - 0.8 / (20 * Mathf.PI), lnkDetectLights.vecResultant.x, 4);
		Assert.Equal(-1 / (8 * Mathf.PI) + 0.6 / (20 * Mathf.PI), lnkDetectLights.vecResultant.y, 4);
	}

	[Fact]
	public void FireflyFollowsThePullBouncesOffGlassAndFlashesOnDeath()
	{
		StartGame();
		scrAdjustableLight lnkLight = Make<scrAdjustableLight>("tagAdjustableLight");
		lnkLight.transform.position = new Vector3(5, 0, 0);
		lnkLight.fltLightIntensity = 2;
		scrFireflyController lnkController = Make<scrFireflyController>("tagFirefly");
		scrFirefly lnkFirefly = lnkController.gameObject.AddComponent<scrFirefly>();
		lnkFirefly.objDeathLight = Make<Renderer>().gameObject;
		lnkFirefly.texFirefly = Textures(6);
		lnkController.adcGlassPlane = new AudioClip();
		scrDetectLights lnkDetectLights = Make<scrDetectLights>("tagLightContainer");
		Send("Awake", lnkDetectLights, lnkFirefly);
		Rigidbody rigidbody = lnkFirefly.rigidbody;

		Time.time = 1;
		Send("Update", lnkDetectLights, lnkFirefly);
		Send("Update", lnkDetectLights, lnkFirefly);
		// Pulled toward +x at 0.1 a frame, the firefly reaches velocity 0.2 after two frames,
		// while its forward ends up along -x.
		Assert.Equal(-1, lnkFirefly.transform.forward.x, 4);
		Assert.Equal(0.2f, rigidbody.velocity.x, 4);
		Assert.Same(lnkFirefly.texFirefly[1], lnkFirefly.renderer.material.mainTexture);

		// The glass lies to the right, and its contact normal points back along -x. The firefly
		// keeps that normal in vecSurfaceAngle and puts the glass clip on its audio source.
		Collision colGlass = new Collision { gameObject = Make<Renderer>("tagGlass").gameObject, contacts = new[] { new ContactPoint { normal = new Vector3(-1, 0, 0) } } };
		lnkFirefly.gameObject.SendMessage("OnCollisionEnter", colGlass);
		// A second physics step in the same frame still touches the glass.
		lnkFirefly.gameObject.SendMessage("OnCollisionStay", colGlass);
		Assert.Equal(-1, lnkController.vecSurfaceAngle.x);
		Assert.Same(lnkController.adcGlassPlane, lnkController.audio.clip);
		// While the firefly still touches the glass these two frames add no pull, so only the one
		// push changes the velocity: 0.2 - 0.05 = 0.15.
		Send("Update", lnkDetectLights, lnkFirefly);
		Send("Update", lnkDetectLights, lnkFirefly);
		// Pushed back once by 25 times the speed kept before the hit, 0.1.
		Assert.Equal(0.2f - 0.1f * 25 * 0.02f, rigidbody.velocity.x, 4);
		lnkFirefly.gameObject.SendMessage("OnCollisionExit", colGlass);
		// The pull is still off at 1.4 s and is back by 1.6 s, where it adds 0.1 once more for
		// 0.25. The pause after the bounce at 1 s is therefore longer than 0.4 s.
		Time.time = 1.4f;
		Send("Update", lnkDetectLights, lnkFirefly);
		Assert.Equal(0.15f, rigidbody.velocity.x, 4);
		Time.time = 1.6f;
		Send("Update", lnkDetectLights, lnkFirefly);
		Assert.Equal(0.25f, rigidbody.velocity.x, 4);

		// Once the firefly is dead, the death light flashes at scale 25 and the velocity changes;
		// 0.03 s later the flash has shrunk to 0.
		lnkController.bolFireflyDead = true;
		Send("Update", lnkDetectLights, lnkFirefly);
		Assert.Equal(25, lnkFirefly.objDeathLight.transform.localScale.x);
		Assert.NotEqual(0.25f, rigidbody.velocity.x);
		Time.time = 1.63f;
		Send("Update", lnkDetectLights, lnkFirefly);
		Assert.Equal(0, lnkFirefly.objDeathLight.transform.localScale.x);
	}

	/// <summary>
	/// Makes a firefly with the mate and death clips and the dead material that the level-end tests
	/// check it switches to.
	/// </summary>
	private static scrFireflyController Firefly()
	{
		scrFireflyController lnkController = Make<scrFireflyController>("tagFirefly");
		lnkController.adcFireflyGirl = new AudioClip();
		lnkController.adcFireflyDead = new AudioClip();
		lnkController.mtrFireflyDead = new Material();
		return lnkController;
	}

	[Fact]
	public void WaitingInTheMatesTriggerForTwoSecondsCompletesTheLevelAndLeavingRestartsTheWait()
	{
		scrLevelController lnkLevelController = StartGame();
		lnkLevelController.intCurrentLevelIndex = 2;
		Transform trmGUI = Make<Renderer>("tagGUI").transform;
		trmGUI.position = new Vector3(0, 0, -41);
		scrFireflyController lnkController = Firefly();
		scrFireflyGirl lnkGirl = Make<scrFireflyGirl>("tagFireflyGirl", true);
		lnkGirl.objLight = Make<Renderer>().gameObject;
		lnkGirl.texFirefly = Textures(6);
		lnkGirl.transform.position = new Vector3(2, 1, 0);
		Send("Awake", lnkController, lnkGirl);
		Collider colGirl = lnkGirl.GetComponent<Collider>();

		// The firefly enters at 1 s, leaves at 2.5 s and enters again at 3 s. The level completes
		// at 5 s, 2 s after the second entry.
		float[] fltTimes = { 1, 2, 2.5f, 3, 4.9f, 5, 7, 7.02f };
		// Her glow shrinks from 2.0 toward 0.9 over the wait, and comes back when the firefly leaves.
		float[] fltGlow = { 2, 1.45f, 2, 2, 0.955f, 0.955f, 0.955f, 0.955f };
		for (int i = 0; i < fltTimes.Length; i++)
		{
			Time.time = fltTimes[i];
			if (i == 0 || i == 3)
			{
				lnkController.gameObject.SendMessage("OnTriggerEnter", colGirl);
			}
			if (i == 2)
			{
				lnkController.gameObject.SendMessage("OnTriggerExit", colGirl);
			}
			Send("FixedUpdate", lnkController, lnkGirl);
			Assert.Equal(i >= 5, lnkController.bolLevelCompleted);
			Assert.Equal(fltGlow[i], lnkGirl.objLight.transform.localScale.x, 3);
		}
		// Completing level index 2 sets intLevels[1] and stores 1 under the key "1", one below the
		// index.
		Assert.Equal(1, lnkLevelController.intLevels[1]);
		Assert.Equal(1, PlayerPrefs.GetInt("1"));
		Assert.Same(lnkController.adcFireflyGirl, lnkController.audio.clip);
		Assert.True(lnkController.audio.isPlaying);
		// The level end moved the GUI from z -41 to -11.
		Assert.Equal(-11, trmGUI.position.z);
		// Her forward x is 2/sqrt(5), the x of the unit vector along her position (2, 1) from the
		// origin, where the firefly sits.
		Assert.Equal(2 / System.Math.Sqrt(5), lnkGirl.transform.forward.x, 4);
	}

	[Theory]
	[InlineData(DeviceType.Handheld, 1)]
	[InlineData(DeviceType.Desktop, 0)]
	public void AnyOtherTriggerKillsTheFireflyAndVibratesOnlyWhenVibrationIsOn(DeviceType deviceType, int intVibrations)
	{
		SystemInfo.deviceType = deviceType;
		StartGame();
		Transform trmGUI = Make<Renderer>("tagGUI").transform;
		scrFireflyController lnkController = Firefly();
		Send("Awake", lnkController);

		Time.time = 1;
		// A trigger that is not the mate kills the firefly: it takes the dead material, puts the
		// death clip on its audio source, and sets bolFireflyDead.
		lnkController.gameObject.SendMessage("OnTriggerEnter", Make<Collider>());
		Send("FixedUpdate", lnkController);
		Assert.True(lnkController.bolFireflyDead);
		Assert.Same(lnkController.mtrFireflyDead, lnkController.renderer.material);
		Assert.Same(lnkController.adcFireflyDead, lnkController.audio.clip);
		// The firefly vibrates once on a handheld, with vibration on after StartGame, and never on
		// a desktop.
		Assert.Equal(intVibrations, Handheld.vibrations);
		// 2.01 s after the death the GUI has moved to z 30, and further frames add no more
		// vibrations.
		Time.time = 3.01f;
		Send("FixedUpdate", lnkController);
		Send("FixedUpdate", lnkController);
		Assert.Equal(30, trmGUI.position.z);
		Assert.Equal(intVibrations, Handheld.vibrations);
	}

	[Fact]
	public void FixedGlassDoesNotTurnAndAWheelSpinsAtTwiceItsSpeedPushingTheFirefly()
	{
		scrGlassPlane lnkFixed = Make<scrGlassPlane>("tagGlass");
		scrGlassPlane lnkWheel = Make<scrGlassPlane>("tagGlass");
		lnkWheel.fltRotatingSpeed = 1;
		Rigidbody rigFirefly = Make<Rigidbody>("tagFirefly");
		rigFirefly.transform.position = new Vector3(0, 1, 0);
		Rigidbody rigStone = Make<Rigidbody>();
		Send("Awake", lnkFixed, lnkWheel);
		// Glass with no rotating speed has its rotation frozen, so torque cannot turn it.
		Assert.True(lnkFixed.rigidbody.freezeRotation);

		Send("FixedUpdate", lnkWheel);
		Send("FixedUpdate", lnkWheel);
		// Two steps leave the wheel spinning at -2 about z, below the 7 cap of the Rigidbody.
		Assert.Equal(-2, lnkWheel.rigidbody.angularVelocity.z, 4);
		Assert.Equal(2, lnkWheel.rigidbody.angularVelocity.magnitude, 4);

		lnkWheel.gameObject.SendMessage("OnCollisionStay", new Collision { gameObject = rigFirefly.gameObject });
		lnkWheel.gameObject.SendMessage("OnCollisionStay", new Collision { gameObject = rigStone.gameObject });
		lnkFixed.gameObject.SendMessage("OnCollisionStay", new Collision { gameObject = rigFirefly.gameObject });
		// Rolled along the rim: the spin (0, 0, -2) at the firefly above the centre points along +x.
		Assert.Equal((5f, 0f, 0f), (rigFirefly.velocity.x, rigFirefly.velocity.y, rigFirefly.velocity.z));
		// The stone gets no z velocity, and the fixed glass adds nothing to the firefly; only the
		// wheel pushes it.
		Assert.Equal(0, rigStone.velocity.z);
	}

	[Fact]
	public void TooMuchLightKillsTheFireflyUnlessTheLevelIsCompleted()
	{
		StartGame();
		scrFireflyController lnkController = Firefly();
		scrAdjustableLight lnkLight = Make<scrAdjustableLight>("tagAdjustableLight");
		scrDetectLights lnkDetectLights = Make<scrDetectLights>("tagLightContainer");
		scrGUI_LightOMeterFill lnkMeter = Make<scrGUI_LightOMeterFill>();
		lnkMeter.objLightOMeterMax = Make<Renderer>().gameObject;
		lnkMeter.intPercentLightOMeterMax = 50;
		Send("Awake", lnkController, lnkDetectLights, lnkMeter);
		Send("Start", lnkMeter);
		// Start places the max mark at -0.1295 per percent, which is -6.475 for 50, and starts the
		// fill at scale 1.95.
		Assert.Equal(-0.1295f * 50, lnkMeter.objLightOMeterMax.transform.position.z, 4);
		Assert.Equal(1.95f, lnkMeter.transform.localScale.z, 4);

		lnkLight.fltLightIntensity = 0.8f;
		for (int i = 0; i < 30; i++)
		{
			Send("Update", lnkDetectLights, lnkMeter);
		}
		// The fill settles within a step of 1.33 less the light taken, 0.8 * 1.295 / 2.
		Assert.Equal(1.33f - 0.8f * 1.295f / 2, lnkMeter.transform.localScale.z, 1);
		Assert.False(lnkController.bolFireflyDead);

		// An intensity of 1.2 goes past the mark and kills the firefly, but not while the level is
		// completed; 0.8 stayed under it.
		lnkLight.fltLightIntensity = 1.2f;
		lnkController.bolLevelCompleted = true;
		Send("Update", lnkDetectLights, lnkMeter);
		Assert.False(lnkController.bolFireflyDead);
		lnkController.bolLevelCompleted = false;
		Send("Update", lnkDetectLights, lnkMeter);
		Assert.True(lnkController.bolFireflyDead);
		Assert.True(lnkController.bolLevelFailed);
	}
}
