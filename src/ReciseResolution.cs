using UnityEngine;

public class ReciseResolution : MonoBehaviour {
    public float x;
    public float y;

    float targetaspect;

    // Use this for initialization
    void Start () {
        // determine the game window's current aspect ratio

        targetaspect= x / y;
        float windowaspect = (float)Screen.width / Screen.height;
       

        // Below 1 means the window is narrower than the target: 4:3 against 16:9 gives 0.75.
        float scaleheight = windowaspect / targetaspect;
      

        // if scaled height is less than current height, add letterbox
        Camera camera = GetComponent<Camera>();

        if (scaleheight < 1.0f)
        {
            Rect rect = camera.rect;

            rect.width = 1.0f;
            rect.height = scaleheight;
            rect.x = 0;
            // Centres the bars: height 0.75 leaves 0.125 above and below.
            rect.y = (1.0f - scaleheight) / 2.0f;

            camera.rect = rect;
        }
        else // add pillarbox
        {
            // 2:1 against 16:9 gives scaleheight 1.125, width 0.889, x 0.056.
            float scalewidth = 1.0f / scaleheight;

            Rect rect = camera.rect;

            rect.width = scalewidth;
            rect.height = 1.0f;
            rect.x = (1.0f - scalewidth) / 2.0f;
            rect.y = 0;

            camera.rect = rect;
        }
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
