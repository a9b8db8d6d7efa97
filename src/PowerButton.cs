/*
 * A press starts a swing through Game and ignores further presses for two seconds, until the
 * coroutine clears CoroutineRunning. At start the button shows a random one of the first four
 * BackgroundImage sprites, so that folder needs at least four.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PowerButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	bool CoroutineRunning;
	Sprite[] BImage;

	// Use this for initialization
	void Start () 
	{
		CoroutineRunning = false;
		BImage = Resources.LoadAll<Sprite>("BackgroundImage");
		GetComponent<Image>().sprite = BImage[Random.Range(0,4)];
	}
	
	public void OnPointerUp(UnityEngine.EventSystems.PointerEventData eventData)
	{
	}
	public void OnPointerDown(UnityEngine.EventSystems.PointerEventData eventData)
	{
		if(!CoroutineRunning)
		{
			CoroutineRunning = true;
			StartCoroutine(BlockScreenClick(2.0f));
		}
	}

	IEnumerator BlockScreenClick(float delay)
	{        
		Game.instance.RealiceSwing();
		yield return new WaitForSeconds(delay);

		CoroutineRunning = false;
		}
}
