/*
 * Runs one parking level. A downward raycast from the vehicle snaps it onto the parking reference
 * when it drives over a collider named Park or Park2. After that, a click on the joystick sprite
 * starts a dig cycle: the clip plays, the mid body slerps out and back, and a mouth object is
 * toggled and later dropped with a rigidbody. RotateLeft then either re-arms the joystick or, once
 * pickCount reaches howManyTimes, reports success. A per-level countdown reports failure at zero,
 * and isGamePaused and isGameWon are public static so other code can read or set them.
 */
using UnityEngine;
using System.Collections;

public class ParkScript : MonoBehaviour {
    /// <summary>
    /// Number of picks that ends the level; RotateLeft compares it with pickCount after
    /// AddRigidbody has already counted the current pick, so with 2 the second joystick press wins.
    /// </summary>
    public int howManyTimes;
    public GameObject fillAgainTextMesh;//FillAgainTextMesh
    public Camera cam;
    public GameObject parkingRef;
    public GameObject exc;
    public GameObject excMidBody;
    public GameObject time;

    public AnimationClip excAnimation;
    public GameObject joyStick;
    public Sprite joyStickForward;
    public Sprite joyStickReverse;
    public GameObject[] excMoveObject;
    public GameObject[] excMouthObject;
    RaycastHit hit;
    Ray ray;
    Quaternion restRotation;
    public int countnn;
    private bool isPressedJoyStick;
    private bool isRotate;
    private bool isRotateBack;
    private bool isParked;
    private float bodyRotate;
    private int pickCount;
    public GameObject buttonScript;
    public float timeToCompleteTarget;
    float fullTime;
    bool isTimeComplete;
    public static bool isGamePaused;
    public static bool isGameWon;
    GUISkin gui;
    private int cycleCount;
    /// <summary>
    /// Seconds allowed per scene, indexed by Application.loadedLevel, so the scene index must lie
    /// in 0 to 23; it also supplies the total shown after the slash in the time label.
    /// </summary>
    int[] timeToCompleteLevels = { 80, 80, 90, 95, 100, 100, 100, 100, 100, 105, 100, 105, 105, 100, 95, 90, 90, 95, 100, 105,108,90,80,150}; 

    void Awake()
    {
        MoPubAds.hideBanner();
    }
    void Start () {
        gui = Resources.Load("levelnum") as GUISkin;
        parkingRef = GameObject.FindWithTag("Parking");
        isGamePaused = false;
        isGameWon = false;
        buttonScript = GameObject.FindWithTag("buttonscript");
        // For example, scene 2 starts the countdown at 90.
        timeToCompleteTarget = timeToCompleteLevels[Application.loadedLevel];
        isPressedJoyStick = false;
        isRotate = false;
        isParked = false;
        isRotateBack = false;
        pickCount = 0;
        bodyRotate = 0;
        // Captured before any rotation so the return slerp has the starting pose to ease back to.
        restRotation = excMidBody.transform.localRotation;
        Debug.Log("How many Times = " + howManyTimes);
    }

	// Update is called once per frame
    void Update() {

        Vector3 up = transform.TransformDirection(Vector3.up);
        // Casts 20 units along the vehicle's own down direction, so only a trigger surface under
        // the vehicle counts.
        if (Physics.Raycast(transform.position, -up, out hit, 20))
        {
                // isParked makes this run once; kinematic stops physics from moving the car off
                // the snapped spot, which keeps its own height but takes x, z and rotation from
                // the parking reference.
                if (hit.collider.name == "Park" && !isParked)
                {
                    GetComponent<CarController>().DeactiveVehicleControllers();
                    Rotation.stopsteer = false;

                    rigidbody.isKinematic = true;
                    transform.position = new Vector3(parkingRef.transform.position.x, transform.position.y, parkingRef.transform.position.z);
                    transform.rotation = parkingRef.transform.rotation;
                    buttonScript.GetComponent<ButtonScript>().SoundPlay(1);

                    isParked = true;
                    Debug.Log("<color=red> animation </color>");
                }

                // Park2 snaps the same way but wins the level at once, without disabling the
                // vehicle controllers.
                if (hit.collider.name == "Park2" && !isParked)
                {
                    rigidbody.isKinematic = true;
                    transform.position = new Vector3(parkingRef.transform.position.x, transform.position.y, parkingRef.transform.position.z);
                    transform.rotation = parkingRef.transform.rotation;
                    buttonScript.GetComponent<ButtonScript>().SoundPlay(1);

                    isParked = true;
                    isGameWon = true;
                    buttonScript.GetComponent<ButtonScript>().Dia_Success();
                    Debug.Log("<color=red> animation </color>");
                }
        }
        

        if (isRotate)
        {
            bodyRotate += 0.5f;
            Debug.Log("<color=red> is rotate true </color>");
            // Slerp with t of deltaTime times 2 covers a fraction of the remaining angle each
            // frame, so the turn toward 90 degrees yaw eases out rather than ending at a fixed
            // time.
            excMidBody.transform.localRotation = Quaternion.Slerp(excMidBody.transform.localRotation, Quaternion.Euler(0f, 90, 0f), Time.deltaTime * 2);
        }
        if (isRotateBack)
        {
            Debug.Log("<color=red> is rotate back true </color>");
            bodyRotate -= 0.5f;
            excMidBody.transform.localRotation = Quaternion.Slerp(excMidBody.transform.localRotation, restRotation, Time.deltaTime * 2);
        }
        ray = cam.ScreenPointToRay(Input.mousePosition);

        // Clicks are tested only after parking, and the ray comes from the assigned camera at the
        // mouse position.
        if (Input.GetMouseButtonDown(0) && isParked && Physics.Raycast(ray, out hit))
        {
            // isPressedJoyStick blocks a second cycle until RotateLeft clears it.
            if (hit.collider.gameObject == joyStick && !isPressedJoyStick)
            {
                buttonScript.GetComponent<ButtonScript>().SoundPlay(4);
                joyStick.GetComponent<SpriteRenderer>().sprite = joyStickReverse;
                isRotate = true;
                isPressedJoyStick = true;
                animation.Play(excAnimation.name);

                ActivateThetreeInMouth();
                StartCoroutine(AddRigidbody());
                StartCoroutine("RotateRight", animation[excAnimation.name].length);
            }
        }
        

        // Counts down only while not paused or won; because the test is >= 0 the value can dip
        // just below zero for one frame.
        if (timeToCompleteTarget >= 0 && !isGamePaused && !isGameWon)
        {
            timeToCompleteTarget -= Time.deltaTime;
        }

        // The int cast truncates, so 79.6 seconds shows as 79/80.
        time.GetComponent<UILabel>().text = ((int)timeToCompleteTarget) + "/" + timeToCompleteLevels[Application.loadedLevel].ToString();
        
        // isTimeComplete makes the failure dialog open only once.
        if (timeToCompleteTarget <= 0 && !isTimeComplete && !isGameWon)
        {
            buttonScript.GetComponent<ButtonScript>().Dia_Failed();
            isTimeComplete = true;
        }
    }

