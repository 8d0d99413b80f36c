/*
 * When the object named FPS enters the trigger, starts a fade out, then loads the next scene by
 * build index once the fade is solid.
 */
using UnityEngine;


public class changeLevel : MonoBehaviour {
	FadeInOut fade;
	public bool loading_next;

	void Start()
	{
		fade = FindObjectOfType(typeof (FadeInOut)) as FadeInOut;
	}
	
	//change the current Level
	void OnTriggerEnter (Collider c)
	{
		if(c.name == "FPS")
		{
			loading_next = true;
			fade.fade_out = true;
		}
	}
	

	void Update () 
	{

		if(loading_next)
		{
			if(fade.Solid())
			{
				Application.LoadLevel (Application.loadedLevel+1);
			}
		}
	}
}
