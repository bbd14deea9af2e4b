/*
 * Shows an on or off sprite and can flip itself at a fixed interval; setStatus and changeState
 * swap the sprite only when the state actually changes.
 */
using UnityEngine;

public class ButtonScript : MonoBehaviour
{
	//button
	public Sprite OnSprite;
	public Sprite OffSprite;
	public bool IsFlashing;
	[Range(0,5)]
	public float FlashingRate = 1f;
	private float flashingTicks = 0f;

	public bool IsOn;

	private SpriteRenderer _spriteRenderer;

	// Start is called before the first frame update
	void Start()
	{
		_spriteRenderer = GetComponent<SpriteRenderer>();
		_spriteRenderer.sprite = IsOn ? OnSprite : OffSprite;
	}

	public void changeState(bool newState){
		if(newState != IsOn){
			IsOn = newState;
			_spriteRenderer.sprite = IsOn ? OnSprite : OffSprite;
		}
	}

	public void setStatus(bool on){
		changeState(on);
	}

	void Update()
	{
		// The timer keeps running while IsFlashing is off, so enabling flashing after a pause
		// flips the state on the next frame.
		flashingTicks += Time.deltaTime;
		if(IsFlashing && flashingTicks > FlashingRate){
			changeState(!IsOn);
			flashingTicks = 0;
		}
	}
}
