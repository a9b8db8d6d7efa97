/*
 * When this collider is hit, destroys Top, Bottom and Rope and shows either the high-score or the
 * retry menu, depending on Game.instance.BestResult(); both menus start hidden.
 */
using UnityEngine;

public class BottomColider : MonoBehaviour
{
    public GameObject menuRetry;
    public GameObject menuHighScore;
    bool isShowing = false;
    public GameObject Top;
    public GameObject Bottom;
    public GameObject Rope;
    float offset;
    public GameObject cameraFollowOffset;
    // Use this for initialization
    void Start()
    {
        isShowing = false;
        menuRetry.SetActive(isShowing);
        menuHighScore.SetActive(isShowing);
    }

    void OnCollisionEnter2D(Collision2D coll)
    {

        Destroy(Top);
        Destroy(Bottom);
        Destroy(Rope);

        if (Game.instance.BestResult())
        {
            // isShowing stays false here, so !isShowing activates the menu.
            menuHighScore.SetActive(!isShowing);
        }
        else
        {
            menuRetry.SetActive(!isShowing);
        }

       


    }
}
