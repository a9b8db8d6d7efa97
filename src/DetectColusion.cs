/*
 * On each collision, awards one point only on the first contact. By the other object's tag it then
 * sets that object's Animator Colliding flag and tells Game which tag becomes top and which
 * becomes bottom. It also disables the box collider of the other tagged object.
 */
using UnityEngine;

public class DetectColusion : MonoBehaviour
{
    Rigidbody2D[] rigidbodies;
    bool FirstTouch;
    bool Intersection;
    Animator animatorRed, animatorGreen, animator;
    Vector3 LandingPosition;
    GameObject Tacks, Candys;
    float offset;

    // Update is called once per frame
    void Update()
    {

      
    }
    void Start()
    {
        FirstTouch = true;
        // Only the first object with each tag is found, so the disabled collider belongs to that
        // object alone.
        Candys = GameObject.FindGameObjectWithTag("candy");
        Tacks = GameObject.FindGameObjectWithTag("tack");
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        


        animator = coll.gameObject.GetComponent<Animator>();
        if (FirstTouch)
        {
            
            Game.instance.ScoreIncrement(1);
        }
        if (coll.gameObject.tag == "candy")
        {
            

            animatorRed = animator;
            animatorRed.SetBool("Colliding", true);
            Game.instance.SetNewTopBottom("tack", "candy");
            Tacks.GetComponent<BoxCollider2D>().enabled = false;
        }
        else if (coll.gameObject.tag == "tack")
        {
           


            animatorGreen = animator;
            animatorGreen.SetBool("Colliding", true);
            Game.instance.SetNewTopBottom("candy", "tack");
            Candys.GetComponent<BoxCollider2D>().enabled = false;
        }
        // Runs after the tag branches for every collision, including ones with objects tagged
        // neither candy nor tack.
        Game.instance.SetColidingObject();

        FirstTouch = false;

    }


}
