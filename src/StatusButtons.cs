/*
 * A hover highlight: the sprite turns on while the cursor is over the object and off when the
 * cursor leaves.
 */
using UnityEngine;

public class StatusButtons : MonoBehaviour
{
    //status
    public Sprite OnSprite;
    public Sprite OffSprite;
    public bool IsOn;

    private SpriteRenderer _spriteRenderer;


    // Start is called before the first frame update
    void Start()
    {
        _spriteRenderer = GetComponent<SpriteRenderer>();
    }

    public void changeState(bool newState){
        if(newState != IsOn){
            IsOn = newState;
            _spriteRenderer.sprite = IsOn ? OnSprite : OffSprite;
        }
    }

	void OnMouseOver(){
		changeState(true);
	}

	void OnMouseExit(){
		changeState(false);
	}

    /// <summary>
    /// A click while hovering turns it off, but OnMouseOver runs again each frame and turns it back
    /// on.
    /// </summary>
    void OnMouseDown(){
        changeState(!IsOn);
	}

}
