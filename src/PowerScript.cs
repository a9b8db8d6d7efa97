/*
 * A press-and-hold button: while it is held, a counter steps through the PowerSprite frames, and
 * releasing it calls Game.RealiceSwing without passing the counter on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PowerScript : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	private bool pressing;
	public Button myButton;
	Sprite[] sprites;
	private int power;
	private int spriteIndex;
	private ColorBlock colorblock;

	// Use this for initialization
	void Start () 
	{
		sprites = Resources.LoadAll<Sprite>("PowerSprite");
		myButton.GetComponentInChildren<Text>().text = "Swing";
	}	
	void Update () { 
	
	}

	void OnGUI () 
	{
		if(pressing)
		{      
			// OnGUI can run several times a frame, so power grows per GUI event: power 57 shows
			// frame 5, and at 1100 it wraps to 0 and the Swing label returns.
			power++;
			
			spriteIndex = power / 10;

			if(power < 1100)
			{
				if(spriteIndex < sprites.Length)
					myButton.image.overrideSprite = sprites[spriteIndex];

				myButton.GetComponentInChildren<Text>().text = string.Empty;
			}
			else
			{
				power = 0;
				myButton.image.overrideSprite = sprites[0];
				myButton.GetComponentInChildren<Text>().text = "Swing";
			}
		}
		else
		{
			power = 0;
			myButton.image.overrideSprite = sprites[0];
		}
	}

	public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
	{
		pressing = true;
	}

	public void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
	{
		pressing = false;
		Game.instance.RealiceSwing();
	}


}
