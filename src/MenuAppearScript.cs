/*
 * Each Escape press flips a flag and applies it to the menu; the first press shows it.
 */
using UnityEngine;

public class MenuAppearScript : MonoBehaviour 
{
	public GameObject menu;
	private bool isShowing = false;

		
	void Update () 
	{

		if(Input.GetKeyDown("escape"))
		{
			isShowing = !(isShowing);
				menu.SetActive(isShowing);
			
		}
	}
	
}
