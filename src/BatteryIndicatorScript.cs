/*
 * Models a battery that charges in state 0 or drains in state 1. Each call to charge or discharge
 * first shows the waiting state 2 for two seconds, and Update then switches to the requested
 * state. The state appears as a sprite on child 1 and the level as the height of child 0.
 */
using UnityEngine;

public class BatteryIndicatorScript : MonoBehaviour
{
	[Range(0f,100f)]
	public float value = 0;
	public int currentState = 0;
	public int nextState = 0;
	public Sprite ChargeSprite;
	public Sprite DischargeSprite;
	public Sprite WaitingSprite;
	private int ticks = 0;
	private float chargeWait = 0f;
	private new SpriteRenderer renderer;
    // Start is called before the first frame update
    void Start()
    {
        renderer = transform.GetChild(1).GetComponent<SpriteRenderer>();
		updateState(currentState);
    }

	void updateUI(){
		// Child 0 shrinks as charge rises: value 100 gives height 0, value 25 gives 30 and value 0
		// gives 40.
		transform.GetChild(0).transform.localScale = new Vector3(25.8f,(1-value/100) * 40,1);
	}

	public void charge(){
		nextState = 0;
		updateState(2);
		chargeWait = 2f;
	}

	public void discharge(){
		nextState = 1;
		updateState(2);
		chargeWait = 2f;
	}

	public bool hasCharge(){
		// This is false during the waiting state, so a battery just switched to discharge gives no
		// charge for two seconds.
		return currentState == 1 && value > 0;
	}
	public void updateState(int state){
		currentState = state;
		switch(currentState){
			case 0:
				renderer.sprite = ChargeSprite;
				break;
			case 1:
				renderer.sprite = DischargeSprite;
				break;
			case 2:
				renderer.sprite = WaitingSprite;
				break;
		}
	}

	public void setValue(float value){
		this.value = Mathf.Clamp(value,0,100);
		updateUI();
	}

    // Update is called once per frame
    void Update()
    {
		ticks++;
		if(ticks > 10){
			ticks = 0;
			if(currentState == 1){ //discharging
				setValue(value - 20 * Time.deltaTime);
			} else if(currentState == 0){ //charging
				setValue(value + 22 * Time.deltaTime);
			}
		}
		if(chargeWait > 0){
			chargeWait = Mathf.Max(0,chargeWait - Time.deltaTime);
			if(chargeWait == 0){
				updateState(nextState);
				updateUI();
			}
		}
    }
}
