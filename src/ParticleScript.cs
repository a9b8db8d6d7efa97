using UnityEngine;

public class ParticleScript : MonoBehaviour {

    public Camera particle;

    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {
        // Stays 6 units above the camera; Vector2 resets z to 0.
        transform.position = new Vector2(particle.transform.position.x, particle.transform.position.y+6);
    }
}
