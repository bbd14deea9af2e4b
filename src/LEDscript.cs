/*
 * An LED sprite that can blink by flipping its state every FlashingRate seconds.
 */
using UnityEngine;

[RequireComponent(typeof(SpriteRenderer))]
public class LEDscript : MonoBehaviour
{
    //led
    public Sprite OnSprite;
    public Sprite OffSprite;
    public bool IsOn;
    public bool IsFlashing;
	[Range(0,5)]
    public float FlashingRate = 1f;
    private float flashingTicks = 0f;

    private SpriteRenderer _spriteRenderer;

    // Start is called before the first frame update
    void Start()
    {
        // The initial sprite is not set here, so the one assigned in the scene stays until IsOn
        // first changes.
        _spriteRenderer = GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        flashingTicks += Time.deltaTime;
        if(IsFlashing && flashingTicks > FlashingRate){
            changeState(!IsOn);
            flashingTicks = 0;
        }
    }

    public void changeState(bool newState){
        if(newState != IsOn){
            IsOn = newState;
            _spriteRenderer.sprite = IsOn ? OnSprite : OffSprite;
        }
    }

}