    void OnCollisionEnter(Collision col)
    {
        // Plays the civilian's Death clip, stops its movement coroutines and shows failure after
        // two seconds; each such collision starts its own FailWait.
        if (col.collider.tag == "Civilian")
        {
            col.gameObject.GetComponent<Animation>().Play("Death");
            col.gameObject.GetComponent<hoMove>().StopAllCoroutines();
            StartCoroutine(FailWait());
        }
    }

    IEnumerator FailWait()
    {
        yield return new WaitForSeconds(2f);
        buttonScript.GetComponent<ButtonScript>().Dia_Failed();
    }

    /// <summary>
    /// Runs after the clip's full length, switches from the outward turn to the return turn and
    /// schedules RotateLeft four seconds later.
    /// </summary>
    IEnumerator RotateRight(float t)
    {
        yield return new WaitForSeconds(t);
        Debug.Log("rotate right");
        isRotate = false;
        isRotateBack = true;
        StartCoroutine("RotateLeft", 4);
    }

    IEnumerator RotateLeft(float t)
    {
        yield return new WaitForSeconds(t);
        // pickCount has been raised by AddRigidbody at half the clip, well before this point, so
        // it already includes the current pick.
        if (howManyTimes == pickCount)
        {
            Debug.Log("GameOver");
            if (timeToCompleteTarget >= 0)
            {
                isGameWon = true;
                buttonScript.GetComponent<ButtonScript>().Dia_Success();
            }
        }
        else
        {
            cycleCount++;
            Debug.Log("rotate left " + cycleCount);
            joyStick.GetComponent<SpriteRenderer>().sprite = joyStickForward;
            isPressedJoyStick = false;
            isRotateBack = false;
            // Toggled each cycle, so the text alternates between shown and hidden.
            ActiveDeactive(fillAgainTextMesh);
            buttonScript.GetComponent<ButtonScript>().SoundPlay(4);
        }
    }

    /// <summary>
    /// Toggles the mouth object for the current pick, which needs excMouthObject to hold at least
    /// howManyTimes entries, and otherwise shortens excMoveObject[0] by one unit of z scale, e.g. 5
    /// to 4.
    /// </summary>
    void ActivateThetreeInMouth()
    {
        ActiveDeactive(excMouthObject[pickCount]);
        if (howManyTimes == pickCount)
        {
            Debug.Log("Exc move Object");
            ActiveDeactive(excMoveObject[0]);
        }
        else
        {
            InCreaseDecreaseSize(excMoveObject[0], -1f);
        }
    }

    void ActiveDeactive(GameObject gobj)
    {
        if (gobj.activeSelf)
        {
            gobj.SetActive(false);
        }
        else
        {
            gobj.SetActive(true);
        }
    }

    void InCreaseDecreaseSize(GameObject gObject, float x)
    {
        gObject.transform.localScale = new Vector3(gObject.transform.localScale.x, gObject.transform.localScale.y, gObject.transform.localScale.z + x);
    }
    IEnumerator AddRigidbody()
    {
        // length minus length/2 is half the clip, e.g. 1.5 s for a 3 s clip.
        yield return new WaitForSeconds(animation[excAnimation.name].length - (animation[excAnimation.name].length / 2));
        Debug.Log("Pickcount = " + pickCount);
        // Unparenting lets the new rigidbody fall freely in world space instead of following the
        // arm.
        excMouthObject[pickCount].transform.parent = null;
        Rigidbody rr = excMouthObject[pickCount].AddComponent<Rigidbody>();
        rr.mass = 30;
        pickCount++;
    }

    void OnGUI()
    {
    }
}
