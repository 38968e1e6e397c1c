// The start: one session of the game on the stand-in engine, played with the mouse; what the game
// logs shows on the console.
using UnityEngine;

// Loading takes effect at the end of the first frame, and the second frame runs Start on the new
// scene's scripts.
Engine.Start(0, Scenes.All);
Engine.Frame();
Debug.Log("-- main menu: Play");
Application.LoadLevel(1);
Engine.Frame(2);
Debug.Log("-- vehicle selection: " + GameObject.Find("Cash").GetComponent<UILabel>().text + ", select " + PlayerPrefs.GetString("SelectedTractor"));
Scenes.Click("Select");
Debug.Log("-- level selection: open Level1");
Scenes.Click("Level1");
Engine.Frame();
// Scenes lays the wheels out so that 0 and 1 are the front pair and 2 and 3 the rear pair.
WheelCollider front = GameObject.Find("Excavator/Exca0/Wheel0").GetComponent<WheelCollider>();
WheelCollider rear = GameObject.Find("Excavator/Exca0/Wheel2").GetComponent<WheelCollider>();
Scenes.Mouse("Gas", true);
Engine.Frame(30);
Debug.Log("-- gas held for a second: rear motor torque " + rear.motorTorque);
Input.mouseHeld = false;
Engine.Frame();
// This is a quarter turn clockwise. Rotation sums the changes to -90 degrees, so steer becomes 90
// / divider, clamped to maxSteer.
Scenes.Drag("SteeringWheel", 0, -30, -60, -90);
Engine.Frame();
Debug.Log("-- wheel a quarter turn right: front steer angle " + front.steerAngle);
Input.mouseHeld = false;
Engine.Frame();
Debug.Log("-- the truck is driven onto the spot");
GameObject.Find("Excavator/Exca0").transform.position = GameObject.FindWithTag("Parking").transform.position + Vector3.up;
Engine.Frame();
// The lever is tapped once per load, Scenes.Loads times in all.
for (int i = 0; i < Scenes.Loads; i++)
{
	Debug.Log("-- lever tapped, timer " + GameObject.Find("Timer").GetComponent<UILabel>().text);
	Scenes.Click("JoyStick");
	Engine.Seconds(6.2f);
}
// The cast uses Object's bool conversion, so it is true only when Find saw the dialog active.
Debug.Log("-- success dialog shown: " + (bool)GameObject.Find("Success") + "; OpenLevels = " + PlayerPrefs.GetInt("OpenLevels") + ", cash = " + PlayerPrefs.GetInt("cash"));
Scenes.Click("Next");
Debug.Log("-- next: scene " + Application.loadedLevel);
