using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes that the editor would hold, built in code: objects and their scripts wired as the
/// scripts read them, each object named after the field it fills.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Shared by every light and switch in all scenes; their names are what Program.Show prints as
	/// sprite on or off.
	/// </summary>
	static readonly Sprite On = new Sprite("on");
	static readonly Sprite Off = new Sprite("off");

	public static void Register()
	{
		// Registering only stores the builders; a scene is built when Engine.LoadScene calls one,
		// after it has cleared the previous scene's objects and scripts.
		Engine.RegisterScene("Menu", () => Program.Built(Menu));
		Engine.RegisterScene("GameScene", () => Program.Built(GameScene));
		Engine.RegisterScene("GameOver", () => Program.Built(GameOver));
	}

	static GameObject Make(string name, GameObject parent = null)
	{
		GameObject made = new GameObject(name);
		// A null parent leaves the object at the root; children keep the order they are made in,
		// so in Battery the bar is child 0 and the light child 1.
		made.transform.parent = parent?.transform;
		return made;
	}

	static Button UIButton(string name, string label)
	{
		GameObject button = Make(name);
		button.AddComponent<Text>().text = label;
		return button.AddComponent<Button>();
	}

	static Text UIText(string name) => Make(name).AddComponent<Text>();

	static AudioSource Sound(string name) => Make(name).AddComponent<AudioSource>();

	static void Menu()
	{
		Make("menu").AddComponent<StartGame>().startButton = UIButton("startButton", "Start");
	}

	static void GameOver()
	{
		GameObject gameOver = Make("gameOver");
		gameOver.AddComponent<GameOverScript>().ScoreText = UIText("ScoreText").gameObject;
		gameOver.AddComponent<RestartXC>().RestartButton = UIButton("RestartButton", "Restart");
	}

	/// <summary>
	/// Returns the script so callers can set further flags, as flashingLight does with IsFlashing.
	/// </summary>
	static ButtonScript Light(string name)
	{
		GameObject light = Make(name);
		light.AddComponent<SpriteRenderer>();
		ButtonScript script = light.AddComponent<ButtonScript>();
		script.OnSprite = On;
		script.OffSprite = Off;
		return script;
	}

	/// <summary>
	/// reEngageTime is in seconds: the vent test finds ventButton, made with 2, off 1.52 s after a
	/// click and on again at 2.02 s.
	/// </summary>
	static void Switch(string name, bool isToggle, bool isOn, float reEngageTime = 0)
	{
		GameObject button = Make(name);
		button.AddComponent<SpriteRenderer>();
		GenericTestButtonScript script = button.AddComponent<GenericTestButtonScript>();
		script.OnSprite = On;
		script.OffSprite = Off;
		script.IsToggle = isToggle;
		script.IsOn = isOn;
		script.ReEngageTime = reEngageTime;
		// Each switch gets its own AudioSource, so its sound prints under its own name.
		script.SoundEffect = button.AddComponent<AudioSource>();
	}

	static void Battery(string name)
	{
		GameObject battery = Make(name);
		Make(name + "Bar", battery);
		Make(name + "Light", battery).AddComponent<SpriteRenderer>();
		BatteryIndicatorScript script = battery.AddComponent<BatteryIndicatorScript>();
		script.ChargeSprite = new Sprite("charging");
		script.DischargeSprite = new Sprite("discharging");
		script.WaitingSprite = new Sprite("waiting");
	}

	static void DingleBop(string name)
	{
		GameObject dingleBop = Make(name);
		Make(name + "Base", dingleBop);
		Make(name + "Dial", dingleBop);
		dingleBop.AddComponent<DingleBopScript>();
	}

	static void GameScene()
	{
		GameObject dingleBopStatus = Make("dingleBopStatus");
		LevelGuageWrange levelGauge = dingleBopStatus.AddComponent<LevelGuageWrange>();
		levelGauge.gauge = Make("gauge", dingleBopStatus);
		levelGauge.range = Make("range", dingleBopStatus);
		Battery("batteryA");
		Battery("batteryB");
		GameObject warningLights = Make("warningLights");
		warningLights.AddComponent<SpriteRenderer>();
		warningLights.AddComponent<WarningLightScriipt>().alarm = Sound("alarm");
		GameObject coreGauge = Make("Coregauge");
		Make("CoregaugeFace", coreGauge);
		Make("CoregaugeNeedle", coreGauge);
		coreGauge.AddComponent<CoreGauge>();
		GameObject warningStatus = Make("warningStatus");

		// The widgets that GameBoss does not read.
		GameObject dialPanel = Make("dialPanel");
		Make("dial", dialPanel).AddComponent<DialScript>();
		Make("dialBar", dialPanel);
		GameObject led = Make("led");
		led.AddComponent<SpriteRenderer>();
		LEDscript ledScript = led.AddComponent<LEDscript>();
		ledScript.OnSprite = On;
		ledScript.OffSprite = Off;
		ledScript.IsFlashing = true;
		Light("flashingLight").IsFlashing = true;
		GameObject statusButton = Make("statusButton");
		statusButton.AddComponent<SpriteRenderer>();
		StatusButtons status = statusButton.AddComponent<StatusButtons>();
		status.OnSprite = On;
		status.OffSprite = Off;

		Switch("batteryToggleA", true, true);
		Switch("batteryToggleB", true, true);
		DingleBop("dingleBop1");
		DingleBop("dingleBop2");
		DingleBop("dingleBop3");
		foreach (string name in new[] { "ledVent", "ledBattery", "ledIn1", "ledIn2", "ledIn3", "ledIn4", "ledOut1", "ledOut2", "ledOut3", "ledOut4", "compensatorActive", "compensatorInactive" })
		{
			Light(name);
		}
		Switch("ventButton", false, true, 2);
		Switch("PATGButton", false, false);
		for (int i = 1; i <= 4; i++)
		{
			Switch("toggle" + i, true, false);
		}
		// These carry no script of their own; they matter only through the name lookup below.
		Make("defCamera");
		UIText("TimeEnduredMin");
		UIText("TimeEnduredSec");
		Sound("randomChange");
		Sound("diffIncrease");

		// Added last: the other scripts' Start runs before GameBoss.Start, as the scene's
		// execution order gives in the engine. Each field gets the object named after it.
		GameBoss boss = Make("GameBoss").AddComponent<GameBoss>();
		foreach (FieldInfo field in typeof(GameBoss).GetFields())
		{
			// With no object of the field's name, this gives null: a GameObject field is set to
			// null, while an AudioSource field would throw on GetComponent.
			GameObject named = Engine.sceneObjects.FirstOrDefault(made => made.name == field.Name);
			if (field.FieldType == typeof(GameObject))
			{
				field.SetValue(boss, named);
			}
			else if (field.FieldType == typeof(AudioSource))
			{
				field.SetValue(boss, named.GetComponent<AudioSource>());
			}
			else if (field.FieldType == typeof(Sprite))
			{
				// A fresh blank sprite named after the field, so a sprite shown as diff2 is the
				// field diff2.
				field.SetValue(boss, new Sprite(field.Name));
			}
		}
		// Set only after the loop, since diff1 is filled there.
		warningStatus.AddComponent<SpriteRenderer>().sprite = boss.diff1;
	}
}
