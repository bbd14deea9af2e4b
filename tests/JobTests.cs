/*
 * Drives the scenes that Scenes builds through Program.Run, with the same commands a player types,
 * and through Engine.Step, then checks what each widget shows. The constructor runs before every
 * test and resets the static state that the tests share: the scene builders, the random seed and
 * the mouse position. One step is 0.02 s, so Steps(50) and wait 1 each cover a second of play.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job, through the scenes that player/ builds and the engine stand-in's steps.
/// </summary>
public class JobTests
{
	public JobTests()
	{
		Scenes.Register();
		// A seed whose random events leave the core standing for the 16 s the longest test plays.
		Random.InitState(3);
		// Drags add to the x of the static mouse position, which would otherwise carry over from
		// the previous test.
		Input.mousePosition = new Vector3(0, 0, 0);
	}

	static GameObject Find(string name) => Engine.sceneObjects.First(made => made.name == name);

	static T Script<T>(string name) => Find(name).GetComponent<T>();

	static void Steps(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Engine.Step();
		}
	}

	static string Sprite(string name) => Script<SpriteRenderer>(name).sprite.name;

	static float Rotation(string name) => Find(name).transform.rotation.eulerAngles.z;

	[Fact]
	public void MenuStartButtonLoadsTheGameScene()
	{
		Engine.LoadScene("Menu");
		Program.Run("click startButton");
		Assert.Equal("GameScene", Engine.sceneName);
	}

	[Fact]
	public void CoreFallsOrRisesWithTheInputsAndTheRunEndsAtEitherEnd()
	{
		Engine.LoadScene("GameScene");
		Program.Run("drag dingleBop1 -200");
		Program.Run("drag dingleBop2 -200");
		Program.Run("drag dingleBop3 -200");
		Program.Run("click toggle1");
		float needle = Rotation("CoregaugeNeedle");
		Steps(50);
		Assert.InRange(Rotation("CoregaugeNeedle"), needle + 10, 135);
		PlayToTheEndWithTheAlarmOnlyNearEitherEnd();
		// The scene changes to GameOver at the end of a step; this further step runs the new
		// scene's Start calls before the score text is read.
		Engine.Step();
		Assert.Equal("00:04 ", Script<Text>("ScoreText").text);

		// With the dials low and a battery discharging, this seed's core rises to the top.
		Random.InitState(47);
		Engine.LoadScene("GameScene");
		Program.Run("drag dingleBop1 200");
		Program.Run("drag dingleBop2 200");
		Program.Run("drag dingleBop3 200");
		Program.Run("wait 10");
		Program.Run("click batteryToggleA");
		PlayToTheEndWithTheAlarmOnlyNearEitherEnd();
	}

	static void PlayToTheEndWithTheAlarmOnlyNearEitherEnd()
	{
		int steps = 0;
		// Capped at 1000 steps, 20 s of play, so a core that never reaches an end fails the final
		// assertion rather than looping forever.
		while (Engine.sceneName == "GameScene" && steps++ < 1000)
		{
			// A core value outside 30 to 70 counts as near an end: 72 gives |72 − 50| = 22 > 20,
			// so the warning light must be visible and the alarm playing.
			bool nearAnEnd = System.Math.Abs(Script<CoreGauge>("Coregauge").Value - 50) > 20;
			Assert.Equal(nearAnEnd, Script<SpriteRenderer>("warningLights").color.a > .1f);
			Assert.Equal(nearAnEnd, Script<AudioSource>("alarm").isPlaying);
			Engine.Step();
		}
		Assert.Equal("GameOver", Engine.sceneName);
	}

	[Fact]
	public void RestartButtonLoadsTheGameSceneAgain()
	{
		Engine.LoadScene("GameOver");
		Program.Run("click RestartButton");
		Assert.Equal("GameScene", Engine.sceneName);
	}

	[Fact]
	public void DraggingADingleBopTurnsItsDialAndMovesTheLevelMarkerToTheWeightedMix()
	{
		Engine.LoadScene("GameScene");
		Program.Run("drag dingleBop1 -100");
		Assert.Equal(180f, Rotation("dingleBop1Dial"), 3);
		// The marker's x works out as .25 + .25 × 3.52 = 1.13.
		Assert.Equal(.25f + .25f * 3.52f, Find("gauge").transform.localPosition.x, 4);
	}

	[Fact]
	public void VentButtonClearsTheVentLightAndComesBackWhilePatgStaysOffOnceClicked()
	{
		Engine.LoadScene("GameScene");
		// Starts every script before the vent light is set by hand.
		Engine.Step();
		Script<ButtonScript>("ledVent").setStatus(true);
		Program.Run("click ventButton");
		GenericTestButtonScript vent = Script<GenericTestButtonScript>("ventButton");
		Assert.False(Script<ButtonScript>("ledVent").IsOn);
		Program.Run("wait 1.5");
		Assert.False(vent.IsOn);
		// The click's step plus 75 and then 25 steps make 101 steps, 2.02 s, just past the vent
		// switch's 2 s; at 1.52 s it was still off.
		Program.Run("wait .5");
		Assert.True(vent.IsOn);
		Assert.False(Script<ButtonScript>("ledVent").IsOn);

		GenericTestButtonScript patg = Script<GenericTestButtonScript>("PATGButton");
		patg.toggleOn();
		Program.Run("click PATGButton");
		Assert.False(patg.IsOn);
		Program.Run("click PATGButton");
		Assert.False(patg.IsOn);
		Assert.Equal("off", Sprite("PATGButton"));
	}

	[Fact]
	public void BatteryWaitsThenDischargesAndItsChargeTurnsTheBatteryLightOff()
	{
		Engine.LoadScene("GameScene");
		BatteryIndicatorScript battery = Script<BatteryIndicatorScript>("batteryA");
		Program.Run("wait 10");
		Assert.InRange(battery.value, 15, 25);
		// The bar's height falls as the charge rises: a charge of 20 gives (1 − .2) × 40 = 32.
		Assert.Equal((1 - battery.value / 100) * 40, Find("batteryABar").transform.localScale.y, 3);
		Assert.True(Script<ButtonScript>("ledBattery").IsOn);
		Program.Run("click batteryToggleA");
		Assert.Equal("waiting", Sprite("batteryALight"));
		Program.Run("wait 1.9");
		Assert.Equal("waiting", Sprite("batteryALight"));
		// Counting the click's step, the light has waited 1 + 95 + 10 steps, about 2.12 s, so it
		// turns between 1.92 s and 2.12 s.
		Program.Run("wait .2");
		Assert.Equal("discharging", Sprite("batteryALight"));
		Assert.False(Script<ButtonScript>("ledBattery").IsOn);
		float charged = battery.value;
		Program.Run("wait 1");
		Assert.True(battery.value < charged);
		Assert.Equal((1 - battery.value / 100) * 40, Find("batteryABar").transform.localScale.y, 3);
	}

	[Fact]
	public void CompensatorIsActiveOnlyWhileTheTogglesMatchTheInputLights()
	{
		Engine.LoadScene("GameScene");
		Program.Run("click toggle1");
		Assert.True(Script<ButtonScript>("ledOut1").IsOn);
		Assert.True(Script<ButtonScript>("compensatorInactive").IsOn);
		Assert.False(Script<ButtonScript>("compensatorActive").IsOn);
		Program.Run("click toggle1");
		Assert.True(Script<ButtonScript>("compensatorActive").IsOn);
		Assert.False(Script<ButtonScript>("compensatorInactive").IsOn);

		// After two clicks toggle1 is off again, so clicking the toggles of the lit inputs should
		// bring the outputs in line with them.
		Script<GameBoss>("GameBoss").randomizeLEDs();
		string[] lit = Enumerable.Range(1, 4).Where(i => Script<ButtonScript>("ledIn" + i).IsOn).Select(i => "toggle" + i).ToArray();
		Assert.NotEmpty(lit);
		Assert.True(Script<ButtonScript>("compensatorInactive").IsOn);
		foreach (string toggle in lit)
		{
			Program.Run("click " + toggle);
		}
		Assert.True(Script<ButtonScript>("compensatorActive").IsOn);
		Assert.False(Script<ButtonScript>("compensatorInactive").IsOn);
	}

	[Fact]
	public void RandomEventsComeEvery241StepsAndDifficultyRisesAfter801()
	{
		Engine.LoadScene("GameScene");
		Steps(240);
		Assert.False(Script<AudioSource>("randomChange").isPlaying);
		Engine.Step();
		// The 241st step plays the random-change sound; 559 more steps make 800, one short of the
		// difficulty rise on step 801.
		Assert.True(Script<AudioSource>("randomChange").isPlaying);
		Steps(559);
		Assert.False(Script<AudioSource>("diffIncrease").isPlaying);
		Assert.Equal("diff1", Sprite("warningStatus"));
		Engine.Step();
		Assert.True(Script<AudioSource>("diffIncrease").isPlaying);
		Assert.Equal("diff2", Sprite("warningStatus"));

		// Kept going by answering the vent light and the sequencer, the run shows each sprite.
		var shown = new System.Collections.Generic.List<string> { "diff1", "diff2" };
		for (int steps = 0; steps < 3300 && Engine.sceneName == "GameScene"; steps++)
		{
			if (Script<ButtonScript>("ledVent").IsOn)
			{
				Program.Run("click ventButton");
			}
			foreach (int i in Enumerable.Range(1, 4).Where(i => Script<ButtonScript>("ledIn" + i).IsOn != Script<ButtonScript>("ledOut" + i).IsOn))
			{
				Program.Run("click toggle" + i);
			}
			Engine.Step();
			// A sprite is recorded only when it differs from the last one, so the list is the
			// order of the changes and a step back would show up as an extra entry.
			if (Sprite("warningStatus") != shown.Last())
			{
				shown.Add(Sprite("warningStatus"));
			}
		}
		Assert.Equal(new[] { "diff1", "diff2", "diff3", "diff4", "diff5" }, shown);
	}

	[Fact]
	public void WidgetsFollowDragFlashAndHover()
	{
		Engine.LoadScene("GameScene");
		Program.Run("drag dial -100");
		float value = Script<DialScript>("dial").getValue();
		Assert.InRange(value, 45, 55);
		// A value of 50 gives 45 + 50 × 2.7 = 180 degrees and a bar scale of .5.
		Assert.Equal(45 + value * 2.7f, Rotation("dial"), 3);
		Assert.Equal(1 - value / 100, Find("dialBar").transform.localScale.x, 4);

		Steps(45);
		// After 45 steps, 0.9 s, both flashing lights are off; 10 more steps, to 1.1 s, show the
		// on sprite.
		Assert.False(Script<LEDscript>("led").IsOn);
		Assert.False(Script<ButtonScript>("flashingLight").IsOn);
		Steps(10);
		Assert.Equal("on", Sprite("led"));
		Assert.Equal("on", Sprite("flashingLight"));

		Program.Run("hover statusButton");
		Assert.Equal("on", Sprite("statusButton"));
		Program.Run("leave statusButton");
		Assert.Equal("off", Sprite("statusButton"));
	}
}
