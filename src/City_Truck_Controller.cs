/*
 * Drives the player's truck through wheel colliders, reads touch buttons, arrow keys or device
 * tilt, and turns the run into distance, speed, coin and overtake tallies that feed a live score
 * and a saved high score. FixedUpdate applies torque and brakes, accumulates distanceTravelled and
 * SpeedUpCount, and clears passed coins. Update steers, then uses the growing distance to recycle
 * traffic cars to positions ahead of the truck, recomputes the score and counts overtakes with
 * sideways raycasts. Coin spawning and weather run as coroutines started in Start, whose settings
 * come from PlayerPrefs. A crash with any traffic tag freezes the truck, nudges the main transform
 * forward, pauses time and shows the game-over tally, which adds earned money to a stored total.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class City_Truck_Controller : MonoBehaviour {
	
	public Rigidbody rb;
	public Transform main;
	public GameObject Coin_Prefab;
	public Text speed_txtobj;
	public Text dist_txtobj;
	private float LastCarZ;
	/// <summary>
	/// Distance value at which traffic was last recycled; Update compares it with distanceTravelled
	/// to decide when to recycle again.
	/// </summary>
	private float MyDist;
	/// <summary>
	/// Accumulated travel in display kilometres: each world unit moved adds 1/2000, so 2000 units
	/// show as 2.0 KM.
	/// </summary>
	private float distanceTravelled;
	/// <summary>
	/// GasOn and BrakeOn are set by the on-screen pedal press and release handlers and read each
	/// fixed step by RunTruck.
	/// </summary>
	private bool GasOn;
	private bool BrakeOn;
	/// <summary>
	/// LeftCheck and RightCheck stay true while a steer button is held; Update re-applies the steer
	/// angle every frame until release.
	/// </summary>
	private bool LeftCheck;
	private bool RightCheck;
	
	private Vector3 LastPos;
	private float MySpeed;
	private float createDistMin = 50.0f;
	private float createDistMax = 100.0f;
	
	private long CoinAmount;
	public Text coin_txtobj;
	public Text score_txtobj;
	
	public RawImage volIcon;
	public Texture volOnIcon;
	public Texture volOffIcon;
	public Canvas GameOverMenu;
	public Canvas ScreenMenu;
	public Canvas pushMenu;
	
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
	/// <summary>
	/// Road layout read from PlayerPrefs in Start: 1 or 3 selects the one-way traffic placement,
	/// any other value the two-direction layout; 3 also skips the game-over tally.
	/// </summary>
	private int WayMode;
	
	public float MyTotalScore;
	
	/// <summary>
	/// Grows by 0.1 on every fixed step spent above 100 units per second and is scored both live
	/// and at game over.
	/// </summary>
	private float SpeedUpCount;
	public int overTake;
	private GameObject theenemy;
	private Vector3 direction; 
	private Vector3 direction1;
	private RaycastHit hit;
	private RaycastHit hit1;
	private static int flag1 = 0;
	
	public RawImage r1;
	public RawImage r2;
	public RawImage r3;
	public RawImage LeftBT;
	public RawImage RightBT;
	public RawImage LightBT;

	public Light SunLight;
	public Light CarFocusLight;
	public Light leftheadlight1;
	public Light leftheadlight2;
	public ParticleSystem SnowFall;
	public ParticleSystem RainFall;

	private static int flag2;
	public float turning = 0.0f ;
	
	
	public WheelCollider l1;
	public WheelCollider l2;
	public WheelCollider l3;
	
	public WheelCollider rw1;
	public WheelCollider rw2;
	public WheelCollider rw3;
	public Vector3 com1;
	public float currentsteer;
	/// <summary>
	/// Steer angle used when standing still; highspeedsteer is the angle reached at 120 units per
	/// second and above.
	/// </summary>
	private float inputSteer = 10.0f;
	private float highspeedsteer = 2.0f;
	private float speedFactor;
	
	
	/// <summary>
	/// Prepares physics, lighting, weather and menus for one run; the PlayerLocation value picks
	/// day, changing weather, or night, and values other than 1 to 3 leave the scene's own light
	/// and particle settings.
	/// </summary>
	void Start () {
		rb = GetComponent<Rigidbody>();
		
		// Applying com1 as the centre of mass changes how the truck leans and rolls on the wheel
		// colliders.
		rb.centerOfMass = com1;
		leftheadlight1 = leftheadlight1.GetComponent<Light>();
		leftheadlight2 = leftheadlight2.GetComponent<Light>();
		leftheadlight1.enabled = false;
		leftheadlight2.enabled = false;

		ScreenMenu = ScreenMenu.GetComponent<Canvas>();
		GameOverMenu = GameOverMenu.GetComponent<Canvas>();
		GameOverMenu.enabled = false;
		pushMenu.enabled = false;
		
		// LastPos must start at the spawn point, or the first RunTruck step would add the whole
		// distance from the world origin.
		LastPos = transform.position;
		WayMode = PlayerPrefs.GetInt("PlayerMode");
		int locationMode = PlayerPrefs.GetInt("PlayerLocation");
		if(locationMode == 1){
			SunLight.enabled = true;
			SnowFall.Stop();
			RainFall.Stop();
			CarFocusLight.enabled = false;
			LightBT.enabled = true;
		}
		else if(locationMode == 2){
			SunLight.enabled = true;
			CarFocusLight.enabled = false;
			LightBT.enabled = true;
			// The weather coroutine only runs in location 2; locations 1 and 3 stop both particle
			// systems instead.
			StartCoroutine( ChangeAtmosphere() );
		}

		else if(locationMode == 3){
			SunLight.enabled = false;
			SnowFall.Stop();
			RainFall.Stop();
			CarFocusLight.enabled = true;
			LightBT.enabled = false;
			// Night mode turns the headlights on and hides LightBT, so the player cannot toggle
			// them off.
			leftheadlight1.enabled = true;
			leftheadlight2.enabled = true;
			
		}
		StartCoroutine(SpawnCoin());
		volumeTexture1();
		
	}
	/// <summary>
	/// Steering, traffic recycling, score and overtake checks run once per rendered frame, while
	/// driving forces run in FixedUpdate.
	/// </summary>
	void Update () {
		// A control123 value of 1 selects tilt steering and hides the buttons; any other value
		// uses the held left and right buttons.
		int controlMode = PlayerPrefs.GetInt("control123");
		if(controlMode == 1){

			LeftBT.enabled = false;
			RightBT.enabled = false;
			rw1.steerAngle = Input.acceleration.x * turning;
			l1.steerAngle = Input.acceleration.x * turning;
			
		}
		else{
			if(RightCheck){
				
				// Steering softens with speed: speedFactor 0 gives 10 degrees, 60 units per second
				// gives Lerp(10, 2, 0.5) = 6, and Lerp clamps anything from 120 upward to 2.
				speedFactor = GetComponent<Rigidbody>().velocity.magnitude / 120;
				currentsteer = Mathf.Lerp(inputSteer,highspeedsteer,speedFactor);
				l1.steerAngle = currentsteer * 1;
				rw1.steerAngle = currentsteer * 1;
			}
			if(LeftCheck){
				Debug.Log("Left side");
				speedFactor = GetComponent<Rigidbody>().velocity.magnitude / 120;
				currentsteer = Mathf.Lerp(inputSteer,highspeedsteer,speedFactor);
				l1.steerAngle = currentsteer * -1;
				rw1.steerAngle = currentsteer * -1;
			}
		}
		
		// Recycling happens once distance passes 0.6 (1200 world units) and then after each
		// further gain of more than 0.01, about 20 world units; MyDist records the value at which
		// it last ran.
		if(MyDist+0.01 < distanceTravelled && distanceTravelled>0.6) {
			MyDist = distanceTravelled;
			SpawnCar();
			
			
		}
		
		calculationYourScore();
		setRayCastPoint();
}
	
	
	/// <summary>
	/// Runs every fixed step from FixedUpdate: sets drive torque on the l2, rw2, l3 and rw3 wheels
	/// from gas, applies rear brakes, then updates the speed and distance readouts.
	/// </summary>
	void RunTruck(){
		
		MySpeed = rb.velocity.magnitude;
		
		
		if(GasOn || Input.GetKey("up"))
		{
			// Mathf.Clamp(100, 0, 1) is 1, so each driven wheel gets a fixed torque of 10 while
			// gas is held.
			rw3.motorTorque = Mathf.Clamp(100, 0, 1) * 10;
			l3.motorTorque = Mathf.Clamp(100, 0, 1) * 10;
			rw2.motorTorque = Mathf.Clamp(100, 0, 1) * 10;
			l2.motorTorque = Mathf.Clamp(100, 0, 1) * 10;
		}
		else
		{
			rw3.motorTorque = 0;
			l3.motorTorque = 0;
			rw2.motorTorque = 0;
			l2.motorTorque = 0;
		}
		
		if(BrakeOn || Input.GetKey("down"))
		{
			// Only positive Vertical axis values pass the clamp, so this torque stays between 0
			// and -100, and the rear wheels brake with 100. The downward force pushes the truck
			// along its local up axis to hold it on the road.
			rw3.motorTorque = Mathf.Clamp(Input.GetAxis("Vertical"), 0, 1) * -100;
			l3.motorTorque = Mathf.Clamp(Input.GetAxis("Vertical"), 0, 1) * -100;
			rw3.brakeTorque = 100;
			l3.brakeTorque = 100;
			rb.AddForce(transform.up * -100);
		}
		else
		{
			// Releasing the brake must zero brakeTorque explicitly, since wheel colliders keep the
			// last value set.
			rw3.brakeTorque = 0;
			l3.brakeTorque = 0;
			
		}
		
		// MySpeed is the rigidbody speed in world units per second; rounding gives the whole
		// number shown on screen.
		int speed = (int)Mathf.Round(MySpeed);
		
		speed_txtobj.text = string.Empty + speed;
		
		// Adding the step length each fixed step and then moving LastPos keeps the total an
		// odometer: e.g. moving 4 units in one step adds 0.002.
		distanceTravelled += Vector3.Distance(transform.position, LastPos) / 2000;
		
		LastPos = transform.position;
		
		dist_txtobj.text = distanceTravelled.ToString("0.0")+" KM";

	}
	
	/// <summary>
	/// Recomputed every frame from the running tallies; PlayerPrefs.GetFloat gives 0 when highScore
	/// was never saved, so the first positive score is stored.
	/// </summary>
	public void calculationYourScore(){
		
		// Coins are worth 11, each 0.05 of distance is worth 1, SpeedUpCount is worth 8 and each
		// overtake 5. For example, 3 coins, distance 1.5, SpeedUpCount 2.5 and 4 overtakes give 33 +
		// 30 + 20 + 20 = 103.
		MyTotalScore = (CoinAmount*11) + ((int)(distanceTravelled*20)) + ((int)(SpeedUpCount*8)) + (overTake*5);
		score_txtobj.text = string.Empty + MyTotalScore;
		float safeScore = PlayerPrefs.GetFloat("highScore");
		if(safeScore < MyTotalScore){
			PlayerPrefs.SetFloat("highScore",MyTotalScore);
		}
	}
	
	
	
	
	
	/// <summary>
	/// Each physics step sets the rear torque from the Vertical axis, then RunTruck sets the final
	/// torque and brake values, and the coin cleanup and speed bonus follow.
	/// </summary>
	void FixedUpdate () {
		rw3.motorTorque = Input.GetAxis("Vertical") * 100;
		l3.motorTorque = Input.GetAxis("Vertical") * 100;
		RunTruck();
		
		DestroyCoin();
		
		SpeedCheckCount();
	}
	
	
	/// <summary>
	/// Casts a 3-unit ray to each side of the truck in its local space; a traffic car with
	/// givePoint 1 caught by either ray counts as one overtake.
	/// </summary>
	public void setRayCastPoint(){
		direction=transform.TransformDirection(Vector3.left);
		direction1=transform.TransformDirection(Vector3.right);
		
		// For Debugging
		Debug.DrawRay(transform.position, direction * 3, Color.red);
		Debug.DrawRay(transform.position, direction1 * 3, Color.red);
		if (Physics.Raycast(transform.position, direction, out hit, 3)) {
			// Each tag is looked up with FindGameObjectWithTag, and its AutoEnemy component
			// decides whether this pass still scores.
			if (hit.collider.gameObject.tag == "Enemy_car1") {
				GameObject theenemy = GameObject.FindGameObjectWithTag ("Enemy_car1");
				AutoEnemy TheAi = theenemy.GetComponent<AutoEnemy>();
				
				// Setting givePoint to 0 after counting stops the same flag from adding an
				// overtake on every following frame while the ray keeps hitting.
				if(TheAi && TheAi.givePoint == 1) {
					overTake++;
					TheAi.givePoint = 0;
				}
			}
			if (hit.collider.gameObject.tag == "Enemy_car2") {
				GameObject theenemy1 = GameObject.FindGameObjectWithTag ("Enemy_car2");
				AutoEnemy TheAi = theenemy1.GetComponent<AutoEnemy>();
				if(TheAi && TheAi.givePoint == 1) {
					overTake++;
					TheAi.givePoint = 0;
				}
			}
			
			if (hit.collider.gameObject.tag == "Enemy_car3") {
				GameObject theenemy2 = GameObject.FindGameObjectWithTag ("Enemy_car3");
				AutoEnemy TheAi = theenemy2.GetComponent<AutoEnemy>();
				if(TheAi && TheAi.givePoint == 1) {
					overTake++;
					TheAi.givePoint = 0;
				}
			}
			
			
			
			if (hit.collider.gameObject.tag == "Enemy") {
				GameObject theenemy3 = GameObject.FindGameObjectWithTag ("Enemy");
				AutoEnemy TheAi = theenemy3.GetComponent<AutoEnemy>();
				
				if(TheAi && TheAi.givePoint == 1) {
					overTake++;
					TheAi.givePoint = 0;
				}
			}
			
			
			
			
		}
		
		
		// The right-hand ray repeats the same four tag checks as the left one.
		if (Physics.Raycast(transform.position, direction1, out hit, 3)) {
			if (hit.collider.gameObject.tag == "Enemy_car1") {
				GameObject theenemy = GameObject.FindGameObjectWithTag ("Enemy_car1");
				AutoEnemy TheAi = theenemy.GetComponent<AutoEnemy>();
				
				if(TheAi && TheAi.givePoint == 1) {
					overTake++;
					TheAi.givePoint = 0;
				}
			}
			if (hit.collider.gameObject.tag == "Enemy_car2") {
				GameObject theenemy1 = GameObject.FindGameObjectWithTag ("Enemy_car2");
				AutoEnemy TheAi = theenemy1.GetComponent<AutoEnemy>();
				if(TheAi && TheAi.givePoint == 1) {
					overTake++;
					TheAi.givePoint = 0;
				}
			}
			
			if (hit.collider.gameObject.tag == "Enemy_car3") {
				GameObject theenemy2 = GameObject.FindGameObjectWithTag ("Enemy_car3");
				AutoEnemy TheAi = theenemy2.GetComponent<AutoEnemy>();
				if(TheAi && TheAi.givePoint == 1) {
					overTake++;
					TheAi.givePoint = 0;
				}
			}
			
			
			
			if (hit.collider.gameObject.tag == "Enemy") {
				GameObject theenemy3 = GameObject.FindGameObjectWithTag ("Enemy");
				AutoEnemy TheAi = theenemy3.GetComponent<AutoEnemy>();
				
				if(TheAi && TheAi.givePoint == 1) {
					overTake++;
					TheAi.givePoint = 0;
				}
			}
			
			
			
			
		}
	}
	
	/// <summary>
	/// Called each fixed step, so the bonus grows with time spent above 100 units per second rather
	/// than with distance.
	/// </summary>
	void SpeedCheckCount() {
		float temp = rb.velocity.magnitude;
		if(temp > 100){
			SpeedUpCount += 0.1f;
		}		
	}
	
	/// <summary>
	/// The pedal and steer handlers below only set or clear flags; the physics and steering code
	/// read them later.
	/// </summary>
	public void OnGasDown () {
		GasOn = true;
	}
	
	public void OnGasUp () {
		GasOn = false;
	}
	
	public void OnBrakeDown () {
		BrakeOn = true;
	}
	
	public void OnBrakeUp () {
		BrakeOn = false;
	}
	
	public void leftMove () {
		LeftCheck = true;
	}
	/// <summary>
	/// Releasing a steer button straightens the front wheels at once, because Update stops writing
	/// an angle when neither flag is set.
	/// </summary>
	public void leftMoveUP () {
		LeftCheck = false;
		l1.steerAngle = 0;
		rw1.steerAngle = 0;
	}
	
	public void RightMove () {
		RightCheck = true;
	}
	public void RightMoveUP () {
		RightCheck = false;
		l1.steerAngle = 0;
		rw1.steerAngle = 0;
	}

	/// <summary>
	/// Headlights are lit only while the light button is held down.
	/// </summary>
	public void OnHeadLightDown () {
		leftheadlight1.enabled = true;
		leftheadlight2.enabled = true;
	}
	public void OnHeadLightUp () {
		leftheadlight1.enabled = false;
		leftheadlight2.enabled = false;
	}
	
	
	
	/// <summary>
	/// Picks the traffic layout by WayMode; each helper moves cars that have fallen too far from
	/// the truck back ahead of it.
	/// </summary>
	void SpawnCar () {
		
		if(WayMode == 1 || WayMode == 3) {
			generateTraffic();
			generateTraffic1();
			generateTraffic2();
			generateTraffic3();
		}
		else {
			generateRightTraffic();
			generateRightTraffic1();
			generateRightTraffic2();
			generateRightTraffic3();
			generateLeftTraffic();
			generateLeftTraffic1();
			generateLeftTraffic2();
			generateLeftTraffic3();
			generateLeftTraffic4();
			generateLeftTraffic5();
		}
		
	}
	
	
	void DestroyEnemyCar() {
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		foreach(GameObject enemey in enemies) {
			float distance = transform.position.z - enemey.transform.position.z;
			float distance1 = enemey.transform.position.z - transform.position.z;
			if(distance > 15 || distance1 >250){
				Debug.Log("Distance problem.");
				Destroy(enemey);
			}
			if(enemey.transform.position.y > 2.5){
				Debug.Log("HEight problem.");
				Destroy(enemey);
			}
			else if(enemey.transform.position.y < 0.5){
				Debug.Log("HEight problem.");
				Destroy(enemey);
			}
		}	
	}
	
	
	/// <summary>
	/// Any car tagged Enemy more than 400 units ahead or behind on z is moved 300 units ahead, 3
	/// units right of the truck. For example, truck z 1000 and car z 550 give 450, so the car goes
	/// to z 1300.
	/// </summary>
	void generateTraffic() {
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		foreach(GameObject enemey in enemies) {
			float distance = transform.position.z - enemey.transform.position.z;
			float distance1 = enemey.transform.position.z - transform.position.z;
			float otherEnemyCarFrontLimit = 300;
			
			if(distance > 400 || distance1 > 400) {
				long direction = Random.Range(-5, 5);
				enemey.transform.position = new Vector3(transform.position.x + 3, 1.22f, transform.position.z + otherEnemyCarFrontLimit);
			}
		}
	}
	/// <summary>
	/// Same recycling for Enemy_car1, placed 250 ahead and 4 units to the right of the truck.
	/// </summary>
	void generateTraffic1() {
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy_car1");
		foreach(GameObject enemey in enemies) {
			float distance = transform.position.z - enemey.transform.position.z;
			float distance1 = enemey.transform.position.z - transform.position.z;
			float otherEnemyCarFrontLimit = 250;
			
			if(distance > 400 || distance1 > 400) {
				long direction = Random.Range(-4, 4);
				enemey.transform.position = new Vector3(transform.position.x + 4, 1.06f, transform.position.z + otherEnemyCarFrontLimit);
			}
		}
	}
	/// <summary>
	/// Enemy_car2 and Enemy_car3 go 4 units right of the truck, at 280 and 310 ahead, so the cars
	/// land at different depths.
	/// </summary>
	void generateTraffic2() {
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy_car2");
		foreach(GameObject enemey in enemies) {
			float distance = transform.position.z - enemey.transform.position.z;
			float distance1 = enemey.transform.position.z - transform.position.z;
			float otherEnemyCarFrontLimit = 280;
			
			if(distance > 400 || distance1 > 400) {
				long direction = 4;
				enemey.transform.position = new Vector3(transform.position.x + direction, 1.06f, transform.position.z + otherEnemyCarFrontLimit);
			}
		}
	}
	void generateTraffic3() {
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy_car3");
		foreach(GameObject enemey in enemies) {
			float distance = transform.position.z - enemey.transform.position.z;
			float distance1 = enemey.transform.position.z - transform.position.z;
			float otherEnemyCarFrontLimit = 310;
			
			if(distance > 400 || distance1 > 400) {
				long direction = 4;
				enemey.transform.position = new Vector3(transform.position.x + direction, 1.06f, transform.position.z + otherEnemyCarFrontLimit);
			}
		}
	}

	// Rigth Traffic
	
	void generateRightTraffic() {
		// Two-direction layout: same 400-unit test, but cars go to fixed world X lanes between 120
		// and 129.15 instead of offsets from the truck.
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		foreach(GameObject enemey in enemies) {
			float distance = transform.position.z - enemey.transform.position.z;
			float distance1 = enemey.transform.position.z - transform.position.z;
			float otherEnemyCarFrontLimit = 250;
			
			if(distance > 400 || distance1 > 400) {
				enemey.transform.position = new Vector3(122.15f, 1.06f, transform.position.z + otherEnemyCarFrontLimit);
			}
		}
	}
	void generateRightTraffic1() {
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy_car1");
		foreach(GameObject enemey in enemies) {
			float distance = transform.position.z - enemey.transform.position.z;
			float distance1 = enemey.transform.position.z - transform.position.z;
			float otherEnemyCarFrontLimit = 250;
			
			if(distance > 400 || distance1 > 400) {
				enemey.transform.position = new Vector3(120f, 1.06f, transform.position.z + otherEnemyCarFrontLimit);
			}
		}
	}
	void generateRightTraffic2() {
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy_car2");
		foreach(GameObject enemey in enemies) {
			float distance = transform.position.z - enemey.transform.position.z;
			float distance1 = enemey.transform.position.z - transform.position.z;
			
			if(distance > 400 || distance1 > 400) {
				enemey.transform.position = new Vector3(120f, 1.06f, transform.position.z + 280);
			}
		}
	}
	void generateRightTraffic3() {
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy_car3");
		foreach(GameObject enemey in enemies) {
			float distance = transform.position.z - enemey.transform.position.z;
			float distance1 = enemey.transform.position.z - transform.position.z;
			float otherEnemyCarFrontLimit = 310;
			
			if(distance > 400 || distance1 > 400) {
				enemey.transform.position = new Vector3(129.15f, 1.06f, transform.position.z + otherEnemyCarFrontLimit);
			}
		}
	}





	// Left Traffic 

	void generateLeftTraffic() {
		// Rev_car tags and the bus use fixed lanes between 108.15 and 115.15 and spawn between 150
		// and 310 units ahead.
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Rev_car1");
		foreach(GameObject enemey in enemies) {
			float distance = transform.position.z - enemey.transform.position.z;
			float distance1 = enemey.transform.position.z - transform.position.z;
			float otherEnemyCarFrontLimit = 310;
			
			if(distance > 400 || distance1 > 400) {
				enemey.transform.position = new Vector3(108.15f, 1.06f, transform.position.z + otherEnemyCarFrontLimit);
			}
		}
	}
	void generateLeftTraffic1() {
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Rev_car2");
		foreach(GameObject enemey in enemies) {
			float distance = transform.position.z - enemey.transform.position.z;
			float distance1 = enemey.transform.position.z - transform.position.z;
			float otherEnemyCarFrontLimit = 280;
			
			if(distance > 400 || distance1 > 400) {
				enemey.transform.position = new Vector3(110.15f, 1.06f, transform.position.z + otherEnemyCarFrontLimit);
			}
		}
	}
	void generateLeftTraffic2() {
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Rev_car3");
		foreach(GameObject enemey in enemies) {
			float distance = transform.position.z - enemey.transform.position.z;
			float distance1 = enemey.transform.position.z - transform.position.z;
			float otherEnemyCarFrontLimit = 250;
			
			if(distance > 400 || distance1 > 400) {
				enemey.transform.position = new Vector3(112.15f, 1.06f, transform.position.z + otherEnemyCarFrontLimit);
			}
		}
	}
	void generateLeftTraffic3() {
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Rev_car4");
		foreach(GameObject enemey in enemies) {
			float distance = transform.position.z - enemey.transform.position.z;
			float distance1 = enemey.transform.position.z - transform.position.z;
			
			if(distance > 400 || distance1 > 400) {
				enemey.transform.position = new Vector3(114.15f, 1.06f, transform.position.z + 200);
			}
		}
	}
	void generateLeftTraffic4() {
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Rev_car5");
		foreach(GameObject enemey in enemies) {
			float distance = transform.position.z - enemey.transform.position.z;
			float distance1 = enemey.transform.position.z - transform.position.z;
			
			if(distance > 400 || distance1 > 400) {
				enemey.transform.position = new Vector3(108.15f, 1.06f, transform.position.z + 150);
			}
		}
	}
	void generateLeftTraffic5() {
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy_bus");
		foreach(GameObject enemey in enemies) {
			float distance = transform.position.z - enemey.transform.position.z;
			float distance1 = enemey.transform.position.z - transform.position.z;
			
			if(distance > 400 || distance1 > 400) {
				enemey.transform.position = new Vector3(115.15f, 1.06f, transform.position.z + 225);
			}
		}
	}




	/// <summary>
	/// Runs for the whole scene, one coin per second of scaled time, 200 units ahead of the truck;
	/// pausing with timeScale 0 also pauses spawning.
	/// </summary>
	IEnumerator SpawnCoin(){
		while(true)
		{
			// With integer arguments Random.Range excludes the maximum, so coins appear at whole X
			// values from 107 to 129.
			float spawnX = Random.Range(107,130);
			var pos = new Vector3 (spawnX,1,transform.position.z+200);
			Instantiate(Coin_Prefab, pos, Quaternion.Euler(90f, 0, 0));
			yield return new WaitForSeconds(1);
		}
	}
	
	
	/// <summary>
	/// Every 20 seconds picks snow or rain at random and stops the other particle system.
	/// </summary>
	IEnumerator ChangeAtmosphere(){
		while(true){
			int randomLocation = Random.Range(1,3);
			if(randomLocation == 1){
				SnowFall.Play();
				RainFall.Stop();
			}
			else if(randomLocation == 2){
				SnowFall.Stop();
				RainFall.Play();
			}
			else {
				SnowFall.Stop();
				RainFall.Stop();
			}
			yield return new WaitForSeconds(20);
		}
	}
	
	
	
	
	/// <summary>
	/// Coins are triggers: touching one raises CoinAmount, updates the coin label and removes the
	/// coin, so each coin counts once.
	/// </summary>
	void OnTriggerEnter(Collider other){
		if(other.gameObject.tag == "Coin"){
			
			CoinAmount++;
			coin_txtobj.text = "$ " + CoinAmount;
			Destroy(other.gameObject);
			
		}
	}

	/// <summary>
	/// Coins more than 20 units behind the truck on z are destroyed each fixed step so passed coins
	/// do not pile up.
	/// </summary>
	void DestroyCoin() {
		GameObject[] coins = GameObject.FindGameObjectsWithTag("Coin");
		foreach(GameObject coin in coins) {
			float temp = transform.position.z - coin.transform.position.z;
			if(temp > 20) {
				Destroy(coin);
			}
		}
	}
	
	void OnCollisionEnter(Collision col){
		
		// Once the truck is frozen by a crash, further hits start no second camAnim.
		if(GetComponent<Rigidbody>().constraints == RigidbodyConstraints.FreezeAll)
			return;
		if(col.gameObject.tag == "Enemy"){
			// Freezing all constraints stops the truck at the point of impact.
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			StartCoroutine(camAnim());
		}
		// Buses and every Rev_car tag end the run in the same way as the Enemy tags.
		if(col.gameObject.tag == "Enemy_bus"){
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			StartCoroutine(camAnim());
		}
		if(col.gameObject.tag == "Enemy_car1"){
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			StartCoroutine(camAnim());
		}
		if(col.gameObject.tag == "Enemy_car2"){
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			StartCoroutine(camAnim());
		}
		if(col.gameObject.tag == "Enemy_car3"){
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			StartCoroutine(camAnim());
		}
		if(col.gameObject.tag == "Rev_car1"){
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			StartCoroutine(camAnim());
		}
		if(col.gameObject.tag == "Rev_car2"){
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			StartCoroutine(camAnim());
		}
		if(col.gameObject.tag == "Rev_car3"){
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			StartCoroutine(camAnim());
		}
		if(col.gameObject.tag == "Rev_car4"){
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			StartCoroutine(camAnim());
		}
		if(col.gameObject.tag == "Rev_car5") {
			GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
			StartCoroutine(camAnim());
		}

	}

	/// <summary>
	/// Ten steps 0.1 seconds apart each move the main transform 0.5 units forward on z, 5 units in
	/// total over about a second, before the game-over screen appears.
	/// </summary>
	IEnumerator camAnim(){
		float dealy = 0.1f;
		yield return new WaitForSeconds(dealy);
		main.position = new Vector3(main.position.x,main.position.y,main.position.z+0.5f);
		yield return new WaitForSeconds(dealy);
		main.position = new Vector3(main.position.x,main.position.y,main.position.z+0.5f);
		yield return new WaitForSeconds(dealy);
		main.position = new Vector3(main.position.x,main.position.y,main.position.z+0.5f);
		yield return new WaitForSeconds(dealy);
		main.position = new Vector3(main.position.x,main.position.y,main.position.z+0.5f);
		yield return new WaitForSeconds(dealy);
		main.position = new Vector3(main.position.x,main.position.y,main.position.z+0.5f);
		yield return new WaitForSeconds(dealy);
		main.position = new Vector3(main.position.x,main.position.y,main.position.z+0.5f);
		yield return new WaitForSeconds(dealy);
		main.position = new Vector3(main.position.x,main.position.y,main.position.z+0.5f);
		yield return new WaitForSeconds(dealy);
		main.position = new Vector3(main.position.x,main.position.y,main.position.z+0.5f);
		yield return new WaitForSeconds(dealy);
		main.position = new Vector3(main.position.x,main.position.y,main.position.z+0.5f);
		yield return new WaitForSeconds(dealy);
		main.position = new Vector3(main.position.x,main.position.y,main.position.z+0.5f);
		// Setting timeScale to 0 stops physics and the WaitForSeconds coroutines; the menu buttons
		// below set it back to 1.
		Time.timeScale = 0;
		GameOverMenu.enabled = true;
		ScreenMenu.enabled = false;
		gameOverMenu();
	}
	
	/// <summary>
	/// Fills the game-over panel with raw tallies and their money values: distance ×10,
	/// SpeedUpCount ×1, coins ×5, overtakes ×50. Distance 2.0, SpeedUpCount 3, 4 coins and 2
	/// overtakes give 20 + 3 + 20 + 100 = 143.
	/// </summary>
	public void gameOverMenu() {
		
		
     	 float DisTotal =  distanceTravelled*10;
		 float SpeedUpCount1 = SpeedUpCount*1;
		 float CoinAmount1 = CoinAmount*5;
		 float overTake1 = overTake*50;
		
		
		// In WayMode 3 the method returns before any labels are filled or money is added.
		if(WayMode == 3)
			return;
		Debug.Log("My TotalScore:"+MyTotalScore+"Distance Travelled:"+distanceTravelled );
		
		YourScore.text = MyTotalScore.ToString();
    	DistanceT1.text = distanceTravelled.ToString("0.0");
    	OvertakeT2.text = overTake.ToString("0"); 
    	SpeedT3.text= SpeedUpCount.ToString("0");
    	coisT4.text = CoinAmount.ToString();
     	TotalDistanceT1.text = DisTotal.ToString("0");
    	TotalOvertakeT2.text = overTake1.ToString("0");
    	TotalSpeedT3.text = SpeedUpCount1.ToString("0");
    	TotalcoisT4.text = CoinAmount1.ToString("0");
    	Finalscore.text = (DisTotal+SpeedUpCount1+CoinAmount1+overTake1).ToString("0");
		
		
		// The earned amount is added to the TotalMoney stored in PlayerPrefs, which starts from 0
		// when no total was saved.
		float TotalMoney = PlayerPrefs.GetFloat("TotalMoney");
		float TotalMoney1 = TotalMoney+(DisTotal+SpeedUpCount1+CoinAmount1+overTake1);
		PlayerPrefs.SetFloat("TotalMoney",TotalMoney1);
	}
	
	/// <summary>
	/// Pauses the run by showing the pause canvas, hiding the in-game one and stopping scaled time.
	/// </summary>
	public void pushAlert() {
		
		int i = PlayerPrefs.GetInt("soundImage");
		
		if( i != 1) {
		}
		
		pushMenu.enabled = true;
		ScreenMenu.enabled = false;
		Time.timeScale = 0;
	}
	
	/// <summary>
	/// Undoes pushAlert: restores the in-game canvas and normal time.
	/// </summary>
	public void resume() {
		
		
		pushMenu.enabled = false;
		ScreenMenu.enabled = true;
		Time.timeScale = 1;
		
		int i = PlayerPrefs.GetInt("soundImage");
		
		if( i != 1) {	
		}
		
	}
	
	/// <summary>
	/// Time.timeScale is global and survives scene loads, so it is reset to 1 before loading, or
	/// the new scene would start frozen.
	/// </summary>
	public void ReloadScene() {
		int i = PlayerPrefs.GetInt("soundImage");
		
		if(i != 1) {
		}
		
		Time.timeScale = 1;
		Application.LoadLevel("WaterTrack");
	}
	
	public void mainMenu() {
		int i = PlayerPrefs.GetInt("soundImage");
		
		if(i != 1) {
			
		}
		
		Time.timeScale = 1;
		Application.LoadLevel("SplashScreen");
		
	}
	
	/// <summary>
	/// Loads the truck selection scene and resumes normal time.
	/// </summary>
	public void OnGarageClick() {
		Application.LoadLevel ("Choose_Truck");
		Time.timeScale = 1;
	}
	
	/// <summary>
	/// Toggles sound1 between 0 and 1; soundImage follows it and sets the icon, 1 showing the off
	/// icon and 0 the on icon, while allSound is set to 1 either way.
	/// </summary>
	public void volumeTexture() {
		
		int volume = PlayerPrefs.GetInt("sound1");
		if(volume == 0) {
			volIcon.texture = volOffIcon;
			PlayerPrefs.SetInt("sound1",1);
			PlayerPrefs.SetInt("allSound",1);
			PlayerPrefs.SetInt("soundImage",1);
		} else {
			volIcon.texture = volOffIcon;
			volIcon.texture = volOnIcon;
			PlayerPrefs.SetInt("sound1",0);
			PlayerPrefs.SetInt("allSound",1);
			PlayerPrefs.SetInt("soundImage",0);
		}
	}
	
	/// <summary>
	/// Called from Start to match the icon to the saved soundImage: 1 shows the off icon, any other
	/// value the on icon.
	/// </summary>
	public void volumeTexture1() {
		Debug.Log("In volumeTexture");
		int i = PlayerPrefs.GetInt ("soundImage");
		if(i != 1) {
			volIcon.texture = volOnIcon;
		} else {
			volIcon.texture = volOffIcon;
		}
	}
	
}
