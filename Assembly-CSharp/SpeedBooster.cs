/*
 * Trigger that sets static flags when an object tagged TruckCollider enters: SpdBster every time,
 * and RoollerStnt as well when this object is tagged Roller.
 */
using UnityEngine;

public class SpeedBooster : MonoBehaviour 
{
	public static bool SpdBster = false;
	public static bool RoollerStnt = false;
	
	AudioClip impact;
	AudioSource audio;
	
	GameObject Target;
	float dist;
	
	void Start () 
	{
		audio = gameObject.AddComponent<AudioSource>();
		impact = Resources.Load("SpeedBooster") as AudioClip;
	}
	
	void Update () 
	{
		
	}
	
	void  OnTriggerEnter (Collider OtherObj ) 
	{
		if (OtherObj.tag == "TruckCollider" )
		{
			if (transform.tag == "Roller" )
			{
				RoollerStnt = true;
			}
			
			SpdBster = true;
		}
	}
}
