/*
 * Three Unity components for a touch-driven driving game: one fills two columns of twelve UI texts
 * from saved float arrays when enabled, one follows the car with a damped chase camera, and one
 * drives the car's wheel colliders from touch and tilt input. The controller computes the speed on
 * each physics step in Controle, and Update reuses that value to set the engine pitch from gear
 * bands. Trigger contacts either end the run or reveal the start trigger, depending on a saved lap
 * mode.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

[System.Serializable]
public class highscore_list_on_levels : MonoBehaviour
{
	public Text[] one_way_highscore_scored_list;
	public Text[] two_way_highscore_scored_list;
	private float[] highscore_acheived_one_way;
	private float[] highscore_acheived_two_way;
	private int i = 0;
	
	public virtual void OnEnable()
	{
		highscore_acheived_one_way = new float[12];
		highscore_acheived_two_way = new float[12];
		highscore_acheived_one_way = PlayerPrefsX.GetFloatArray("highscore_list_half_lap");
		highscore_acheived_two_way = PlayerPrefsX.GetFloatArray("highscore_list_full_lap");
		i = 0;
		// The loop reads indices 0 to 11 of both loaded arrays and both Text arrays, so each needs
		// at least twelve entries.
		while (i < 12)
		{
			// A stored value of exactly 200 is shown as a blank text. Any other value is shown
			// with one decimal, so 45.27 becomes "45.3".
			if (highscore_acheived_one_way[i] == 200f)
			{
				one_way_highscore_scored_list[i].text = " ";
			}
			else
			{
				one_way_highscore_scored_list[i].text = highscore_acheived_one_way[i].ToString("f1");
			}
			if (highscore_acheived_two_way[i] == 200f)
			{
				two_way_highscore_scored_list[i].text = " ";
			}
			else
			{
				two_way_highscore_scored_list[i].text = highscore_acheived_two_way[i].ToString("f1");
			}
			i++;
		}
	}
}

[System.Serializable]
public class CameraScript : MonoBehaviour
{
	public Transform car;
	public float rotationDamping = 3f;
	public float heightDamping = 2f;
	public float height = 29;
	public float distance = 6.4f;
	public float defaultFOV = 60;
	public bool fps_enabled = false;
	public Quaternion currentRotation;
	public float myHeight;
	private Vector3 rotationVector;
	
	public virtual void Start()
	{
		
	}
	
	public virtual void Update()
	{
		// FixedUpdate sets rotationVector.y to the car's yaw, plus 180 while reversing, so the
		// camera stays behind the direction of travel.
		float wantedRotationAngle = rotationVector.y;
		float wantedHeight = car.position.y + height;
		float currentRotationAngle = transform.eulerAngles.y;
		myHeight = transform.position.y;
		// The interpolation factor is damping times frame time. With rotationDamping 3 at 60 fps
		// it is 0.05, which closes 5% of the remaining gap each frame.
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		myHeight = Mathf.Lerp(myHeight, wantedHeight, heightDamping * Time.deltaTime);
		currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);
		fps_modification();
	}
	
	public virtual void FixedUpdate()
	{
		// The velocity is converted to the car's local space, so a local z below -0.5 means the
		// car is moving backward.
		if (car.InverseTransformDirection(car.rigidbody.velocity).z < -0.5f)
		{
			rotationVector.y = car.eulerAngles.y + 180;
		}
		else
		{
			rotationVector.y = car.eulerAngles.y;
		}
	}
	
	public virtual void fps_modification()
	{
		// The camera is placed distance units back along the damped yaw, then given the damped
		// height. LookAt runs last so it aims from the final position.
		transform.position = car.position;
		transform.position = transform.position - currentRotation * Vector3.forward * distance;
		Vector3 position = transform.position;
		position.y = myHeight;
		transform.position = position;
		transform.LookAt(car);
	}
}

[System.Serializable]
public class CarControlerScript : MonoBehaviour
{
	public Rigidbody carObject;
    public WheelCollider wheelFL;
	public WheelCollider wheelFR;
	public WheelCollider wheelRL;
	public WheelCollider wheelRR;
	private float maxTorque = 30;
	public Transform wheelFLTrans;
	public Transform wheelFRTrans;
	public Transform wheelRLTrans;
	public Transform wheelRRTrans;
	public float lowSpeedSteerAngle = 10;
	public float HighSpeedSteerAngle = 1;
	public float lowestSteerAtSpeed = 2;
	public int decellerationSpeed = 150;
	public float CurrentsteerAngle;
	public float currentSpeed;
	public float topSpeed = 150;
	public float direction;
	public int rev_forward = 1;
	public int[] gearRatio;
	public float maxReverse_speed = 20;
	
	public Text time;
	public Text speed;
	
	public float stopwatch;
	public Camera fps_view;
	public Camera tpv;
	public GameObject reverse_canvas;
	private int full_lap_mode;
	
	public float center_mass;
	public bool gameover = false;
	public GameObject start_trigger;
	public float total_rotation;
	
	private float time_tofreeze;
	public float score_attained;
	public float highscore_current_level;
	
	public highscore_manager highscore_manager;
	public bool playing_first_time;
	public bool higscore_manager_called;
	public GameObject return_back_notification;
	private bool return_back_note_bool = false;
	private float timout;
	
	[System.NonSerialized()]
	private static bool first_time_open_main_menu;
	
	public virtual void Awake()
	{
		// The static flag survives scene loads, so only the first Awake in the process redirects
		// to main_menu.
		if (!first_time_open_main_menu)
		{
			Application.LoadLevel("main_menu");
			first_time_open_main_menu = true;
		}
	}
	
	public virtual void Start()
	{
		start_trigger.SetActive(false);
		// A value of 0, which is also the result when the key is absent, makes the half_lap
		// trigger end the run.
		full_lap_mode = PlayerPrefs.GetInt("setto_1way");
		Vector3 center_of_mass = rigidbody.centerOfMass;
		center_of_mass.y = center_mass;
		rigidbody.centerOfMass = center_of_mass;
		fps_view.enabled = true;
		return_back_notification.SetActive(false);
		return_back_note_bool = false;
	}
	
	public virtual void FixedUpdate() => Controle();

	public virtual void Update() => EngineSound();

	public virtual void Controle()
	{
		Touch playertouch = new Touch();
		var third_of_width = Screen.width / 3;
		// Wheel circumference times rpm times 60, divided by 1000. With radius 0.4 and rpm 500
		// this gives 75.4, rounded to 75. Negative rpm gives a negative speed, which the reverse
		// limit checks.
		currentSpeed = ((((2 * Mathf.PI) * wheelRL.radius) * wheelRL.rpm) * 60) / 1000;
		currentSpeed = Mathf.Round(currentSpeed);
		if (Input.touchCount > 0)
		{
			playertouch = Input.GetTouch(0);
			// The right third of the screen drives and the left third brakes.
			if (!(playertouch.position.x <= third_of_width * 2))
			{
				// Torque is only set for a Stationary touch, and cut past top speed or the reverse
				// limit. A Began or Moved touch between them leaves the previous motor torque in place.
				if (!(currentSpeed >= topSpeed) && playertouch.phase == TouchPhase.Stationary && !(currentSpeed <= -maxReverse_speed))
				{
					wheelRR.brakeTorque = 0;
					wheelRL.brakeTorque = 0;
					wheelRR.motorTorque = rev_forward * maxTorque;
					wheelRL.motorTorque = rev_forward * maxTorque;
				}
				else if(!(currentSpeed <= topSpeed) || currentSpeed <= -maxReverse_speed)
				{
					wheelRR.motorTorque = 0;
					wheelRL.motorTorque = 0;
				}
			}
			// Any touch outside the left third, or one that is not Stationary, releases the
			// brakes.
			if (!(playertouch.position.x < 0) && !(playertouch.position.x > third_of_width) && playertouch.phase == TouchPhase.Stationary)
			{
				wheelRR.brakeTorque = decellerationSpeed;
				wheelRL.brakeTorque = decellerationSpeed;
			}
			else
			{
				wheelRR.brakeTorque = 0;
				wheelRL.brakeTorque = 0;
			}
		}
		else
		{
			// With no touch the car coasts, with no torque and no brakes.
			wheelRR.motorTorque = 0;
			wheelRL.motorTorque = 0;
			wheelRR.brakeTorque = 0;
			wheelRL.brakeTorque = 0;
		}
		direction = Input.acceleration.x;
		// The tilt on x is scaled by 30, so a tilt of 0.5 steers 15 degrees.
		CurrentsteerAngle = direction * 30;
		wheelFL.steerAngle = CurrentsteerAngle;
		wheelFR.steerAngle = CurrentsteerAngle;
	}
	
	public virtual void change_to_reverse()
	{
		// Only 1 and -1 are swapped. Any other value stays as it is.
		if (rev_forward == 1)
		{
			rev_forward = -1;
		}
		else if(rev_forward == -1)
		{
			rev_forward = 1;
		}
	}
	
	public virtual void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "half_lap")
		{
			if (full_lap_mode == 0)
			{
				gameover = true;
			}
			else
			{
				// start_trigger was disabled in Start, so in full-lap mode the finish only becomes
				// reachable after the half_lap trigger.
				start_trigger.SetActive(true);
				return_back_note_bool = true;
			}
		}
        if (col.gameObject.tag == "start_trigger")
        {
			gameover = true;
        }
	}
	
	public virtual void EngineSound()
	{
		var i = 0;
		// This finds the first threshold above the current speed, so gearRatio must be ascending.
		for (; i < gearRatio.Length; i++)
		{
			if (!(gearRatio[i] <= currentSpeed))
			{
				break;
			}
		}
		// At or above the last threshold the pitch is left unchanged.
		if (i == gearRatio.Length)
		{
			return;
		}
		float StartGear = 0;
		float EndGear = 0;
		if (i == 0)
		{
			StartGear = 0;
		}
		else
		{
			StartGear = gearRatio[i - 1];
		}
		EndGear = gearRatio[i];
		// The pitch runs from 1 to 2 across a band. With thresholds {20,40} and speed 30, i is 1,
		// so (30-20)/(40-20)+1 gives 1.5.
		float pitch = (currentSpeed - StartGear) / (EndGear - StartGear) + 1;
		audio.pitch = pitch;
	}

	public virtual float returnspeed() => currentSpeed;
	
	public virtual void changeView()
	{
		if (!fps_view.enabled)
		{
			tpv.enabled = false;
			fps_view.enabled = true;
		}
		else
		{
			tpv.enabled = true;
			fps_view.enabled = false;
		}
	}
}
