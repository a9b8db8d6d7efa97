/*
 * Game is a scene singleton that holds the swing between Top and Bottom, the run and best scores,
 * and the goat-to-rock pairs. Each physics step it centres ContactArea between Top and Bottom and
 * moves the camera from there. RealiceSwing enables both colliders, plays a random yodel and
 * pushes Bottom's first Rigidbody2D using RelicePower.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
 
public class Game : MonoBehaviour 
{
	public static Game instance{get; private set;}
	public Vector2 RelicePower;
	/// <summary>
	/// True from a swing release until SetColidingObject clears it; while true, FixedUpdate keeps
	/// resetting both animators' Colliding flag.
	/// </summary>
	private bool RelicedObject;
	public GameObject Top;
	public GameObject Bottom;
	public GameObject ContactArea;
	public Vector3 cameraFollowOffset = new Vector3(0, -5, 0);
	public Camera followCamera;
	private Rigidbody2D[] rigitBodyTop;
	private Rigidbody2D[] rigitBodyBottom;
	private BoxCollider2D colliderTop;
	private BoxCollider2D colliderBottom;
	private Animator animatorTop;
	private Animator animatorBottom;
	public Text GuiTotalScore;
	public Text GuiLastScore;
	public Text GuiTotalScoreBest;
	public Text GuiLastScoreBest;
	public AudioSource myAudio1;
	public AudioSource myAudio2;
	public int SoundTrackAmount;
	private AudioClip[] FatSource;
	private AudioClip[] ThinSource;
	public GameObject FlyingYoddle;
	public GameObject BottomColider;
	private List<GoatToRock> myListOFGoatToRock = new List<GoatToRock>();


	private int TotalScore;
	private int LastScore;
	
	private void Awake()
	{
		// A second Game only logs an error; it stays alive but instance keeps pointing at the
		// first.
		if (instance != null)
		{
			Debug.LogError("Singleton violation");
			return;
		}
		instance = this;
	}

	void Start () 
	{
		//if there's no assigned camera then just grab a default one
		if (followCamera == null) followCamera = Camera.main;
		RelicedObject = false;
		FatSource = Resources.LoadAll<AudioClip>("Fat");
		ThinSource = Resources.LoadAll<AudioClip>("Thin");
		TotalScore = PlayerPrefs.GetInt("High Score");
		LastScore = -1;

		animatorTop = Top.gameObject.GetComponent<Animator>();
		animatorBottom =  Bottom.gameObject.GetComponent<Animator>();
		GuiTotalScore.text = TotalScore.ToString();
		GuiLastScore.text = LastScore.ToString();

		GuiTotalScoreBest.text = TotalScore.ToString();
		GuiLastScoreBest.text = LastScore.ToString();
	}

	void FixedUpdate()
	{
	
		if (RelicedObject == true)
		{
			try
			{

				animatorTop.SetBool("Colliding",false);
				animatorBottom.SetBool("Colliding",false);
			}
			catch
			{
				
			}
			
		}

		// Top at y 4 and Bottom at y 2 put ContactArea at (0, 3, 0). If either is null this is
		// skipped and the camera follows the last ContactArea position.
		if(Top != null && Bottom != null )
		{
			 ContactArea.transform.position = new Vector3(
				0,
				(Top.transform.position.y + Bottom.transform.position.y) / 2 ,
				0);
		}

		
		
		// With the default offset and ContactArea at y 3, the camera sits at (0, -2, -5).
		followCamera.transform.position = new Vector3(0,ContactArea.transform.position.y ,-5) + cameraFollowOffset;
	}
	
	public void SetColidingObject()
	{
		RelicedObject = false;
	}

	public bool ObjectRelicedState()
	{
		return RelicedObject;
	}

	public void RelisedWithPower(Vector2 power)
	{
		RelicePower = power;
	}

	private void CheckForSound(int lastScore)
	{
		// Integer division picks the track: with SoundTrackAmount 10, scores 10 to 19 play
		// myAudio1 and 20 to 29 play myAudio2, and each increment inside a band restarts it; a
		// SoundTrackAmount of 0 throws DivideByZeroException.
		if(lastScore / SoundTrackAmount == 1)
		{
			myAudio1.Play();
		}
		else if(lastScore / SoundTrackAmount == 2)
		{
			myAudio2.Play();
		}
	}

	public void ScoreIncrement(int points)
	{
		LastScore += points;

		// The best score is saved to PlayerPrefs only when the run passes it.
		if(TotalScore < LastScore)
		{
			TotalScore = LastScore;

			PlayerPrefs.SetInt("High Score",TotalScore);
		}
		GuiTotalScore.text = TotalScore.ToString();
		GuiLastScore.text = LastScore.ToString();
		
		GuiTotalScoreBest.text = TotalScore.ToString();
		GuiLastScoreBest.text = LastScore.ToString();
		CheckForSound(LastScore);
	}

	public bool BestResult()
	{
		if(TotalScore == LastScore)
		{
			return true;
		}
	return false;
	}
	
	public int CurrentResult()
	{
		return LastScore;
	}

	public void RealiceSwing()
	{
		
		RelicedObject = true;

		// Components are looked up on every swing, so objects swapped in by SetNewTopBottom are
		// picked up.
		rigitBodyTop = Top.gameObject.GetComponents<Rigidbody2D>();
		rigitBodyBottom = Bottom.gameObject.GetComponents<Rigidbody2D>();
		colliderTop = Top.gameObject.GetComponent<BoxCollider2D>();
		colliderBottom = Bottom.gameObject.GetComponent<BoxCollider2D>();

		colliderTop.enabled = true;
		colliderBottom.enabled = true;

		Bottom.transform.rotation = Quaternion.LookRotation(Vector3.forward);

		if(Bottom.gameObject.tag == "tack")
		{
			// Random.Range with ints excludes the upper bound, so any loaded Fat clip can play; an
			// empty folder makes the indexing throw.
			FlyingYoddle.GetComponent<AudioSource>().clip = FatSource[Random.Range(0,FatSource.Length)];
			FlyingYoddle.GetComponent<AudioSource>().Play();
		}
		else
		{
			FlyingYoddle.GetComponent<AudioSource>().clip = ThinSource[Random.Range(0,ThinSource.Length)];
			FlyingYoddle.GetComponent<AudioSource>().Play();

		}

		// Horizontal impulse scales Bottom's current x velocity and vertical is fixed: velocity.x
		// 2 and RelicePower (1.5, 8) give an impulse of (3, 8).
		rigitBodyBottom[0].AddForce(new Vector2(rigitBodyBottom[0].velocity.x * RelicePower.x,RelicePower.y),ForceMode2D.Impulse);
		
	}

	void OnApplicationQuit()
	{
		// Clearing RunningTime makes SoundControl treat the next launch as a first run and turn
		// audio back on.
		PlayerPrefs.SetInt("RunningTime",0);
	}

	public void SetNewTopBottom(string bottomTag, string topTag)
	{
		Bottom = GameObject.FindGameObjectWithTag(bottomTag);
		Top = GameObject.FindGameObjectWithTag(topTag);

	}

	public void SetBottomColiderPosition(float NewPosition)
	{
		BottomColider.transform.position = new Vector2(BottomColider.transform.position.x, NewPosition);
	}
	public GameObject RetriveBottomColiderPosition()
	{
		return BottomColider;
	}
	public GameObject RetriveBottom()
	{
		return Bottom;
	}
	public GameObject RetriveTop()
	{
		return Top;
	}

	public void SetGoatToRockList(List<GoatToRock> myList)
	{
		myListOFGoatToRock = myList;
	}
	public List<GoatToRock> GetGoatToRockList()
	{
		return myListOFGoatToRock;
	}
}



public class GoatToRock
{
	public GameObject Goat;
	public GameObject Rock;
	public SpriteRenderer rocksprite;



	public GoatToRock(GameObject pGoat, GameObject pRock)
	{
		this.Goat = pGoat;
		this.Rock = pRock;
		rocksprite = this.Rock.gameObject.GetComponent<SpriteRenderer>();
	}
}
