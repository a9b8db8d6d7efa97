/*
 * Puts goats on some scene rocks at start and hands the goat-rock pairs to Game. The first
 * pGoatAmount + 1 rocks found are skipped (with pGoatAmount 2, the fourth onward qualifies), and
 * each later rock gets a goat with chance 3 in 9.
 */
using UnityEngine;
using System.Collections.Generic;

public class Goats : MonoBehaviour 
{
	public int pGoatAmount;
	private int pGoatAmountLocal;
	public GameObject pRefubGoat;
	private string Dir;
	private List<GoatToRock> myList = new List<GoatToRock>();

	void Start () 
	{
		pGoatAmountLocal = 0;
		GameObject[] rocks = GameObject.FindGameObjectsWithTag("Rocks");
		
		foreach (GameObject rock in rocks)
		{	
			if(pGoatAmountLocal > pGoatAmount)
			{
				int myGenerateGoat = Random.Range(1,10);
				if(myGenerateGoat == 2 || myGenerateGoat == 3 || myGenerateGoat == 4)
				{

				myList.Add(new GoatToRock(
									(GameObject)Instantiate(pRefubGoat,
									new Vector2(rock.gameObject.transform.position.x +
									rock.gameObject.GetComponent<SpriteRenderer>().sprite.bounds.extents.x,
									rock.gameObject.transform.position.y +
									rock.gameObject.GetComponent<SpriteRenderer>().sprite.bounds.extents.y), Quaternion.identity),rock));
				}
			}
			pGoatAmountLocal ++;
		}

		Game.instance.SetGoatToRockList(myList);
	}
}
