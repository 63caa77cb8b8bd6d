using UnityEngine;


public class solvedanimation : MonoBehaviour {
	public static solvedanimation SP;
	// Use this for initialization
	void Awake () 
	{
		SP = this;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public void SolvedAnimation () 
	{
		// Plays the default clip of the attached Animation component.
		animation.Play();
	}
}
