/*
 * Places a marker on a horizontal gauge for a value in 0..1 and draws an acceptable band whose
 * center is clamped so the band stays on the scale.
 */
using UnityEngine;

public class LevelGuageWrange : MonoBehaviour
{
	public GameObject gauge;
	public GameObject range;
	public float rangeVal = .1f;
	private int ticks = 0;
	public float accpValue = 0;
	private bool bounce = false;
	private bool bounce2 = false;
	private float value = 0;

	void Start(){
		setRange(accpValue,rangeVal);
		setValue(value);
	}

	public void setValue(float newValue){
		value = Mathf.Clamp01(newValue);
		gauge.transform.localPosition = new Vector3(calcPos(value),0,1);
	}

	private float calcPos(float v){
		return .25f + v * 3.52f;
	}

	public void setRange(float accpValue, float range){
		this.range.transform.localScale = new Vector3(range*12,1,1);
		// Example: center 0.9 with width 0.3 is clamped to 0.85, giving the x position 0.25 + 0.85
		// * 3.52 = 3.242.
		this.range.transform.localPosition = new Vector3(calcPos(Mathf.Clamp(accpValue,range/2,1-range/2)),0,1);
	}

	void Update(){
		ticks++;
		if(ticks > 10){
			ticks = 0;
			if(accpValue == 0 || accpValue == 1){
				bounce = !bounce;
			}
			if(value == 0 || value == 1){
				bounce2 = !bounce2;
			}
		}
	}
}
