/*
 * A drag-turned knob like DialScript but without drift: within this class its value changes only
 * at Start and while dragging. setValue rotates child 1 from 45 to 315 degrees over the 0..100
 * range.
 */
using UnityEngine;

public class DingleBopScript : MonoBehaviour
{
	[Header("Dial values")]
	[SerializeField]
	[Range(0,100)]
	private float value = 0;
	bool isBeingDragged = false;
	private SpriteRenderer spriteRenderer;
	private Vector2 cursorPoint;
	private GameObject dialRenderer;
	private float bias = 0;
	private int tick = 0;

    // Start is called before the first frame update
    void Start()
    {
		bias = Random.value - .5f;
        dialRenderer = gameObject.transform.GetChild(1).gameObject;
		setValue(value);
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
		// Each pixel of sideways movement changes the value by half a point, and moving right
		// lowers it; cursorPoint is reset afterwards so each frame uses only the new movement.
		setValue(value - direction.x * sensitivity);
		cursorPoint = new Vector2(Input.mousePosition.x,Input.mousePosition.y);
	}

	public float getValue(){
		return value;
	}

	public void setValue(float newValue){
		value = Mathf.Clamp(newValue,0,100);
		dialRenderer.transform.rotation = Quaternion.Euler(0,0,45+value/100 * 270);
	}

    // Update is called once per frame
    void FixedUpdate()
    {
		tick++;
		if(tick > 10){
			tick = 0;
		}
    }
}
