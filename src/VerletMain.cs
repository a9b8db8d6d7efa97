/*
 * Builds a soft body and steps it once per frame: ten balls on an ellipse are joined into a ring
 * with cross braces, and each ball has a twenty-ball chain. All balls are integrated first and
 * then length-constrained. The LineRenderer on the same GameObject traces the ring balls.
 */
using UnityEngine;

public class VerletMain : MonoBehaviour
{

	const int particles = 10;
	VerletBall hub;
	private VerletBall[] balls = new VerletBall[particles];
	VerletBall[][] hairBalls;
	VerletStick[][] hairSticks;
	
	private VerletStick[] sticks = new VerletStick[particles + particles/2];
	private Vector2[] anchor = new Vector2[particles];
	
	//render simulation space
	private int width = 128;
	private int height = 128;

	private LineRenderer lineRenderer;


	// Use this for initialization
	void Start ()
	{
		lineRenderer = this.gameObject.GetComponent<LineRenderer>();
		lineRenderer.SetVertexCount(particles);
		hairBalls = new VerletBall[particles][];
		for(int i=0;i<particles;i++)
		{
			hairBalls[i] = new VerletBall[20];
		}
		
		hairSticks = new VerletStick[particles][];
		for(int i=0;i<particles;i++)
		{
			hairSticks[i] = new VerletStick[19];
		}
		
		float start_angle = Mathf.PI/4f;
		float range = 2*Mathf.PI;
		
		float timeStep = 0.1f;
		float timeStepSquared = 100.0f;
		float integral = 100.0f;
		Vector2 gravity = new Vector2(1.3f, 0.4f);
		float ballBounce = 4f;
		float shrink = 0.015f;

		hub = new VerletBall (new Vector2 (width/2, 100), gravity, ballBounce, 2f, timeStep);

		for(int i=0;i<particles;i++) {
			// Points lie on an ellipse with radii 140 and 60 around the hub at (64, 100); ball 0,
			// at angle π/4, starts near (163, 142).
			Vector2 start = new Vector2(hub.pos.x + (Mathf.Cos(start_angle) * 140), hub.pos.y + (Mathf.Sin(start_angle) * 60));
			balls[i] = new VerletBall(start, gravity, ballBounce, 2f, timeStep);
			start_angle += (range/particles);
		}
		
		for(int i=0;i<balls.Length;i++) {
			anchor[i] = new Vector2(balls[i].pos.x, balls[i].pos.y);
			for(int k=0;k<hairBalls[i].Length;k++) {
				// Each hair ball is the ring ball's position scaled from the world origin by 1 +
				// 0.015k, so ball 19 sits at 1.285 times it; no stick ties a chain to its ring
				// ball.
				anchor[i] = new Vector2(balls[i].pos.x * (1+(shrink * k)), balls[i].pos.y * (1+(shrink * k)));
				hairBalls[i][k] = new VerletBall(anchor[i], gravity, ballBounce, 1, timeStep);
			}
			
			for(int j=0;j<hairSticks[i].Length;j++) {
				hairSticks[i][j] = new VerletStick(hairBalls[i][j], hairBalls[i][j + 1]);
			}
		}
		
		for(int i=0;i<balls.Length;i++) {
			
			if(i<particles-1)
				sticks[i] = new VerletStick(balls[i], balls[i+1]);
			else if (i == particles-1) {
				sticks[i] = new VerletStick(balls[i], balls[0]);
			}
		}
		
		for (int k=balls.Length; k<sticks.Length; k++)
		{
			// Braces join opposite ring balls: k = 10 links balls 0 and 5, and so on up to k = 14,
			// which links balls 4 and 9.
			sticks[k] = new VerletStick(balls[k-balls.Length], balls[k-balls.Length/2]);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		int sticksLength;

		for(int i=0;i<balls.Length;i++) {
			anchor[i].x = balls[i].pos.x;anchor[i].y = balls[i].pos.y;
		}
		
		hub.verlet();
		
		for(int i=0;i<particles;i++) {
			balls[i].verlet();
			balls[i].render();
		}
		
		// Constraints run after all balls have moved, so lengths are corrected from this frame's
		// new positions; sticks that share a ball adjust it in turn.
		for(int i=0;i<sticks.Length;i++) {
			sticks[i].render();
			sticks[i].constrainLen();
		}
		
		for(int i=0;i<balls.Length;i++) {
			for(int j=0;j<hairBalls[i].Length;j++) {
				hairBalls[i][j].verlet();
				hairBalls[i][j].render();
			}

			for(int k=0;k<hairSticks[i].Length;k++) {
				hairSticks[i][k].render();
				hairSticks[i][k].constrainLen();
			}
		}
		sticksLength = sticks.Length/2;
		lineRenderer.SetPosition(9, new Vector3(balls[9].pos.x, balls[9].pos.y, 0f));
		for(int i=0;i<particles;i++) {
			lineRenderer.SetPosition(i, new Vector3(balls[i].pos.x, balls[i].pos.y, 0f));
		}
		lineRenderer.SetPosition(0, new Vector3(balls[0].pos.x, balls[0].pos.y));
		lineRenderer.SetPosition(1, new Vector3(balls[1].pos.x, balls[1].pos.y));
	}
}
