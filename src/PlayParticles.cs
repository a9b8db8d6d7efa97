using UnityEngine;
using UnityEngine.UI;

public class PlayParticles : MonoBehaviour
{

    public GameObject BackgroundSprite;
    public ParticleSystem PlayStop;
   

    // Use this for initialization
    void Start()
    {


   

        // Checked once at Start; the sprite name must match exactly, case included.
        if (BackgroundSprite.GetComponent<Image>().sprite.name == "BACK MOUNTAIN")
        {
            PlayStop.Play();
        }
     
    }

    // Update is called once per frame
    void Update()
    {


    }
}
