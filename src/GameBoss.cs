/*
 * Runs the main game loop. Each fixed step it reads the panel controls and folds their states
 * through a small tree of LNode objects into a root score in 0..1. currentStabilization then moves
 * by that score's distance from 0.5 and drives the core gauge, camera shake and alarm lights; the
 * run ends and the elapsed time is saved when it reaches 0 or 1. One tick counter fires random
 * disturbances for the player to undo, and a second one shortens the gap between them over time.
 * LNode trees are pull-based: getOutput on the root recomputes every node beneath it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameBoss : MonoBehaviour
{
	int ticks = 0;
	/// <summary>
	/// The difficulty increase fires on the 801st fixed step after the previous one.
	/// </summary>
	int maxDifficultyTicks = 800;
	int diffTicks = 0;
	//leds
	int ticksTilRandomEvent = 240;
	public GameObject dingleBopStatus;
	public GameObject batteryA;
	public GameObject batteryB;
	public GameObject batteryToggleA;
	public GameObject batteryToggleB;
	public GameObject warningLights;
	public GameObject dingleBop1;
	public GameObject dingleBop2;
	public GameObject dingleBop3;
	public GameObject ledVent;
	public GameObject ledBattery;
	public GameObject ventButton;
	public GameObject PATGButton;
	public GameObject defCamera;
	public GameObject Coregauge;
	public GameObject TimeEnduredMin;
	public GameObject TimeEnduredSec;
	private LNodeInvert gateStatus;
	//led sequencer
	public GameObject ledIn1;
	public GameObject ledIn2;
	public GameObject ledIn3;
	public GameObject ledIn4;
	public GameObject toggle1;
	public GameObject toggle2;
	public GameObject toggle3;
	public GameObject toggle4;
	public GameObject ledOut1;
	public GameObject ledOut2;
	public GameObject ledOut3;
	public GameObject ledOut4;
	//compensator
	public GameObject compensatorActive;
	public GameObject compensatorInactive;
	//controls stabilization
	public GameObject warningStatus;
	//meh logic builder
	private LNodeSummation stabilityOutput;
	private LNodeSummation dinglebopSummation;
	[Range(0,100)]
	public float Chaos;
	/// <summary>
	/// Starts centered at 0.5; FixedUpdate moves it each step and ends the run at 0 or 1.
	/// </summary>
	private float currentStabilization = .5f;
	//diff stuff
	public Sprite diff1;
	public Sprite diff2;
	public Sprite diff3;
	public Sprite diff4;
	public Sprite diff5;
	public AudioSource randomChange;
	public AudioSource diffIncrease;
	private void Start(){
		setupChain();
		updateLEDs();
	}
	/// <summary>
	/// Moves the dinglebop target to a random point in 0..1, both in the range node and on the
	/// status gauge, so knob settings that matched before now push stability off center.
	/// </summary>
	void changeDinglebopRange(){
		float newRange = UnityEngine.Random.value;
		dinglebopRange.setVal(new LNodeConstant(newRange));
		dingleBopStatus.GetComponentInChildren<LevelGuageWrange>().setRange(newRange,.3f);
	}

	float t;

	private LNodeRange dinglebopRange;
	/// <summary>
	/// The root is an equal-weight mean of three gates. Each gate reads an LED through an inverter:
	/// a lit LED gives 0, so the gate returns its fixed fail value, and a dark LED lets the gate
	/// pass its source through. With every LED dark and the knobs on target, the root is (0.5 + 0.5
	/// + 0.5) / 3 = 0.5 and stabilization holds still.
	/// </summary>
	private void setupChain(){
		stabilityOutput = new LNodeSummation();

		//dinglebop chain thing
		dinglebopSummation = new LNodeSummation();
		// Knob weights are 3, 1 and 2: knob values 60, 30 and 90 give (1.8 + 0.3 + 1.8) / 6 =
		// 0.65.
		dinglebopSummation.AddNode(new LNodeDingleBopExtract(dingleBop1.GetComponentInChildren<DingleBopScript>()),3);
		dinglebopSummation.AddNode(new LNodeDingleBopExtract(dingleBop2.GetComponentInChildren<DingleBopScript>()),1);
		dinglebopSummation.AddNode(new LNodeDingleBopExtract(dingleBop3.GetComponentInChildren<DingleBopScript>()),2);
		// The range node outputs target minus knob mean plus 0.5. At target 0.5 and mean 0.65 it
		// gives 0.35 and pulls stability down, while a mean below the target pushes it up.
		dinglebopRange = new LNodeRange(new LNodeConstant(.5f),new LNodeConstant(.1f),dinglebopSummation);
		dingleBopStatus.GetComponentInChildren<LevelGuageWrange>().setRange(.5f,.3f);
		LNodeGate dinglebopGate = new LNodeGate(
			new LNodeInvert(new LLEDStatus(ledVent.GetComponentInChildren<ButtonScript>())),
			dinglebopRange,
			new LNodeConstant(0.2f));
		// A lit vent LED replaces the knob term with 0.2.
		stabilityOutput.AddNode(dinglebopGate);

		//battery chain thing
		gateStatus = new LNodeInvert(new LLEDStatus(ledBattery.GetComponentInChildren<ButtonScript>()));
		LNodeGate batteryGate = new LNodeGate(
				gateStatus,
				new LNodeConstant(.5f),
				new LNodeConstant(0.1f));
		// A lit battery LED scores 0.1 here, against 0.5 when it is dark.
		stabilityOutput.AddNode(batteryGate);

		//compensator chain thing
		gateStatus = new LNodeInvert(new LLEDStatus(compensatorInactive.GetComponentInChildren<ButtonScript>()));
		LNodeGate compGate = new LNodeGate(
				gateStatus,
				new LNodeConstant(.5f),
				new LNodeConstant(0.1f));
		// A lit compensator-inactive LED scores 0.1 here, against 0.5 when it is dark.
		stabilityOutput.AddNode(compGate);
	}

	void Update(){
	}

	void turnPATGon(){
		PATGButton.GetComponentInChildren<GenericTestButtonScript>().toggleOn();
	}
	void turnVentLedOn(){
		ledVent.GetComponentInChildren<ButtonScript>().setStatus(true);
	}

	/// <summary>
	/// TimeSpan.Minutes and Seconds are components of the span, so after an hour the minute display
	/// starts again from 00.
	/// </summary>
	private void updateTimeCounter(float time){
		System.TimeSpan elapsed = System.TimeSpan.FromSeconds(time);
		TimeEnduredMin.GetComponent<Text>().text = string.Format("{0:D2}",elapsed.Minutes);
		TimeEnduredSec.GetComponent<Text>().text = string.Format("{0:D2}",elapsed.Seconds);
	}

	public void randomizeLEDs(){
		ledIn1.GetComponentInChildren<ButtonScript>().setStatus(UnityEngine.Random.value > .5f);
		ledIn2.GetComponentInChildren<ButtonScript>().setStatus(UnityEngine.Random.value > .5f);
		ledIn3.GetComponentInChildren<ButtonScript>().setStatus(UnityEngine.Random.value > .5f);
		ledIn4.GetComponentInChildren<ButtonScript>().setStatus(UnityEngine.Random.value > .5f);
        checkLEDAndUpdate();
	}

	/// <summary>
	/// Copies the four toggles onto the output LEDs, then checks them against the input LEDs that
	/// randomizeLEDs scrambles.
	/// </summary>
	public void updateLEDs(){
		ledOut1.GetComponentInChildren<ButtonScript>().setStatus(toggle1.GetComponentInChildren<GenericTestButtonScript>().IsOn);
		ledOut2.GetComponentInChildren<ButtonScript>().setStatus(toggle2.GetComponentInChildren<GenericTestButtonScript>().IsOn);
		ledOut3.GetComponentInChildren<ButtonScript>().setStatus(toggle3.GetComponentInChildren<GenericTestButtonScript>().IsOn);
		ledOut4.GetComponentInChildren<ButtonScript>().setStatus(toggle4.GetComponentInChildren<GenericTestButtonScript>().IsOn);
        checkLEDAndUpdate();
	}

	bool checkLEDs(){
		if(ledOut1.GetComponentInChildren<ButtonScript>().IsOn != ledIn1.GetComponentInChildren<ButtonScript>().IsOn){
				return false;
			}
		if(ledOut2.GetComponentInChildren<ButtonScript>().IsOn != ledIn2.GetComponentInChildren<ButtonScript>().IsOn){
			return false;
		}
			if(ledOut3.GetComponentInChildren<ButtonScript>().IsOn != ledIn3.GetComponentInChildren<ButtonScript>().IsOn){
				return false;
			}
			if(ledOut4.GetComponentInChildren<ButtonScript>().IsOn != ledIn4.GetComponentInChildren<ButtonScript>().IsOn){
				return false;
			}
		return true;
	}

    /// <summary>
    /// The compensator counts as active only when all four output LEDs match their input LEDs; any
    /// mismatch lights the inactive LED, which the third gate turns into a 0.1 score.
    /// </summary>
    void checkLEDAndUpdate(){
        if(checkLEDs()){
			compensatorActive.GetComponentInChildren<ButtonScript>().setStatus(true);
			compensatorInactive.GetComponentInChildren<ButtonScript>().setStatus(false);
		} else {
			compensatorActive.GetComponentInChildren<ButtonScript>().setStatus(false);
			compensatorInactive.GetComponentInChildren<ButtonScript>().setStatus(true);
		}
    }

	//diff stuffs
	private void increaseDifficulty(){
		// The random-event gap drops by 40 ticks per call, from 240 down to a floor of 50: 200,
		// 160, 120, 80, then 40 clamps to 50. 160 changes no sprite, and once the gap is 50 each
		// later call sets diff5 again and plays the sound.
		ticksTilRandomEvent = Mathf.Clamp(ticksTilRandomEvent - 40,50,20000);
		Debug.Log("Difficulty is now " + ticksTilRandomEvent);
		diffIncrease.Play();
		if(ticksTilRandomEvent == 200){
			warningStatus.GetComponent<SpriteRenderer>().sprite = diff2;
		}
		if(ticksTilRandomEvent == 120){
			warningStatus.GetComponent<SpriteRenderer>().sprite = diff3;
		}
		if(ticksTilRandomEvent == 80){
			warningStatus.GetComponent<SpriteRenderer>().sprite = diff4;
		}
		if(ticksTilRandomEvent == 50){
			warningStatus.GetComponent<SpriteRenderer>().sprite = diff5;
		}
	}

	void FixedUpdate(){
		if(stabilityOutput == null){
			setupChain();
		}
		t += Time.deltaTime;
		updateTimeCounter(t);
		//stuffs
		dingleBopStatus.GetComponent<LevelGuageWrange>().setValue(dinglebopSummation.getOutput());
		// Stability moves by 0.005 times the root's distance from 0.5 each step. With every LED
		// lit the root is (0.2 + 0.1 + 0.1) / 3 ≈ 0.133, so stabilization falls about 0.0018 per
		// step and goes from 0.5 to 0 in about 273 steps.
		float autoDelta = (stabilityOutput.getOutput() - 0.5f);
		currentStabilization = Mathf.Clamp01(currentStabilization + autoDelta * 0.005f);
		// The alarm covers both sides: below 0.3 or above 0.7.
		warningLights.GetComponent<WarningLightScriipt>().IsFlickering = Mathf.Abs(currentStabilization - .5f) > .2f;
		// Shake equals 2 * |0.5 - s|^3: 0 at the center, 0.016 at s = 0.3 and 0.25 at either end.
		// The camera is offset by a random amount up to that on both axes.
		float shake = Mathf.Pow(Mathf.Abs(1 - currentStabilization - .5f),3)*4 * .5f;
		defCamera.transform.position = new Vector3(Random.value * shake,Random.value * shake,1);

		//CoreStuff
		Coregauge.GetComponent<CoreGauge>().setValue(currentStabilization * 100);
		// Clamp01 lands exactly on 0 or 1 once a step would overshoot, so these equality checks do
		// trigger; the elapsed seconds are saved for the game-over screen.
		if(currentStabilization == 0 || currentStabilization == 1){
			//game over
			PlayerPrefs.SetFloat("score",t);
			SceneManager.LoadScene("GameOver");
		}

		//battery stuffs
		if(batteryA.GetComponent<BatteryIndicatorScript>().hasCharge() || batteryB.GetComponent<BatteryIndicatorScript>().hasCharge()){
			ledBattery.GetComponentInChildren<ButtonScript>().setStatus(false);
		} else {
			ledBattery.GetComponentInChildren<ButtonScript>().setStatus(true);
		}

		//chance stuffs
		if(ventButton.GetComponentInChildren<GenericTestButtonScript>().stateChanged() && ledVent.GetComponentInChildren<ButtonScript>().IsOn){
			ledVent.GetComponentInChildren<ButtonScript>().setStatus(false);
		}

		//battery stuffs
		if(batteryToggleA.GetComponentInChildren<GenericTestButtonScript>().stateChanged()){
			if(batteryToggleA.GetComponentInChildren<GenericTestButtonScript>().IsOn){
				batteryA.GetComponent<BatteryIndicatorScript>().charge();
			} else {
				batteryA.GetComponent<BatteryIndicatorScript>().discharge();
			} 
		}
		if(batteryToggleB.GetComponentInChildren<GenericTestButtonScript>().stateChanged()){
			if(batteryToggleB.GetComponentInChildren<GenericTestButtonScript>().IsOn){
				batteryB.GetComponent<BatteryIndicatorScript>().charge();
			} else {
				batteryB.GetComponent<BatteryIndicatorScript>().discharge();
			} 
		}

		// The || chain stops at the first changed toggle, so the flags of later toggles stay set
		// and trigger another updateLEDs on the next step.
		if(toggle1.GetComponentInChildren<GenericTestButtonScript>().stateChanged()
		|| toggle2.GetComponentInChildren<GenericTestButtonScript>().stateChanged()
		|| toggle3.GetComponentInChildren<GenericTestButtonScript>().stateChanged()
		|| toggle4.GetComponentInChildren<GenericTestButtonScript>().stateChanged()){
			updateLEDs();
		}

		ticks++;
		// With the starting gap of 240, an event fires every 241 steps. Random.Range with integer
		// bounds excludes the upper bound, so it returns 0 to 3 and each of the four disturbances
		// is equally likely.
		if(ticks > ticksTilRandomEvent){
			Debug.Log("Random event");
			randomChange.Play();
			switch(UnityEngine.Random.Range(0,4)){
				case 0:
				turnPATGon();
				break;
				case 1:
				turnVentLedOn();
				break;
				case 2:
				changeDinglebopRange();
				break;
				case 3:
				randomizeLEDs();
				break;
			}
			ticks = 0;
		}
		diffTicks++;
		if(diffTicks > maxDifficultyTicks){
			increaseDifficulty();
			diffTicks = 0;
		}
	}
}

//light injection node
public class LLEDStatus : LNode{
	private ButtonScript buttonScript;
	public LLEDStatus(ButtonScript buttonScript){
		this.buttonScript = buttonScript;
	}
	public override float getOutput()
	{
		// A missing button counts as lit, which through the inverters makes the gate fall back to
		// its fail value.
		return buttonScript == null ? 1 : (buttonScript.IsOn ? 1 : 0);
	}
}

//logic nodes
public abstract class LNode{
	public abstract float getOutput();
}

//is constant value so we have less if(null) statements
public class LNodeConstant : LNode{
	public LNodeConstant(float newValue){
		value = newValue;
	}
	public override float getOutput()
	{
		return value;
	}
	private float value;
}

//collects weighted summation of nodes
public class LNodeSummation : LNode{
	private System.Collections.Generic.List<LNode> inputs = new System.Collections.Generic.List<LNode>();
	private System.Collections.Generic.List<float> weights = new System.Collections.Generic.List<float>();
	public LNodeSummation(){}
	public void AddNode(LNode node){
		inputs.Add(node);
		weights.Add(1);
	}
	public void AddNode(LNode node, float weight){
		inputs.Add(node);
		weights.Add(weight);
	}
	public override float getOutput()
	{
		float sum = 0;
		float divider = 0;
        for(int i = 0; i < inputs.Count; i++){
			sum = sum + inputs[i].getOutput() * weights[i];
			divider = divider + weights[i];
		}
		// The result is a weighted mean: the sum of each output times its weight, divided by the
		// sum of the weights.
		sum = sum / divider; //for not resulting in over values
		
		return Mathf.Clamp01(sum);
	}
}

//extracts values from dingleboop
public class LNodeDingleBopExtract : LNode{
	private DingleBopScript dinglebop;
	public LNodeDingleBopExtract(DingleBopScript dinglebop){
		this.dinglebop = dinglebop;
	}
	public override float getOutput()
	{
		if(dinglebop != null){
			// Scales the knob's 0..100 value to 0..1.
			return dinglebop.getValue()/100;
		}
        return 0;
	}
}

//returns parent node if true
public class LNodeGate : LNode{
	private LNode parent;
	private LNode gate;
	private LNode failValue;
	public LNodeGate(LNode gate, LNode parent){
		this.gate = gate;
		this.parent = parent;
	}
	public LNodeGate(LNode gate, LNode parent, LNode failValue){
		this.gate = gate;
		this.parent = parent;
		this.failValue = failValue;
	}
	public override float getOutput()
	{
		// The gate output is compared exactly to 0, so with an LED input of 0 or 1 the gate
		// returns either the fail value or the parent unchanged.
		if(failValue != null && gate.getOutput() == 0){
			return failValue.getOutput();
		}
		return gate.getOutput() * parent.getOutput();
	}
}

//inverts node
public class LNodeInvert : LNode{
	private LNode node;
	public LNodeInvert(LNode node){
		this.node = node;
	}
	public override float getOutput()
	{
		return 1-node.getOutput();
	}
}

// creates range node
public class LNodeRange : LNode{
	private LNode parent;
	private LNode val;
	private LNode range;
	public LNodeRange(LNode val, LNode range, LNode parent){
		this.val = val;
		this.range = range;
		this.parent = parent;
	}
	public override float getOutput(){
		// The output is 0.5 when parent equals val. It falls toward 0 as parent rises above val
		// and climbs toward 1 as parent drops below it.
		return Mathf.Clamp01(val.getOutput() - parent.getOutput() + .5f);
	}

    /// <summary>
    /// Lets the target change at run time, as changeDinglebopRange does.
    /// </summary>
    internal void setVal(LNode node)
    {
        val = node;
    }
}
