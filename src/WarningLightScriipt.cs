/*
 * While IsFlickering is set, pulses a red overlay between alpha 0.16 and 0.32 on unscaled time and
 * loops the alarm; otherwise it hides the overlay and stops the alarm.
 */
using UnityEngine;

public class WarningLightScriipt : MonoBehaviour
{
	public bool IsFlickering;
	private float flicker = 0;
	public AudioSource alarm;

	void Update(){
		flicker = (IsFlickering ? 1 : 0) * ((Mathf.Sin(Time.realtimeSinceStartup * 15)+.5f)*.08f + .2f);
		GetComponent<SpriteRenderer>().color = new Color(1,0,0,flicker);
		if(IsFlickering){
			if(!alarm.isPlaying){
				alarm.loop = true;
				alarm.Play();
			}
		}
		if(!IsFlickering && alarm.isPlaying){
			alarm.Stop();
		}
	}
}
