/*
 * A knob the player turns by dragging the mouse sideways. Between drags it wanders randomly with a
 * drift of its own. Each value update rotates the knob and resizes a sibling bar.
 */
using UnityEngine;

public class DialScript : MonoBehaviour
{
	static readonly float maxValue = 100f;
	[Header("Dial values")]
	[SerializeField]
	[Range(0f,100f)]
	private float value = 0;
	bool isBeingDragged = false;
	private SpriteRenderer spriteRenderer;
	private Vector2 cursorPoint;
	private float bias = 0;
	private int tick = 0;

    // Start is called before the first frame update
    void Start()
    {
		// bias lies in [-0.5, 0.5) and stays fixed, so with bias 0.2 each drift step in
		// FixedUpdate lies in [-0.9, 2.1) and averages +0.6.
		bias = Random.value - .5f;
		setValue(value);
    }

    // Update is called once per frame
    void Update()
    {
    }

	void OnMouseDown(){
		isBeingDragged = true;
		cursorPoint = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
	}

    void OnMouseUp()
    {
		isBeingDragged = false;
    }

	void OnMouseDrag()
	{
		Vector2 direction = new Vector2(Input.mousePosition.x,Input.mousePosition.y) - cursorPoint;
		float sensitivity = .5f;
		// Moving the cursor right lowers the value: 10 pixels right subtracts 5.
		setValue(value - direction.x * sensitivity);
		cursorPoint = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
	}

	public float getValue(){
		return value;
	}

	public void setValue(float newValue){
		value = Mathf.Clamp(newValue,0,maxValue);
		// Value 0 maps to 45 degrees and 100 maps to 315, a 270-degree sweep; the parent's child 1
		// narrows to width 0 at full value.
		transform.rotation = Quaternion.Euler(0,0,45+value/maxValue * 270);
		transform.parent.GetChild(1).transform.localScale = new Vector3(1-value/maxValue,1,1);
	}

    // Update is called once per frame
    void FixedUpdate()
    {
		tick++;
		if(tick > 10){
			tick = 0;
			if(!isBeingDragged){
				setValue(value + (Random.value-.5f + bias) * 3);
			}
		}
    }
}
