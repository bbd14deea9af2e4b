using UnityEngine;

/// <summary>
/// Needle gauge for a 0..100 value; Value starts at 50 in Start.
/// </summary>
public class CoreGauge : MonoBehaviour
{
	private GameObject needle;

    // Start is called before the first frame update
    void Start()
    {
        needle = gameObject.transform.GetChild(1).gameObject;
		Value = 50f;
    }

	public void setValue(float newValue){
		Value = Mathf.Clamp(newValue,0,100);
		updateUI();
	}

	private void updateUI(){
		// Sweeps 270 degrees: 0 gives 135, 50 gives 0, 100 gives -135.
		needle.transform.rotation = Quaternion.Euler(0,0,135-Value/100 * 270);
	}

    // Update is called once per frame
    void FixedUpdate()
    {
		tickTime += Time.deltaTime;
		if(tickTime > 1){
			direction = Random.value > .5;
			tickTime = 0;
		}
		shake();
	}

	private void shake(){
		// The result is discarded, so this has no effect.
		Mathf.Pow(Mathf.Abs((Value-50)/100),3);
	}

	public float Value;
	bool direction = false;
	float tickTime = 0;
}
