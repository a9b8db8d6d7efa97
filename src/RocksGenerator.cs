using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class RocksGenerator : MonoBehaviour {
	public int min_AmountOfRocksDificultyRange;
	public int max_AmountOfRocksDificultyRange;
	public GameObject pRefub;
	public GameObject pBackGround;
	float nextRockY;
	int rocksMade;
	private bool rotateRock;

	// Use this for initialization
	void Start () 
	{	
		nextRockY = 0;
		GameObject[] rocks = GameObject.FindGameObjectsWithTag("Rocks");
		foreach (GameObject rock in rocks)
		{	
			// Half the height times two is the full height. nextRockY starts above the stack of rocks
			// already in the scene.
			nextRockY += rock.GetComponent<SpriteRenderer>().sprite.bounds.size.y / 2 * 2;
				
		}
		// Pulls the first generated rock down 1.5 units, closer to the existing stack.
		nextRockY = nextRockY - 1.5f;
		rocksMade = 0;
		rotateRock = false;
		// Three stages continue from the same nextRockY, each with smaller rocks higher up.
		GenerateGameRocksForStage(1);
		GenerateGameRocksForStage(0.8f);
		GenerateGameRocksForStage(0.7f);
		// Scaling is done on the prefab itself, so it is put back to full size afterward.
		pRefub.transform.localScale = new Vector2(1,1);
	}

	public void GenerateGameRocksForStage(float scale)
	{
		
		// The integer max is exclusive, so this gives min to max-1 rocks.
		int amount = Random.Range(min_AmountOfRocksDificultyRange,max_AmountOfRocksDificultyRange);//Amount of rocks
		List<Vector2> myListOfVectors = new List<Vector2>();
		pRefub.transform.localScale = new Vector2(scale,scale);//scale of rock
		for(int i = 0; i < amount; i++ )
		{
			// Sprite bounds ignore the prefab scale, so the margins use the unscaled width. That
			// is 1.3 widths from the left edge and 2.6 from the right.
			float screenPosX1 = (pBackGround.transform.position.x -(pBackGround.GetComponent<SpriteRenderer>().sprite.bounds.size.x / 2)) + 1.3f * ((pRefub.GetComponent<SpriteRenderer>().sprite.bounds.size.x));//min position
			float screenPosX2 = (pBackGround.transform.position.x +(pBackGround.GetComponent<SpriteRenderer>().sprite.bounds.size.x / 2)) - 1.3f * ((pRefub.GetComponent<SpriteRenderer>().sprite.bounds.size.x) * 2);//max position

			myListOfVectors.Add(new Vector2(Random.Range(screenPosX1,screenPosX2),nextRockY));

			
			// The gap scales with the stage, e.g. height 2 at scale 0.8 steps 2.72 units.
			nextRockY += pRefub.GetComponent<SpriteRenderer>().sprite.bounds.size.y * scale * 1.7f;//How to idstant rocks

			rocksMade++;
		}
		
		foreach(Vector2 vector in myListOfVectors)
			Instantiate(pRefub, new Vector2(vector.x, vector.y), Quaternion.Euler(0, 0, 0));
	}
	
}
