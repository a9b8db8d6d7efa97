/*
 * Each physics step copies Game's current run score into a text label.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainScore : MonoBehaviour 
{
	
	public Text GuiLastScore;
	void Start () 
	{
		
	}
	
	void FixedUpdate () 
	{
		GuiLastScore.text = Game.instance.CurrentResult().ToString();
	}
}
