/*
 * Runs one player truck on an endless road. Start reads the saved mode, control, truck choice and
 * sound settings from PlayerPrefs, places the first traffic and starts coin spawning. Each frame,
 * Update steers the truck inside the road band x 2.0..7.8, moves traffic and road pieces back
 * ahead of it, refreshes the score and counts overtakes with side rays. Each physics step,
 * FixedUpdate sets the speed from gas and brake, adds distance and removes passed coins. A crash
 * with tagged traffic freezes the body, nudges the camera and calls gameOverMenu, which shows the
 * results, banks coin money and removes this component. UI buttons call the public handlers, and a
 * soundImage value of 1 skips every sound call here.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using UnityEngine.UI;

/// <summary>
/// This script is for truck driving physics.. 
/// </summary>
public class Truck_Drive : MonoBehaviour 
{
	//we will use this for physics calculations..
	public Rigidbody rb;
	//Objects prefabs
	public Transform main;
	/// <summary>
	/// These prefabs are cloned only in Start, in a set that depends on WayMode; after that the
	/// traffic methods find the clones by tag and move them ahead rather than cloning more.
	/// </summary>
	public GameObject Truck1;
	public GameObject Truck2;
	public GameObject Truck3;
	public GameObject Truck4;
	public GameObject Truck5;
	public GameObject Truck6;
	public GameObject RevCar1;
	public GameObject RevCar2;
	public GameObject RevCar3;
	public GameObject RevCar4;
	public GameObject RevCar5;
	public GameObject RevBus;
	/// <summary>
	/// Cloned by SpawnCoin once per second of scaled time, 200 units ahead of the truck.
	/// </summary>
	public GameObject Coin_Prefab;
	//text objects
	public Text speed_txtobj;
	public Text dist_txtobj;
	public Text coin_txtobj;
	//final score..
	public Text score_txtobj;
	//sound volume state image...
	public RawImage volIcon;
	//many images...
	public Texture volOnIcon;
	public Texture volOffIcon;
	//for canvas..
	public Canvas GameOverMenu;
	public Canvas ScreenMenu;
	public Canvas pushMenu;
	public Canvas loadingmenu;
	//image of background... in dash board/
	public RawImage dashboard;
		//final your score ...
	public Text YourScore;
	public Text DistanceT1;
	public Text OvertakeT2;
	public Text SpeedT3;
	public Text coisT4;

	public Text TotalDistanceT1;
	public Text TotalOvertakeT2;
	public Text TotalSpeedT3;
	public Text TotalcoisT4;
	public Text Finalscore;
	
	//others items..
	private float LastCarZ;
	//Calculate total distance...
	private float MyDist;

	/// <summary>
	/// Yaw target for button steering, stepped by 0.8 per frame and kept within about -10..10
	/// degrees; reset to 0 when steering stops or the truck reaches a road edge.
	/// </summary>
	private float CAR_ROTATION;
	//calculating distance...
	private float distanceTravelled;
	/// <summary>
	/// Set by the pedal handlers and read in RunTruck together with the up and down arrow keys.
	/// </summary>
	private bool GasOn;
	private bool BrakeOn;
	//for left right button..
	private bool LeftCheck;
	/// <summary>
	/// Held flags for the on-screen steer buttons; Update checks left first, so with both held the
	/// truck steers left.
	/// </summary>
	private bool RightCheck;
	/// <summary>
	/// Position at the previous physics step; RunTruck adds the gap to distanceTravelled and then
	/// overwrites this value.
	/// </summary>
	private Vector3 LastPos;
	/// <summary>
	/// Speed magnitude read from the rigidbody at the top of Update and RunTruck; every speed
	/// change in those methods is computed from this snapshot.
	/// </summary>
	private float MySpeed;
	/// <summary>
	/// Coins picked up this run; each is worth 11 in the live score and 5 in the banked money.
	/// </summary>
	private long CoinAmount;
	
	/// <summary>
	/// Mode read from PlayerPrefs "PlayerMode". 2 gives traffic in both directions, 3 gives trucks
	/// only with the score texts hidden and no coins, and any other value gives trucks with coins.
	/// </summary>
	private int WayMode;
	//calcilation your score
	public float MyTotalScore;
	//calculate you speed...
	private float SpeedUpCount;
	//calculate you over take items..
	public int overTake;
	/// <summary>
	/// Played once for each overtake counted in setRayCastPoint.
	/// </summary>
	public Animation animCoin;
	private GameObject theenemy;
	Vector3 direction;
	Vector3 direction1;
	
	/// <summary>
	/// Turned on in every mode but 3 and off in mode 3, together with the score, distance and coin
	/// texts.
	/// </summary>
	public RawImage r1;
	public RawImage r2;
	public RawImage r3;
	
	/// <summary>
	/// Hidden when tilt control is active.
	/// </summary>
	public RawImage LeftBT;
	public RawImage RightBT;
	public RawImage LightBT;
	
	/// <summary>
	/// Enabled only in the s == 3 branch of Start.
	/// </summary>
	public Light CarFocusLight;
	public Light leftheadlight1;
	public Light leftheadlight2;
	public ParticleSystem SnowFall;
	public ParticleSystem RainFall;
	
	static int flag1 = 0, flag2;
	
	RaycastHit hit, hit1;
	
	GameObject enemy, bus, rc, revb;
	
	/// <summary>
	/// Camera toggle read and flipped by cameraSet: at 1 it switches to the raised view and sets
	/// this to 0; at 0 it switches to the dashboard view and sets this to 1.
	/// </summary>
	public int g;
	
	private bool sf ;
	private bool ts = true;
	private float createDistMin = 50;
	private float createDistMax = 100;
	/// <summary>
	/// Three road pieces that GeneratePath moves forward in turn.
	/// </summary>
	public GameObject PATH_1 , PATH_2 , PATH_3;
	private int CURENT_TRACK;
	/// <summary>
	/// The z position the truck must pass before the next road piece is moved; it grows by 66.33
	/// each time.
	/// </summary>
	private float Track_POS = 75.0f;
	/// <summary>
	/// Set every physics step in RunTruck from the selected truck.
	/// </summary>
	private float SpeedLimit;
	private float MinSpeed;
	private float breakspeed = 20.0f;
	void Start()
	{
		//hide google banner ads
		GameObject forADD = GameObject.Find("forADD");
               if (forADD)
               {
            	   
                       GoogleMobileAdsDemoScript add1 = forADD.GetComponent<GoogleMobileAdsDemoScript>();
                       add1.HideBannerAds();
               }
		
		//---------------------------
		
		//exposure play mode..
		PlayerPrefs.SetInt("cameraview",1); 
		//get rigidbody component...
		rb = GetComponent <Rigidbody>();
		//initialize vehicles context..
		leftheadlight1 = leftheadlight1.GetComponent<Light>();
		leftheadlight2 = leftheadlight2.GetComponent<Light>();
		// Headlights start off; OnHeadLightDown and OnHeadLightUp switch them on and off.
		leftheadlight1.enabled = false;
		leftheadlight2.enabled = false;
		//get object...
		ScreenMenu = ScreenMenu.GetComponent <Canvas>();
		GameOverMenu = GameOverMenu.GetComponent <Canvas>();
		
		loadingmenu = loadingmenu.GetComponent <Canvas>();
		
		//turn of the menu..
		GameOverMenu.enabled = false;
		pushMenu.enabled = false;
		dashboard.enabled = false;
		
		loadingmenu.enabled = false;
		
		// Seeds distance tracking so the first physics step adds only real movement, not the
		// distance from the origin.
		LastPos = transform.position;
		
		// A soundImage of 1 means sound is off; every sound call in this class is skipped in that
		// case.
		int soundImage = PlayerPrefs.GetInt("soundImage");
				GameObject go = GameObject.Find("forSound");
				BGSound sc = go.GetComponent<BGSound>();
                if(soundImage != 1)
                        {
                                
                                GameObject GO = GameObject.Find("forSound");
                                BGSound SC = GO.GetComponent<BGSound>();
                                SC.TruckStartSound();
                        }
		
		// WayMode is read once here, so changing the key during a run has no effect until the
		// scene loads again.
		WayMode = PlayerPrefs.GetInt("PlayerMode");
		// s is fixed to 1 here, so the first branch runs: both weather effects stop, the focus
		// light is off and the light button is shown.
		int s = 1;
		
		
		if ( s == 1)
		{
			SnowFall.Stop();
			RainFall.Stop();
			CarFocusLight.enabled =false;
			LightBT.enabled = true;
			
		}
		else if(s == 2)
		
		{
			
			CarFocusLight.enabled = false;
			LightBT.enabled = true;
			RainFall.Play();
		}
		else if(s == 3)
		{
			
			SnowFall.Stop();
			RainFall.Stop();
			CarFocusLight.enabled = true;
			LightBT.enabled = false;
			leftheadlight1.enabled = true;
			leftheadlight2.enabled = true;
		}
		
		// Mode 2 places four same-direction trucks 200..500 ahead and four oncoming vehicles,
		// turned 180 degrees, 200..500 ahead in the lower x range.
		if(WayMode == 2)
		{
		r1.enabled = true;
		r2.enabled = true;
		r3.enabled = true;
		score_txtobj.enabled = true;
		dist_txtobj.enabled = true;
		coin_txtobj.enabled = true;
		
		
		
		 Instantiate (Truck1, new Vector3 (5.5f, 2.34f, transform.position.z + 500),Quaternion.Euler (0, 0, 0));
		 Instantiate (Truck2, new Vector3 (6.15f, 2.214f, transform.position.z + 200),Quaternion.Euler (0, 0, 0));
		 Instantiate (Truck3, new Vector3 (7.15f, 2.241f, transform.position.z + 300),Quaternion.Euler (0, 0, 0));
		 Instantiate (Truck5, new Vector3 (8f, 2.239f, transform.position.z + 400),Quaternion.Euler (0, 0, 0));
		 
		 Instantiate (RevCar2, new Vector3 (3f, 2.241f, transform.position.z + 500),Quaternion.Euler (0, 180, 0));
		 Instantiate (RevCar4, new Vector3 (4f, 2.239f, transform.position.z + 300),Quaternion.Euler (0, 180, 0));
		 Instantiate (RevCar5, new Vector3 (4.5f, 2.26f, transform.position.z + 200),Quaternion.Euler (0, 180, 0));
		 Instantiate (RevBus, new Vector3 (5f, 2.214f, transform.position.z + 400),Quaternion.Euler (0, 180, 0));
		 
			
			//generate coins...
			StartCoroutine(SpawnCoin());
		}
		
		else if(WayMode == 3)
		{
		r1.enabled = false;
		r2.enabled = false;
		r3.enabled = false;
		score_txtobj.enabled = false;
		dist_txtobj.enabled = false;
		coin_txtobj.enabled = false;
		
		 // Mode 3 places five trucks 200..600 ahead and starts no coin coroutine.
		 Instantiate (Truck1, new Vector3 (3.15f, 2.34f, transform.position.z + 300),Quaternion.Euler (0, 0, 0));
		 Instantiate (Truck2, new Vector3 (7.15f, 2.214f, transform.position.z + 600),Quaternion.Euler (0, 0, 0));
		 Instantiate (Truck3, new Vector3 (4.15f, 2.241f, transform.position.z + 400),Quaternion.Euler (0, 0, 0));
		 Instantiate (Truck4, new Vector3 (5f, 2.239f, transform.position.z + 500),Quaternion.Euler (0, 0, 0));
		 
		 Instantiate (Truck5, new Vector3 (4f, 2.239f, transform.position.z + 200),Quaternion.Euler (0, 0, 0));
		
		}
		
		else
		{
		r1.enabled = true;
		r2.enabled = true;
		r3.enabled = true;
		score_txtobj.enabled = true;
		dist_txtobj.enabled = true;
		coin_txtobj.enabled = true;
		
		 // Every other mode, including 1 and the 0 returned for a missing key, places five trucks
		 // 20..200 ahead across x 2.5..7.
		 Instantiate (Truck1, new Vector3 (6.35f, 2.3f, transform.position.z + 20),Quaternion.Euler (0, 0, 0));
		 Instantiate (Truck2, new Vector3 (4, 2.3f,  transform.position.z + 60),Quaternion.Euler (0, 0, 0));
		 Instantiate (Truck3, new Vector3 (5.15f, 2.3f,   transform.position.z + 100),Quaternion.Euler (0, 0, 0));
		 Instantiate (Truck4, new Vector3 (2.5f, 2.3f, transform.position.z + 150),Quaternion.Euler (0, 0, 0));
		 Instantiate (Truck5, new Vector3 (7f, 2.3f, transform.position.z + 200),Quaternion.Euler (0, 0, 0));
		 	
		 	 StartCoroutine(SpawnCoin());
		}
		
		//Volume state...
		volumeTexture1();
		
		
	}
	
	void Update () 
	{
		
		// SpawnCar runs every frame; traffic more than 20 behind or too far ahead is moved
		// forward, so the vehicles cloned in Start are reused.
		SpawnCar();
		
		GeneratePath();
		
		// A control123 value of 1 selects tilt steering; any other value uses the on-screen
		// buttons and arrow keys.
		int ControlT = PlayerPrefs.GetInt("control123");
		float targetX = 0.0f;
		MySpeed = rb.velocity.magnitude;
		
		float tiltAngle;
		
		if (ControlT == 1)
		{
			        LeftBT.enabled = false;
			        RightBT.enabled = false;
			        //change for to device rotation direction..
					tiltAngle = Input.acceleration.x*60;
					
					// The tilt is scaled by 60 to a yaw in degrees and is also added to x as the
					// steer target. For example, a tilt of 0.05 gives 3 degrees, and from x 5 it
					// gives a target of 8, which is clamped to 7.8.
					transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler (0, tiltAngle , 0), 10*Time.deltaTime);
				
					//direction of machine is to be increased
				
					Vector3 pos = rb.position;
					targetX = transform.position.x + tiltAngle;
					
					// At a road edge the target is clamped, the yaw eases back to straight and 0.1
					// comes off the speed, so steering into the edge slows the truck.
					if(targetX <2.0f)
					{
					targetX = 2.0f;
					
					float MS = MySpeed - 0.1f;
					transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler (0, 0 , 0), 10*Time.deltaTime);
					rb.velocity = rb.velocity.normalized * MS;
					}
					
					if (targetX > 7.8f)
					{
					targetX = 7.8f;
					
					float MS = MySpeed - 0.1f;
					transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler (0, 0 , 0), 10*Time.deltaTime);
					rb.velocity = rb.velocity.normalized * MS;
					}
					
					// x moves only 1.2 × frame time of the way toward the target, so at 60 frames
					// a second about 2% of the gap closes each frame.
					pos.x = Mathf.Lerp(pos.x, targetX , 1.2f*Time.deltaTime);
					rb.position = pos;
					
		}
		
		else
		{
		// In button mode the target is 0.2 left of x and 0.8 of the gap is closed, so x moves 0.16
		// per frame; from 5.0 it goes to 4.84.
		if (LeftCheck == true || Input.GetKey ("left"))
		{
			Vector3 pos = rb.position;
			targetX = transform.position.x - 0.2f;
			
					// Crossing the left edge at x 2.0 clamps the target, resets the yaw target and
					// takes 0.5 off the speed.
					if(targetX <2.0f)
					{
					targetX = 2.0f;
					CAR_ROTATION = 0.0f;
					float MS = MySpeed - 0.5f;
					rb.velocity = rb.velocity.normalized * MS;
					}
			
			
			pos.x = Mathf.Lerp(pos.x, targetX, 0.8f);
			rb.position = pos;
			// The yaw target drops 0.8 per frame until it passes -10 and then holds; the rotation
			// eases toward it at 10 × frame time.
			if (CAR_ROTATION > -10.0f)
			{
			
			CAR_ROTATION = CAR_ROTATION - 0.8f;
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler (0, CAR_ROTATION, 0), 10*Time.deltaTime);
			}
		}
		
		else if (RightCheck == true || Input.GetKey ("right"))
		{
			Vector3 pos = rb.position;
			targetX = transform.position.x + 0.2f;
			
			// At the right edge, x is set to 7.8 at once and 0.5 comes off the speed.
			if(targetX > 7.8f)
					{
					targetX = 7.8f;
					pos.x = Mathf.Lerp(pos.x, targetX, 1.0f);
					rb.position = pos;
					CAR_ROTATION = 0.0f;
					float MS = MySpeed - 0.5f;
					rb.velocity = rb.velocity.normalized * MS;
					}
			
			pos.x = Mathf.Lerp(pos.x, targetX, 0.8f);
			
			if (CAR_ROTATION < 10.0f)
			{
			
			CAR_ROTATION = CAR_ROTATION + 0.8f;
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler (0, CAR_ROTATION, 0), 10*Time.deltaTime);
			}
			
			rb.position = pos;
		}
		
		
		else
		{
			// With no steering, x is pulled back inside 2.0..7.8 if it lies outside, the yaw eases
			// to straight and the yaw target is reset.
			Vector3 pos = rb.position;
			targetX = transform.position.x;
			
			if(targetX <2.0f)
					{
					targetX = 2.0f;
						float MS = MySpeed - 0.5f;
						rb.velocity = rb.velocity.normalized * MS;
					}
			
			if(targetX > 7.8f)
					{
					targetX = 7.8f;
						float MS = MySpeed - 0.5f;
						rb.velocity = rb.velocity.normalized * MS;
					}
			
			pos.x = Mathf.Lerp(pos.x, targetX, 0.8f);
			
			rb.position = pos;
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler (0, 0, 0), 10*Time.deltaTime);
			CAR_ROTATION = 0.0f;
		}
		
		
		}
		
		// Once distanceTravelled passes 0.6 and has grown by more than 0.01 since the last pass,
		// SpawnCar runs a second time in the frame and MyDist records the point.
		if (MyDist + 0.01 < distanceTravelled && distanceTravelled > 0.6)
		{
		MyDist = distanceTravelled;
		 SpawnCar();
		}
		
		// The score and high score are refreshed every frame; then the side rays look for trucks
		// being passed.
		calculationYourScore();
		
		setRayCastPoint();
	}
  
  /// <summary>
  /// The live score is coins × 11, plus distance × 20 and speed count × 8 (each truncated), plus
  /// overtakes × 5. For example, 3 coins, 1.27 distance, 2.05 speed count and 4 overtakes give 33 +
  /// 25 + 16 + 20 = 94.
  /// </summary>
  public void calculationYourScore()
  {
  MyTotalScore = CoinAmount*11 + (int)(distanceTravelled*20) + (int)(SpeedUpCount*8) + (overTake*5);
  
  
  //score
  score_txtobj.text = ""+MyTotalScore;
  
  
  // The saved highScore is raised whenever the running score passes it, so it updates during play,
  // not only at game over.
  float fl = PlayerPrefs.GetFloat("highScore");

		if(fl < MyTotalScore )
		{
		PlayerPrefs.SetFloat("highScore",MyTotalScore);
		}
  
  }
	
  
  
	/// <summary>
	/// Speed, distance, coin cleanup and the high-speed counter run per physics step, so their
	/// rates depend on the fixed timestep, not the frame rate.
	/// </summary>
	void FixedUpdate () 
	{
		RunTruck();
		DestroyCoin();
		
		SpeedCheckCount();
	}
	
	
	//distance of other objects....
	public void setRayCastPoint()
	{
	 // The rays go 3 units to the truck's local left and right, following its yaw; the debug lines
	 // drawn are only 2 long.
	 direction = transform.TransformDirection(Vector3.left);
	 direction1 = transform.TransformDirection(Vector3.right);
	 
	 Debug.DrawRay(transform.position, direction*2, Color.red);
	 Debug.DrawRay(transform.position, direction1*2, Color.red);
	if (Physics.Raycast(transform.position,direction,out hit, 3))
	{
	// Only the Enemy tag counts, so oncoming vehicles never add overtakes.
	if(hit.collider.gameObject.tag == "Enemy")
	{
	GameObject hitCar = hit.collider.gameObject;
	AutoEnemy goComponent = hitCar.GetComponent<AutoEnemy>();
		if(goComponent)
		{
		   // givePoint is cleared after scoring, so a truck adds one overtake however many frames
		   // it stays beside the ray.
		   if(goComponent.givePoint == 1)
		   {
			animCoin.Play ("pointAnimation");
			overTake += 1;
			goComponent.givePoint = 0;
		   }
		}
	}
	}
	
	if (Physics.Raycast(transform.position,direction1,out hit, 3))
	{
	if(hit.collider.gameObject.tag == "Enemy")
	{
	GameObject hitCar = hit.collider.gameObject;
	AutoEnemy goComponent = hitCar.GetComponent<AutoEnemy>();
		if(goComponent)
		{
		   if(goComponent.givePoint == 1)
		   {
			animCoin.Play ("pointAnimation");
			overTake += 1;
			goComponent.givePoint = 0;
		   }
		}
	}
	
	}
	
	
	}//setRayCastPoint....
//--------------------------------------------------
	
	void SpeedCheckCount()
	{
		// Each physics step above speed 100 adds 0.1. Only truck choices other than 0, 1 and 2
		// have a cap above 100, so only they can earn it.
		float MySpeeds = rb.velocity.magnitude;
		if(MySpeeds > 100)
		{
			
			SpeedUpCount += 0.1f;
			
		}
		
	}
	
	void RunTruck ()
	{
		MySpeed = rb.velocity.magnitude;
		
		GameObject go = GameObject.Find("forSound");
                BGSound sc = go.GetComponent<BGSound>();
		
		// carSelected111 sets the speed cap: 40, 50, 90, 110, 120 and 130 for choices 0..5, and
		// 150 for any other value. The floor is 5 for all of them.
		int cars = PlayerPrefs.GetInt("carSelected111");
		      if (cars == 0)
              {
              	MinSpeed = 5.0f;
              	SpeedLimit = 40.0f;
              	
              }
              else if (cars == 1)
              {
              	MinSpeed = 5.0f;
              	SpeedLimit = 50.0f;
              }
              
              else if (cars == 2)
              {
              	MinSpeed = 5.0f;
              	SpeedLimit = 90.0f;
              }
              else if (cars == 3)
              {
              	MinSpeed = 5.0f;
              	SpeedLimit = 110.0f;
              }
              else if (cars == 4)
              {
              	MinSpeed = 5.0f;
              	SpeedLimit = 120.0f;
              }
              else if (cars == 5)
              {
              	MinSpeed = 5.0f;
              	SpeedLimit = 130.0f;
              }
              else
              {
              	MinSpeed = 5.0f;
              	SpeedLimit = 150.0f;
              }
		
		// Gas multiplies the velocity by 1.007 per step, compounding about 0.7%. The cap check
		// uses the speed read before the multiply, so a step can end slightly above SpeedLimit
		// until the next step pulls it back.
		if (GasOn == true ||  Input.GetKey ("up"))
		
		{
			
			rb.velocity = rb.velocity*1.007f;
			
			if (MySpeed > SpeedLimit )
			{
				rb.velocity = rb.velocity.normalized * SpeedLimit;
			}
			
		}
		else
		{
			
			// Without gas the speed falls 0.2 per step down to MinSpeed, then is held at MinSpeed
			// along the current direction.
			if (MySpeed > MinSpeed)
			{
				float MS = MySpeed - 0.2f;
				rb.velocity = rb.velocity.normalized * MS;
			}
			
			else
			{
				rb.velocity = rb.velocity.normalized * MinSpeed;
			}
		}
		
		// The brake sets the speed from the same MySpeed snapshot, so it replaces this step's gas
		// or coast result instead of adding to it. For example, truck 2 at 30 ends the step at
		// 29.2.
		if (BrakeOn == true ||  Input.GetKey ("down"))
		
		{
			if (MySpeed > MinSpeed)
			{
				
				// Brake loss per step is 0.4, 0.6, 0.8, 0.9, 1 and 1.5 for choices 0..5, and 2 for
				// any other choice.
				int BreakValue = PlayerPrefs.GetInt("carSelected111");
				
				if(BreakValue == 0)
				{
                		float MS = MySpeed - 0.4f;
				//break level..
				rb.velocity = rb.velocity.normalized * MS;
				}
				else if(BreakValue == 1)
				{
				float MS = MySpeed - 0.6f;
				//break level..
				rb.velocity = rb.velocity.normalized * MS;
				}
				else if(BreakValue == 2)
				{
                		float MS = MySpeed - 0.8f;
				//break level..
				rb.velocity = rb.velocity.normalized * MS;
				}
				else if(BreakValue == 3)
				{
                		float MS = MySpeed - 0.9f;
				//break level..
				rb.velocity = rb.velocity.normalized * MS;
				}
				else if(BreakValue == 4)
				{
                		float MS = MySpeed - 1f;
				//break level..
				rb.velocity = rb.velocity.normalized * MS;
				}
				else if(BreakValue == 5)
				{
                		float MS = MySpeed - 1.5f;
				//break level..
				rb.velocity = rb.velocity.normalized * MS;
				}
				else
				{
                		float MS = MySpeed - 2f;
				//break level..
				rb.velocity = rb.velocity.normalized * MS;
				}
				
			}
			
			else
			{
				rb.velocity = rb.velocity.normalized * MinSpeed;
			}
		}
		
		// A zero velocity normalizes to zero, so none of the scaling above can start the truck
		// from rest; this constant +z force pushes it forward.
		rb.AddForce(new Vector3(0,0,10));
		
		
		// The shown speed is the rounded magnitude times 4; for example, 12.6 rounds to 13 and
		// shows 52.
		int CarSpeed = (int)Mathf.Round(MySpeed) * 4;
		speed_txtobj.text = "" + CarSpeed;
		// Distance adds each step's movement divided by 2000, so 1000 units of travel add 0.5 to
		// the shown KM value.
		distanceTravelled += Vector3.Distance(transform.position, LastPos)/2000;
		
		LastPos = transform.position;
		dist_txtobj.text = distanceTravelled.ToString("0.0") + " KM";
		
	}
	
	
	/// <summary>
	/// The pedal and steer handlers only set flags; Update and RunTruck apply the movement while a
	/// flag stays true.
	/// </summary>
	public void OnGasDown ()
	{
		
		GasOn = true;
		
	}
	public void OnGasUp ()
	{
		
	
		GasOn = false;
		
	}
	
	public void OnBrakeDown ()
	{
		BrakeOn = true;
	}
	public void OnBrakeUp ()
	{
		
		BrakeOn = false;
		
	}
	
	public void leftMove()
	{
	LeftCheck = true;
	}
	
	public void leftMoveUP()
	{
	LeftCheck = false;
	}
	public void RightMove()
	{
	RightCheck = true;
	}
	
	public void RightMoveUP()
	{
	RightCheck = false;
	}	
	
	/// <summary>
	/// The headlights are on only while the light button is held.
	/// </summary>
	public void OnHeadLightDown ()
	{
		
		leftheadlight1.enabled = true;
		leftheadlight2.enabled = true;
	}
	
	public void OnHeadLightUp ()
	{
		leftheadlight1.enabled = false;
		leftheadlight2.enabled = false;
	}
	
	//-------------------------car traffic generate------------------------------
	
	void SpawnCar()
	{
	
	// Modes 1 and 3 use the same rules through separate methods; every other mode moves both
	// directions of traffic.
	if (WayMode == 1)
	{
	generateTraffic();
	}
	
	else if (WayMode == 3)
	{
	generateTraffic1();
	}
	else
	{
		// The right pass recycles the same-direction "Enemy" trucks, the left pass the oncoming
		// cars and bus.
		generateRightTraffic();
		generateLeftTraffic();
	}
	
	}
	
	//------------------------
	
	
void generateTraffic()
	{
		// Only trucks tagged Enemy are moved here.
		GameObject[] objs = GameObject.FindGameObjectsWithTag("Enemy");
		
				int Ra;
		foreach (GameObject car in objs)
		{
		 
		       Ra = Random.Range(150, 200);
		       
		       // LastCarZ is recomputed for each car from a fresh Random.Range(150, 200), which
		       // gives 150..199, so each moved car lands 250..299 ahead of the truck.
		       LastCarZ = transform.position.z + Ra;
		       
		       
		       float dis = transform.position.z - car.transform.position.z;
		       
		       
		       // A car is moved when it is more than 20 behind the truck or more than 1000 ahead;
		       // otherwise it stays where it is.
		       if(dis > 20.0f || car.transform.position.z - transform.position.z > 1000.0f)
		       {
		       float spawnX = Random.Range(2.5f, 7.6f);
		       car.transform.position = new Vector3(spawnX, 2.3f, LastCarZ + 100);
		   	}
		   	     
		}
		
		
	}
	
	
	/// <summary>
	/// Uses the same rules as generateTraffic; SpawnCar calls it in mode 3.
	/// </summary>
	void generateTraffic1()
	{
		GameObject[] objs = GameObject.FindGameObjectsWithTag("Enemy");
		
				int Ra;
		foreach (GameObject car in objs)
		{
		 
		       Ra = Random.Range(150, 200);
		       
		       LastCarZ = transform.position.z + Ra;
		       
		       
		       float dis = transform.position.z - car.transform.position.z;
		       
		       
		       if(dis > 20.0f || car.transform.position.z - transform.position.z > 1000.0f)
		       {
		       float spawnX = Random.Range(2.5f, 7.6f);
		       car.transform.position = new Vector3(spawnX, 2.3f, LastCarZ + 100);
		   	}
		   	     
		}
		
		
	}
	
	/// <summary>
	/// Same-direction trucks here go to x 5.5..7.7, 300..349 ahead, and are also moved when more
	/// than 800 ahead.
	/// </summary>
	void generateRightTraffic()
	{
		GameObject[] objs = GameObject.FindGameObjectsWithTag("Enemy");
		
				int Ra;
		foreach (GameObject car in objs)
		{
		 
		       Ra = Random.Range(150, 200);
		       
		       LastCarZ = transform.position.z + Ra;
		       
		       
		       float dis = transform.position.z - car.transform.position.z;
		       
		       
		       if(dis > 20.0f || car.transform.position.z - transform.position.z > 800.0f)
		       {
		       float spawnX = Random.Range(5.5f, 7.7f);
		       car.transform.position = new Vector3(spawnX, 2.3f, LastCarZ + 150);
		   	}
		   	     
		}
		
		
	}
	
	
	
	void generateLeftTraffic()
	{
		// Each name must exist in the project's tag list, since FindGameObjectsWithTag throws for
		// an undefined tag.
		GameObject[] objs = new[] { "Rev_car1", "Rev_car2", "Rev_car3", "Rev_car4", "Rev_car5", "Enemy_bus" }.SelectMany(GameObject.FindGameObjectsWithTag).ToArray();
		
				int Ra;
		foreach (GameObject car in objs)
		{
		 
		       Ra = Random.Range(150, 200);
		       
		       LastCarZ = transform.position.z + Ra;
		       
		       
		       float dis = transform.position.z - car.transform.position.z;
		       
		       
		       // Oncoming traffic is reset the same way and placed 250 to 299 ahead, in x
		       // 2.5..4.5.
		       if(dis > 20.0f || car.transform.position.z - transform.position.z > 800.0f)
		       {
		       float spawnX = Random.Range(2.5f, 4.5f);
		       car.transform.position = new Vector3(spawnX, 2.3f, LastCarZ + 100);
		   	}
		   	     
		}
		
		
	}
	
	///////////////////////////////spawn Coin//////////////////////
	
	IEnumerator SpawnCoin()
	{
		// Runs for the whole life of this component, one coin per second of scaled time, and waits
		// while time is paused at scale 0.
		while(true)
		{
			
			float spawnX = Random.Range(2.5f, 7.4f);
				
				Vector3 pos = new Vector3(spawnX, 2.5f, transform.position.z + 200);
				Instantiate(Coin_Prefab, pos, Quaternion.Euler(90,0,0));
			yield return new WaitForSeconds(1);
		}
	}
	
	//--------------------------------destroy coin
	void OnTriggerEnter(Collider other)
	{
		// A coin adds one to the count, updates the $ text and is destroyed so it cannot count
		// twice.
		if(other.gameObject.tag == "Coin")
		{
			int soundImage = PlayerPrefs.GetInt("soundImage");
				
                		if(soundImage != 1)
                        	{
                                GameObject go = GameObject.Find("forSound");
								BGSound sc = go.GetComponent<BGSound>();
                                sc.CoincollectStart();
                              }
			
			
			CoinAmount++;
			coin_txtobj.text = "$ " + CoinAmount;
			
			
			Destroy(other.gameObject);
		}
	}
	//---------------------------------
	void DestroyCoin()
	{
		// Coins more than 20 behind the truck are destroyed each physics step, so missed coins do
		// not pile up.
		GameObject[] objs = GameObject.FindGameObjectsWithTag("Coin");
		foreach(GameObject coin in objs)
		{
			float disCoin = transform.position.z - coin.transform.position.z;
						
			if(disCoin > 20.0f)
			{
				Destroy(coin);
			}
		}
	}
	
	///collision....
	
	 void OnCollisionEnter(Collision col)
	{
		// Once the truck is frozen by a crash, further contacts start no second crash sequence.
		if (transform.GetComponent<Rigidbody>().constraints == RigidbodyConstraints.FreezeAll)
		return;
		// Same-direction trucks, the bus and the Enemy_car tags end the run; the block below
		// handles the Rev_car tags the same way.
		if(col.gameObject.tag == "Enemy"|| col.gameObject.tag == "Enemy_bus" || col.gameObject.tag == "Enemy_car1" ||col.gameObject.tag == "Enemy_car2" || col.gameObject.tag == "Enemy_car3" || col.gameObject.tag == "Enemy_car4")
		{
			
			int soundImage = PlayerPrefs.GetInt("soundImage");
				
                		if(soundImage != 1)
                        	{
                                GameObject go = GameObject.Find("forSound");
								BGSound sc = go.GetComponent<BGSound>();
                                sc.BTEffect();
                                sc.AcidentSound();
                              }
			
			        // Freezing all axes stops the truck in place for the crash sequence.
			        transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			        
			        // camAnim runs the camera nudge and then calls gameOverMenu.
			        StartCoroutine(camAnim());
			
		}
		//--------------------for reverce cars---------------------------
		if(col.gameObject.tag == "Rev_car1"|| col.gameObject.tag == "Rev_car2" || col.gameObject.tag == "Rev_car3" ||col.gameObject.tag == "Rev_car4" || col.gameObject.tag == "Rev_car5")
		{
				// Oncoming cars end the run with the same sounds, freeze and camera sequence.
				int soundImage = PlayerPrefs.GetInt("soundImage");
				
                		if(soundImage != 1)
                        	{
                                GameObject go = GameObject.Find("forSound");
								BGSound sc = go.GetComponent<BGSound>();
                                sc.BTEffect();
                                sc.AcidentSound();
                              }
			        transform.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			        
			        StartCoroutine(camAnim());
			
		}
		
	}
	
	
	///camAnimation////////
	
	
	IEnumerator camAnim()
	{
		// Nine waits of 0.1 s each move the main transform 0.5 forward, 4.5 in total over about
		// 0.9 s of scaled time, before the game-over canvas shows.
		float dealy = 0.1f;
			                                            
			        yield return new WaitForSeconds (dealy);
			        
			        main.position = new Vector3(main.position.x, main.position.y, main.position.z + 0.5f);
			       
			        yield return new WaitForSeconds (dealy);
			       
				main.position = new Vector3(main.position.x, main.position.y, main.position.z + 0.5f);
				
				yield return new WaitForSeconds (dealy);
			       
				main.position = new Vector3(main.position.x, main.position.y, main.position.z + 0.5f);
				
				yield return new WaitForSeconds (dealy);
			        
			        main.position = new Vector3(main.position.x, main.position.y, main.position.z + 0.5f);
			       
			        yield return new WaitForSeconds (dealy);
			       
				main.position = new Vector3(main.position.x, main.position.y, main.position.z + 0.5f);
				
				yield return new WaitForSeconds (dealy);
			       
				main.position = new Vector3(main.position.x, main.position.y, main.position.z + 0.5f);
				
				yield return new WaitForSeconds (dealy);
			        
			        main.position = new Vector3(main.position.x, main.position.y, main.position.z + 0.5f);
			       
			        yield return new WaitForSeconds (dealy);
			       
				main.position = new Vector3(main.position.x, main.position.y, main.position.z + 0.5f);
				
				yield return new WaitForSeconds (dealy);
			       
				main.position = new Vector3(main.position.x, main.position.y, main.position.z + 0.5f);
				
			     
			     // The game-over canvas replaces the play canvas; then the results are filled in.
			     GameOverMenu.enabled = true;
			  
			     
				ScreenMenu.enabled = false;
			        gameOverMenu();
	
	}
	

public void gameOverMenu()
{
                GameObject forADD = GameObject.Find("forADD");
               if (forADD)
               {
            	   
                       GoogleMobileAdsDemoScript add1 = forADD.GetComponent<GoogleMobileAdsDemoScript>();
                       // The ad is shown through the forADD object only if that object exists.
                       add1.showI();
               }
                                
				GameObject g1 = GameObject.Find("forSound");
                BGSound sc1 = g1.GetComponent<BGSound>();
                
                sc1.StopCarEngineSound();
                
                
			// Breakdown weights: km×10, speed×1, coins×5, overtakes×50. Only the coin part (coinGain)
			// is added to saved money.
			float GameRun = distanceTravelled * 10;
			float speedGain = SpeedUpCount * 1;
			float coinGain = CoinAmount * 5;
			float overGain = overTake * 50;
				
				// In mode 3 no breakdown is shown, no money is banked and this component is not
				// removed.
				if (WayMode == 3)
				{
				
				}
				
				else
				{
				YourScore.text = MyTotalScore.ToString();
				DistanceT1.text = distanceTravelled.ToString("0.0");
				OvertakeT2.text = overTake.ToString("0");
				SpeedT3.text = SpeedUpCount.ToString("0");
				coisT4.text =  CoinAmount.ToString();
				
				
				
				TotalDistanceT1.text = GameRun.ToString("0");
				TotalOvertakeT2.text = overGain.ToString("0");
				TotalSpeedT3.text = speedGain.ToString("0");
				TotalcoisT4.text = coinGain.ToString("0");
				
				// For example, 2.5 distance, 3.2 speed count, 7 coins and 2 overtakes give 25 +
				// 3.2 + 35 + 100 = 163.2, shown as 163, and 35 goes to TotalMoney.
				Finalscore.text = (GameRun + speedGain + coinGain + overGain).ToString("0");
				
			float oldMoney = PlayerPrefs.GetFloat("TotalMoney");
			float newMoney = oldMoney + coinGain;
			PlayerPrefs.SetFloat("TotalMoney",newMoney);
			
			// Removing this component stops Update, FixedUpdate and its coroutines such as
			// SpawnCoin, so nothing more moves the truck or changes the score.
			Destroy(gameObject.GetComponent("Truck_Drive"));
				}

}

//------------------------------------------------
//------------------------------------------------

public void pushAlert()
{
        int soundImagep = PlayerPrefs.GetInt("soundImage");
				
         if(soundImagep != 1)
           {
            GameObject go = GameObject.Find("forSound");
            BGSound sc = go.GetComponent<BGSound>();
            sc.BTEffect();
            sc.StopCarEngineSound();
            }
pushMenu.enabled = true;
ScreenMenu.enabled = false;
// Time scale 0 stops physics steps and scaled waits, so FixedUpdate and SpawnCoin halt. Update
// still runs, but its frame-time eases stop.
Time.timeScale = 0;
}

public void resume()
{
pushMenu.enabled = false;
ScreenMenu.enabled = true;
// Setting the scale back to 1 restarts physics and coin spawning, and the pause canvas swaps back
// to the play canvas.
Time.timeScale = 1;

int soundImage = PlayerPrefs.GetInt("soundImage");
				
         if(soundImage != 1)
           {
            GameObject go = GameObject.Find("forSound");
            BGSound sc = go.GetComponent<BGSound>();
            
            sc.BTEffect();
            sc.StartCarEngineSound();
            }
    
}

public void ReloadScene()
			{
		              int soundImage = PlayerPrefs.GetInt("soundImage");
				
                              if(soundImage != 1)
                                  {
                                   GameObject go = GameObject.Find("forSound");
                                      BGSound sc = go.GetComponent<BGSound>();
                                      sc.BTEffect();
                                      sc.StopCarEngineSound();
                                   }
  ScreenMenu.enabled = false;
  GameOverMenu.enabled = false;
  loadingmenu.enabled = true;
  // The time scale is reset before loading because a pause may have left it at 0, and the scale is
  // global, so it carries into the loaded scene.
  Time.timeScale = 1;
 Application.LoadLevel("WaterTrack");
}

public void mainMenu()
{
                GameObject forADD = GameObject.Find("forADD");
               if (forADD)
               {
            	   
                       GoogleMobileAdsDemoScript add1 = forADD.GetComponent<GoogleMobileAdsDemoScript>();
                       add1.showI();
               }
		int soundImage = PlayerPrefs.GetInt("soundImage");
				
                if(soundImage != 1)
                        {
                                GameObject go = GameObject.Find("forSound");
								BGSound sc = go.GetComponent<BGSound>();
                                sc.BTEffect();
                                sc.StopCarEngineSound();
                        }	
	// The scale is reset for the same reason as in ReloadScene before SplashScreen loads.
	Time.timeScale = 1;
                Application.LoadLevel("SplashScreen");
}


public void OnGarageClick()
{

		
		 Application.LoadLevel("Choose_Truck");
		
		Time.timeScale = 1;
		
		int soundImage = PlayerPrefs.GetInt("soundImage");
				
                if(soundImage != 1)
                        {
                                GameObject go = GameObject.Find("forSound");
								BGSound sc = go.GetComponent<BGSound>();
                                sc.BTEffect();
                                sc.bgPlay();
                        }	
                        
		
	}

//------------------VOLUME CONTROL-----------------------------
public void volumeTexture()
{
	// A sound1 value of 0 means sound is on. A press then turns it off and writes 1 to sound1 and
	// soundImage, which every later sound call checks; otherwise sound comes back on and both keys
	// get 0.
	int SoundLevel = PlayerPrefs.GetInt("sound1");
				
	if (SoundLevel == 0)
	{
		GameObject go = GameObject.Find("forSound");
                BGSound sc = go.GetComponent<BGSound>();
                sc.bgStop();
                sc.playAreaStop();
                
                //code for pausing main truck engine sound
                sc.StopCarEngineSound();
                //code ended..
                
		volIcon.texture = volOffIcon;
		PlayerPrefs.SetInt("sound1",1);
		PlayerPrefs.SetInt("allSound",1);
		PlayerPrefs.SetInt("soundImage",1);
		
		
	}
	else
	{
	volIcon.texture = volOffIcon;
		GameObject go = GameObject.Find("forSound");
                BGSound sc = go.GetComponent<BGSound>();
                sc.playAreaPlay();
                
                
		volIcon.texture = volOnIcon;
		PlayerPrefs.SetInt("sound1",0);
		PlayerPrefs.SetInt("allSound",1);
		PlayerPrefs.SetInt("soundImage",0);
		
	}

}

/// <summary>
/// Called from Start to match the icon and sound state to the saved soundImage without changing any
/// saved key.
/// </summary>
public void volumeTexture1()
{
	GameObject go = GameObject.Find("forSound");
                BGSound sc = go.GetComponent<BGSound>();
	int soundImage = PlayerPrefs.GetInt("soundImage");
				
                if(soundImage != 1)
                        {
                                volIcon.texture = volOnIcon;
                                sc.bgStop();
                                sc.playAreaPlay();
                        }	
                else
                {
                               volIcon.texture = volOffIcon;
                                sc.bgStop();
		sc.StopCarEngineSound();
                }

}

//---------------------
public void cameraSet ()
	{
	// Finds the camera by the object name Main Camera and sets its Cam component's fields.
	GameObject go = GameObject.Find("Main Camera");
					Cam sc = go.GetComponent<Cam>();
		
		// Raised view: height 8, distance 3.3 and a 40-degree pitch. Slerp with t 0 returns its
		// first argument, so the result is that pitch.
		if(g == 1)
               {
               	
               	dashboard.enabled = false;
               	
               	sc.height = 8;
		sc.distance = 3.3f;
                	Quaternion q1 = Quaternion.LookRotation(transform.position);
                         Quaternion  Final = Quaternion.Euler(new Vector3(40, 0, 0));
                         sc.transform.rotation = Quaternion.Slerp(Final , q1, 0);
                         
                        g = 0;
                        
                        PlayerPrefs.SetInt("cameraview",1);
               }
               
               else if ( g == 0)
               {
                       dashboard.enabled = true;
                       
                       // Dashboard offsets depend on the truck choice; choices outside 0..7 keep
                       // the previous height and distance.
                       int carnumber = PlayerPrefs.GetInt("carSelected111");
		
		
		      if (carnumber == 0)
		      {
			sc.height = 3.0f;
			sc.distance = -1.0f;
		      }
		      
		      if (carnumber == 1)
		      {
			sc.height = 3.0f;
			sc.distance = -2.0f;
		      }
		      
		      if (carnumber == 2)
		      {
			sc.height = 3.0f;
			sc.distance = -1.5f;
		      }
		      
		      if (carnumber == 3)
		      {
			sc.height = 3.0f;
			sc.distance = -1.5f;
		      }
		      
		      if (carnumber == 4)
		      {
			sc.height = 3.0f;
			sc.distance = -1;
		      }
  		     if (carnumber == 5)
		      {
			sc.height = 3.0f;
			sc.distance = -1;
		      }
		      
		      if (carnumber == 6)
		      {
			sc.height = 3.0f;
			sc.distance = -1.7f;
		      }
		      
		      if (carnumber == 7)
		      {
			sc.height = 3.0f;
			sc.distance = -0.8f;
		      }
                        sc.transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
                         g = 1;
                         
                         // cameraview records the current view, 1 for raised and 2 for dashboard;
                         // Start always resets it to 1.
                         PlayerPrefs.SetInt("cameraview",2);
                         
               }
	}
	//..........generate path
void GeneratePath()
	{
		
		
		// Each time the truck passes Track_POS, the next piece in the order 1, 2, 3 moves forward
		// 198.99, three times the 66.33 step, so the three pieces leapfrog ahead. For example,
		// passing 75 moves PATH_1 and sets the next trigger to 141.33.
		if(transform.position.z > Track_POS)
		{
			Track_POS += 66.33f;
			CURENT_TRACK++;
			// The counter wraps from 3 back to 1.
			if(CURENT_TRACK>3)
			{
				CURENT_TRACK = 1;
			}
			if(CURENT_TRACK == 1)
			{
				PATH_1.transform.position = new Vector3(4.3f, 5.9f, PATH_1.transform.position.z + 198.99f);
			}
			else if(CURENT_TRACK == 2)
			{
				PATH_2.transform.position = new Vector3(4.3f, 5.9f, PATH_2.transform.position.z + 198.99f);
			}
			else if(CURENT_TRACK == 3)
			{
				PATH_3.transform.position = new Vector3(4.3f, 5.9f, PATH_3.transform.position.z + 198.99f);
			}
		}
	}
	//..........
	
	
}
