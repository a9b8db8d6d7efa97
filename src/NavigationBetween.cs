/*
 * Sets the animator's PlayCliched flag while the mouse is over this object and loads the Game
 * scene when NavigateToSceene2 is called.
 */
using UnityEngine;

public class NavigationBetween : MonoBehaviour 
{
	public Animator playAnimation;

	void Start () {
	
	}
	

	void Update () 
	{

	}
	public void OnMouseOver()
	{
		playAnimation.SetBool("PlayCliched",true);
	}

	public void OnMouseExit()
	{
		 playAnimation.SetBool("PlayCliched",false);
	}


	public void NavigateToSceene2()
	{
		Application.LoadLevel("Game");
	}

}
