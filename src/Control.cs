/*
 * On each physics step, pushes the current Bottom body from Game.instance with 10 units of force
 * along its local x axis, in the direction it already moves.
 */
using UnityEngine;

public class Control : MonoBehaviour
{
    GameObject Bottom;


    Rigidbody2D rb;

    // Use this for initialization
    void Start()
    {
        Bottom = Game.instance.RetriveBottom();

        rb = Bottom.GetComponent<Rigidbody2D>();
    }

    void FixedUpdate()
    {
     
        // Bottom can be swapped during play, so it and its Rigidbody2D are re-fetched whenever
        // Game returns another object.
        if (Bottom != Game.instance.RetriveBottom())
        {
         
            Bottom = Game.instance.RetriveBottom();
            rb = Bottom.GetComponent<Rigidbody2D>();

        }
        // Zero local x velocity counts as rightward.
        if (Bottom.transform.InverseTransformDirection(rb.velocity).x >= 0)
        {
            rb.AddRelativeForce(Vector2.right * 10f);
        }
        else
        {
            rb.AddRelativeForce(Vector2.left * 10f);

        }


    }
}
