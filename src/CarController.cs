/*
 * Turns taps on on-screen gas, brake and gear pads into wheel torque for a four-wheel vehicle. In
 * the editor, Update reads the mouse; on every other platform it scans all touches. Either way,
 * input only sets the apply_gas, apply_brakes and isForwardGear flags. A shared tail then turns
 * those flags into power and brake and writes them to the WheelColliders reached through
 * GetCollider. Update does nothing unless isGameStart is set and neither isPaused nor isGameOver
 * is, so Pause and SetGameOverWithCrash freeze it. The idle engine clip's pitch rises while gas is
 * held and falls after release.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class CarController : MonoBehaviour
{

	/// <summary>
	/// Needs at least four entries, each carrying a WheelCollider; indexes 0 and 1 steer, 2 and 3
	/// always drive.
	/// </summary>
	public Transform[] wheels;
	public Transform[] frdisks;
	/// <summary>
	/// Each mesh is spun to match the collider at the same index.
	/// </summary>
	public Transform[] tyre;
	public Vector3 Center_of_Mass;
	public Vector3 Center_of_Mass_Break;
	public float enginePower;
	public float power;
	public float brake;
	public float steer;
	public bool isForwardGear;
	private int keypressed;
	public float maxSteer=30f;
	public float divider=30f;
	public GameObject GasPad;
	public GameObject BreakPad;
	public GameObject GearPad;
	public GameObject JoyStick;
	public Sprite gearForward,gearReverse;
	public Camera hcamera;
	private bool  front;
	private bool back;
	private bool apply_gas;
	private bool apply_brakes,isPaused,animat;
	private CarController carscript;
	private Vector3 v3StartRot;
	private Vector2 v2Axis;
	private float fStartAngle;
	private bool flag;
	private Vector2 lastMousePosition;
	public float totalRotation;
	private bool reachedMaxRotation,isCollisionEnable = true;
	private GameObject car;
	private bool isMouseUp;
	int platform;
	private RaycastHit hitt;
	public int i;
	RaycastHit hit,hit2;
    private Ray ray;
	private string gearstring = "Forward";
	private bool isGameOver;
	private WheelHit whit;
	public bool isFourWheelDrive;
	private bool EngineStart = true;
	public bool isGameStart = false;
    public AudioClip sound_carIdle;
	public AudioClip crashsound;
    public AudioSource carIdle_audio;
	float timeToCollide;
	public bool soundPlay = true, soundStopFlag= true;
	Texture2D handleTexture;
	private RaycastHit hitinside;
	private bool StartTheCar = false;
	public AudioClip Carignition;
	public GameObject StartTheCarText;
	public GameObject hornButton;
	public AudioClip hornSound;
	private string previousCollider = string.Empty;
	public float Brake = 0;
	private bool iscollided;
	private AudioClip brakesound;
	private bool touchDown;
	public float forceStrength;

	/// <summary>
	/// Hides the driving pads and shows the joystick, the reverse of what Start sets up.
	/// </summary>
	public void DeactiveVehicleControllers()
	{
		GasPad.SetActive(false);
		BreakPad.SetActive(false);
		GearPad.SetActive(false);
		JoyStick.SetActive(true);
	}

	// Use this for initialization
	void Start ()
	{
		JoyStick.SetActive (false);
		isGameStart = true;
		rigidbody.interpolation=RigidbodyInterpolation.Interpolate;
		timeToCollide = Time.timeSinceLevelLoad;
		isCollisionEnable = true;
		iscollided = false;
		rigidbody.centerOfMass = Center_of_Mass;
		isForwardGear=true;
		apply_gas=false;
		apply_brakes=false;
		platform = (int)Application.platform;
		carscript = (CarController)transform.GetComponent("CarController");
		flag = false;
		// Each pad goes to screen space, gets a new x measured in from the right edge with
		// Utils.getX, and goes back. Keeping screen y and depth changes only its horizontal place;
		// the joystick also gets a new y from the top edge.
		Vector3 GasPadTemp = hcamera.WorldToScreenPoint(GasPad.transform.position);
		GasPadTemp.x = Screen.width - Utils.getX(70f);
		GasPad.transform.position = hcamera.ScreenToWorldPoint(GasPadTemp);
		
		Vector3 breakPadTemp = hcamera.WorldToScreenPoint(BreakPad.transform.position);
		breakPadTemp.x = Screen.width -  Utils.getX(180f);
		BreakPad.transform.position = hcamera.ScreenToWorldPoint(breakPadTemp);

		Vector3 gearPadTemp = hcamera.WorldToScreenPoint(GearPad.transform.position);
		gearPadTemp.x = Screen.width -Utils.getX(80f);
		GearPad.transform.position = hcamera.ScreenToWorldPoint (gearPadTemp);
		Vector3 joyStickTemp = hcamera.WorldToScreenPoint(JoyStick.transform.position);
		joyStickTemp.x = Screen.width - Utils.getX(80f);
		joyStickTemp.y=Screen.height - Utils.getY(320f);
		JoyStick.transform.position = hcamera.ScreenToWorldPoint(joyStickTemp);
		// With the default "steer" value of 15 this gives 270 / 15 = 18.
		divider = 270f/PlayerPrefs.GetInt("steer",15);
		// A missing key reads as 0, so four-wheel drive is on only when the stored value is
		// exactly 1.
		isFourWheelDrive = PlayerPrefs.GetInt ("fourwheeldrive") == 1;

		sound_carIdle = (AudioClip) Resources.Load("Sounds/Car Idle", typeof(AudioClip));
		handleTexture = (Texture2D)Resources.Load("handle", typeof(Texture2D));
		// The idle source is added at runtime, loops, and starts two seconds after Start.
		carIdle_audio = transform.gameObject.AddComponent<AudioSource>();
		carIdle_audio.clip = sound_carIdle;
		carIdle_audio.playOnAwake = false;
		carIdle_audio.rolloffMode = AudioRolloffMode.Linear;
		carIdle_audio.volume = 0.6f;

        carIdle_audio.loop = true;
		carIdle_audio.PlayDelayed (2);

}

public void SoundPlayOneTime()
{
	soundPlay =false;
	soundStopFlag = true;
}

/// <summary>
/// Besides flipping the two flags back, only this method halts the idle clip.
/// </summary>
public void SoundStop()
{
carIdle_audio.Stop();
	soundStopFlag = false;
	soundPlay = true;
}

	public void isGameStarted(bool temp)
	{
		isGameStart = temp;
	}
	/// <summary>
	/// Resets the gear pad picture to forward without touching isForwardGear.
	/// </summary>
	public void Default()
	{
		GearPad.GetComponent<SpriteRenderer>().sprite = gearForward;
		
	}

    // Update is called once per frame
    void Update ()
	{
		if(isPaused==false && isGameOver==false && isGameStart == true)
		{
           ray = hcamera.ScreenPointToRay(Input.mousePosition);
            if (Input.touchCount > 0)
            {
               ray = hcamera.ScreenPointToRay(Input.GetTouch(0).position);
            }
		// The center of mass is restored every frame, so the braking shift below lasts only for
		// frames with the brake held.
		rigidbody.centerOfMass = Center_of_Mass;
		GasPad.transform.localRotation = Quaternion.identity;
		BreakPad.transform.localRotation = Quaternion.identity;
		// power and brake are rebuilt each frame from the flags, which persist across frames.
		power=0f;
		brake=0f;
		int n=0;

		Touch touch;
		int touchCount = Input.touchCount;

		// On phones, no touch means no pedal is held, so both flags are cleared.
		if(touchCount==0)
		{
			if(platform==(int)RuntimePlatform.Android || platform==(int)RuntimePlatform.IPhonePlayer)
			{
				power=0f;
				brake=0f;
				apply_brakes=false;
				apply_gas=false;
			}
		}

		touchDown = false;
		if(platform==(int)RuntimePlatform.OSXEditor || platform==(int)RuntimePlatform.WindowsEditor)
		{
			ray = hcamera.ScreenPointToRay(Input.mousePosition);
			if(Physics.Raycast(ray, out hit))
			{
					// Gas responds to a held button, while brake and gear react only on the press
					// frame, so one click flips the gear once.
					if (Input.GetMouseButton(0))
					{
						if (hit.collider.gameObject == hornButton && EngineStart == false)
						{
							audio.PlayOneShot(hornSound);
						}

							if (hit.collider.gameObject == GasPad)
							{
								apply_gas = true;
								apply_brakes = false;
								touchDown =true;
							}
					}
					if(Input.GetMouseButtonDown(0))
					{

							if(hit.collider.gameObject == BreakPad)
							{
								GameObject.FindWithTag("buttonscript").GetComponent<ButtonScript>().SoundPlay(5);
								apply_brakes=true;
								apply_gas=false;
							}
							if(hit.collider.gameObject == GearPad)
							{
                             Debug.Log(hit.collider.gameObject.name);

								if (isForwardGear == true)
								{
									hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearReverse;
									
								}
								else
								{
									hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite=gearForward;
								}
								isForwardGear = !isForwardGear;
							}
					}

					}
				// A release anywhere, on or off the pads, lets go of gas and brake.
				if(Input.GetMouseButtonUp(0))
				{
					apply_brakes=false;
					apply_gas=false;
				}

				if (touchDown == true)
				{

					// Pitch climbs 0.01 a frame while at or below 1.4, so it can settle near 1.41.
					// Without gas it drops 0.02 a frame while above 1, and is raised to 0 if it
					// ever goes negative.
					if (carIdle_audio.pitch <= 1.4f)
					{
						carIdle_audio.pitch = carIdle_audio.pitch + 0.01f;

					}
				}
				else if (touchDown == false)
				{
					if(carIdle_audio.pitch >1f)
					{
						carIdle_audio.pitch = carIdle_audio.pitch - 0.02f;
					}
					else if (carIdle_audio.pitch < 0f)
					{
						carIdle_audio.pitch =0f;
					}
				}
		}
		else
		{
			bool gasPadTouch = false;
				// First pass: touches that begin on a pad set the flags, and a touch ending on gas
				// or brake clears both.
				while(n<touchCount && !isGameOver)
				{
						touch = Input.GetTouch(n);
						ray = hcamera.ScreenPointToRay(touch.position);
						if(Physics.Raycast(ray, out hit))
						{
							if(touch.phase==TouchPhase.Began)
							{
								if(hit.collider.gameObject == hornButton && StartTheCar == true)
								{
									audio.PlayOneShot(hornSound);
								}

								if(hit.collider.gameObject == GasPad)
								{
									apply_gas=true;
									apply_brakes=false;
									touchDown = true;
		
								}
								if(hit.collider.gameObject == BreakPad)
								{
									apply_brakes=true;
									apply_gas=false;
								}
								if(hit.collider.gameObject == GearPad)
								{
									if(isForwardGear == true)
									{
										hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite = gearReverse;
									
									}
									else
									{
										hit.collider.gameObject.GetComponent<SpriteRenderer>().sprite=gearForward;
									}
									isForwardGear = !isForwardGear;
								}

							}

						if(touch.phase==TouchPhase.Ended)
						{
							if(hit.collider.gameObject == GasPad || hit.collider.gameObject == BreakPad)
							{
								power=0f;
								brake=0f;
								apply_brakes=false;
								apply_gas=false;
							}
						}
					}
					n++;
				}

						// Second pass: touchDown is true if any current touch, in any phase, lies
						// over the gas pad; the loop stops at the first one found.
						touchDown = false;
					n=0;
					while(n<touchCount && !isGameOver)
					{
						touch = Input.GetTouch(n);
						ray = hcamera.ScreenPointToRay(touch.position);
						if(Physics.Raycast(ray, out hit))
						{
							if(hit.collider.gameObject == GasPad)
							{
								touchDown = true;
								break;
							}
						}
						n++;
					}

				// Holding gas keeps apply_gas set while pitch has not passed 1.4. With no touch on
				// gas, power and gas are cleared on frames where pitch is still at least 1.
				if(carIdle_audio.isPlaying && touchDown)
				{
					if(carIdle_audio.pitch <=1.4f)
					{
						carIdle_audio.pitch = carIdle_audio.pitch + 0.01f;
						apply_gas = true;
						apply_brakes = false;
					}
				}
				else if (carIdle_audio.isPlaying && touchDown == false)
				{
					if(carIdle_audio.pitch >=1f)
					{
						carIdle_audio.pitch = carIdle_audio.pitch - 0.02f;
						power = 0f;
						brake = 0f;
						apply_gas = false;
					}
				}
		}

		// Gas is checked first, so it wins if both flags are set. With enginePower 500, forward
		// gives 0.6 × 500 = 300 torque and reverse gives −300.
		if(apply_gas==true)
		{
			
			GasPad.transform.localRotation = Quaternion.Euler(30f,0f,0f);

            if (isForwardGear == true)
			{
				power=0.6f;//Gas Full press
			}
			else 
			{
				power=-0.6f;
			}

		}

		else if(apply_brakes==true)
		{
			BreakPad.transform.localRotation = Quaternion.Euler(30f,0f,0f);
			
			rigidbody.centerOfMass = Center_of_Mass_Break;
			// Brake torque scales with body mass: a 2000 kg body gets 100 per wheel.
			brake=rigidbody.mass*0.05f;
		}

		power=power*enginePower;
			GetCollider (0).steerAngle = steer;
			GetCollider (1).steerAngle = steer;
			
			// Braking zeroes the motor torque on every wheel.
			if (brake > 0)
			{
				GetCollider (0).brakeTorque = brake;
				GetCollider (1).brakeTorque = brake;
				GetCollider (2).brakeTorque = brake;
				GetCollider (3).brakeTorque = brake;
				GetCollider (0).motorTorque = 0f;
				GetCollider (1).motorTorque = 0f;
				GetCollider (2).motorTorque = 0f;
				GetCollider (3).motorTorque = 0f;
			}
			else
			{
				GetCollider (0).brakeTorque = 0f;
				GetCollider (1).brakeTorque = 0f;
				GetCollider (2).brakeTorque = 0f;	
				GetCollider (3).brakeTorque = 0f;	
				// Rear colliders 2 and 3 always get power; the front pair gets it only in
				// four-wheel drive. Zeroing brake torque here also releases the hold set by Pause.
				GetCollider (2).motorTorque = power;
				GetCollider (3).motorTorque = power;
				if(isFourWheelDrive)
				{
					GetCollider (0).motorTorque = power;
					GetCollider (1).motorTorque = power;
				}

			}

			// Preference "steering" 0 turns the front disks to the collider angle. Any other value
			// follows device tilt at 20 degrees per unit of acceleration x, so x = 0.5 gives 10
			// degrees.
			if(PlayerPrefs.GetInt("steering")==0)
			 {
				frdisks[0].localRotation = Quaternion.Euler (0.0f,GetCollider(0).steerAngle, 0.0f);
				frdisks[1].localRotation = Quaternion.Euler (0.0f, GetCollider (1).steerAngle, 0.0f);
			}
			else
			{
				frdisks[0].localRotation = Quaternion.Euler (0.0f,Input.acceleration.x*20f, 0.0f);
				frdisks[1].localRotation = Quaternion.Euler (0.0f, Input.acceleration.x*20f, 0.0f);
			}
			// rpm × 6 is degrees per second (360 / 60), so a wheel at 60 rpm turns its mesh 360
			// degrees a second, scaled by frame time.
			tyre[0].Rotate(GetCollider(0).rpm*6*Time.deltaTime,0f,0f);
			tyre[1].Rotate(GetCollider(1).rpm*6*Time.deltaTime,0f,0f);
			tyre[2].Rotate(GetCollider(2).rpm*6*Time.deltaTime,0f,0f);
			tyre[3].Rotate(GetCollider(3).rpm*6*Time.deltaTime,0f,0f);
			// Collision handling comes back once half a second has passed since timeToCollide.
			if(Time.timeSinceLevelLoad - timeToCollide > 0.5f  && isCollisionEnable == false)
			{
				isCollisionEnable = true;
			}
		}
	}

	public void stopAllSounds()
	{
		carIdle_audio.Stop();
	}

	/// <summary>
	/// Fetches the component on every call; n must be 0 to 3.
	/// </summary>
	WheelCollider GetCollider (int n)
	{

			return wheels[n].gameObject.GetComponent<WheelCollider>();

	}
	
	/// <summary>
	/// Pause(false) only clears isPaused; the first Update after it rewrites the brake torque.
	/// </summary>
	public void Pause(bool val)
	{

		isPaused = val;
		power=0f;
		brake=0f;
		apply_brakes=false;
		apply_gas=false;
		// Pausing holds all four wheels with 0.9 times mass in brake torque and cuts the drive,
		// so the truck stays put.
		GetCollider(0).brakeTorque = rigidbody.mass*0.9f;
		GetCollider(1).brakeTorque = rigidbody.mass*0.9f;
		GetCollider(2).brakeTorque = rigidbody.mass*0.9f;
		GetCollider(3).brakeTorque = rigidbody.mass*0.9f;
		
		GetCollider(0).motorTorque = 0;
		GetCollider(1).motorTorque = 0;
		GetCollider(2).motorTorque = 0;
		GetCollider(3).motorTorque = 0;
	}

	void SetGameOverWithCrash(bool val)
	{
		isGameOver = val;
	}

	void OnCollisionEnter(Collision collision)
	{
	}
	void OnCollisionStay(Collision collision)
	{

	}

	/// <summary>
	/// These three checks look only at the first touch's phase and return false when there are no
	/// touches.
	/// </summary>
	bool isTouchDown()
	{
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Began)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		return false;
	}
	bool isTouchMoved()
	{
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		return false;
	}
	bool isTouchEnded()
	{
		if(Input.touchCount > 0)
		{
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		return false;
	}
}
