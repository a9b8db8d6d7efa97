/*
 * Moves the goat this script belongs to back and forth across its rock and turns it to face its
 * direction of travel. Start finds this goat's entry in Game's GoatToRock list.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

public class Goat : MonoBehaviour {
    List<GoatToRock> myList;
    GoatToRock MoveTheGOat;
    string Dir;
	// Use this for initialization
	void Start () {
        myList = Game.instance.GetGoatToRockList();
        MoveTheGOat = myList.Where(x => x.Goat == this.gameObject).SingleOrDefault();
        Dir = "L";
	}
	
	// Update is called once per frame
	void Update () {

        // PingPong at speed 0.2 swings between 0 and the sprite width times the x scale, so width
        // 2 and scale 1.5 give 0 to 3, added to the rock's x.
        MoveTheGOat.Goat.transform.position = new Vector2(Mathf.PingPong(Time.time * 0.2f, MoveTheGOat.rocksprite.sprite.bounds.size.x * MoveTheGOat.Rock.transform.localScale.x) + MoveTheGOat.Rock.transform.position.x, MoveTheGOat.Rock.transform.position.y);
        MoveTheGOat.Goat.GetComponent<Animator>().transform.position = new Vector2(MoveTheGOat.Goat.transform.position.x, MoveTheGOat.Goat.transform.position.y);



        float rightBoderRock = MoveTheGOat.Rock.transform.position.x + MoveTheGOat.Rock.GetComponent<SpriteRenderer>().sprite.bounds.size.x * MoveTheGOat.Rock.transform.localScale.x;
        float lefttBoderRock = MoveTheGOat.Rock.transform.position.x;
        float goatPosition = MoveTheGOat.Goat.transform.position.x;
        // The 0.01 margins catch the turning points, since a frame may not land exactly on either
        // end; between them Dir keeps its last value.
        if(goatPosition <= lefttBoderRock + 0.01f)
        {
            Dir = "R";
        }
        else if(goatPosition >= rightBoderRock - 0.01f)
        {
            Dir = "L";
        }

        if(Dir == "R")
        {
            // A -180 degree y rotation mirrors the goat while it moves right.
            MoveTheGOat.Goat.transform.rotation = Quaternion.Euler(0, -180, 0);
        }
        else
        {
            MoveTheGOat.Goat.transform.rotation = Quaternion.Euler(0, 0, 0); 

        }

    }
}
