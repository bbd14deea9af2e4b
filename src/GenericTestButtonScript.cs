/*
 * A clickable switch that flags each state change for one reader and plays a sound. Non-toggle
 * buttons can only be clicked off, and a nonzero ReEngageTime turns a button back on after it has
 * been off for that many seconds.
 */
using UnityEngine;

public class GenericTestButtonScript : MonoBehaviour
{
    //toggle
    public bool IsToggle = true;

    public Sprite OnSprite;
    public Sprite OffSprite;
    public bool IsOn;
    public float ReEngageTime;
    private float offTimer;
    private bool stateHasChanged;

    private SpriteRenderer _spriteRenderer;
    public AudioSource SoundEffect;


    // Start is called before the first frame update
    void Start()
    {
        _spriteRenderer = GetComponent<SpriteRenderer>();
        _spriteRenderer.sprite = IsOn ? OnSprite : OffSprite;
    }

	public void toggleOn(){
		changeState(true);
	}

    public void changeState(bool newState){
        if(newState != IsOn){
            IsOn = newState;
            _spriteRenderer.sprite = IsOn ? OnSprite : OffSprite;
            stateHasChanged = true;
			SoundEffect.Play();
        }
    }

    /// <summary>
    /// Reading clears the flag, so each change is reported only to the first caller after it.
    /// </summary>
    public bool stateChanged(){
        bool changed = stateHasChanged;
        stateHasChanged = false;
        return changed;
    }

	void OnMouseDown(){
		if(IsToggle || IsOn){
			changeState(!IsOn);
		}
	}

	void FixedUpdate(){
		if(ReEngageTime != 0 && !IsOn){
			offTimer += Time.deltaTime;
			if(offTimer > ReEngageTime){
				offTimer = 0;
				changeState(!IsOn);
			}
		}
	}
}
