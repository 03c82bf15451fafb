/*
 * Animates a two-stage socket on click. Opening turns the pin while sliding the shield, then
 * swings the shield. Closing plays the stages in reverse order with every axis negated.
 * OnMouseDown arms the first stage's timer, and Update drives the stages, each lasting 2.5
 * seconds, handing off through the ok flag so each next stage is armed once. Every frame the open
 * state is pushed to CPUSlot, so a part can be installed or removed only while open is true.
 */
using UnityEngine;
using UnityEngine.UI;

public class LGASlot : MonoBehaviour {

	public GameObject pinRotationPoint;
	public GameObject pin;
	public GameObject shieldRotationPoint;
	public GameObject shield;

	/// <summary>
	/// Accepted values are "up", "down", "left", "right", "front" and "back"; any other string
	/// leaves that part still while the timers keep running.
	/// </summary>
	public string pinRotationDirection;
	public string shieldMovementDirection;
	public string shieldRotationDirection;

	public int pinRotationSpeed;
	public int shieldRotationSpeed;

	public float shieldMovementSpeed;

	public Slot CPUSlot;

	/// <summary>
	/// Seconds left in the pin stage; the shield slide runs alongside the pin under the same timer.
	/// </summary>
	public float pinTimer = 0;
	public bool opening = false;
	public bool closing = false;
	public bool open = false;
	/// <summary>
	/// Seconds left in the shield-swing stage.
	/// </summary>
	public float shieldTimer = 0;

	/// <summary>
	/// True until the second stage of the current move is armed; OnMouseDown sets it back to true.
	/// </summary>
	public bool ok = true;

	public GameController controller;

	// Use this for initialization
	void Start () {
		controller = Camera.main.GetComponent<GameController>();
	}
	
	// Update is called once per frame
	void Update () {

		// Open stays true through the whole close and turns false only when closing finishes, so
		// the slot and its first child stay usable until then.
		CPUSlot.canInstall = open;

		if(CPUSlot.transform.childCount > 0)
		{
			CPUSlot.transform.GetChild(0).GetComponent<ComponentPC>().ok = open;
			CPUSlot.transform.GetChild(0).GetComponent<ComponentPC>().canBeUninstalled = open;
		}

		// With pinRotationSpeed 36 the pin turns about 36 × 2.5 = 90 degrees, plus up to one frame
		// more, since the timer is checked before the step that takes it below zero.
		if(opening)
		{
			if(pinTimer > 0)
			{
				// Up and down turn about the world up axis; the other directions use this object's
				// local axes.
				if(pinRotationDirection == "up")
					pin.transform.RotateAround(pinRotationPoint.transform.position, Vector3.up, pinRotationSpeed * Time.deltaTime);
				if(pinRotationDirection == "down")
					pin.transform.RotateAround(pinRotationPoint.transform.position, -Vector3.up, pinRotationSpeed * Time.deltaTime);

				if(pinRotationDirection == "right")
					pin.transform.RotateAround(pinRotationPoint.transform.position, transform.right, pinRotationSpeed * Time.deltaTime);
				if(pinRotationDirection == "left")
					pin.transform.RotateAround(pinRotationPoint.transform.position, -transform.right, pinRotationSpeed * Time.deltaTime);

				if(pinRotationDirection == "front")
					pin.transform.RotateAround(pinRotationPoint.transform.position, transform.forward, pinRotationSpeed * Time.deltaTime);
				if(pinRotationDirection == "back")
					pin.transform.RotateAround(pinRotationPoint.transform.position, -transform.forward, pinRotationSpeed * Time.deltaTime);

				if(shieldMovementDirection == "up")
					shield.transform.Translate(transform.up * Time.deltaTime * shieldMovementSpeed);
				if(shieldMovementDirection == "down")
					shield.transform.Translate(-transform.up * Time.deltaTime * shieldMovementSpeed);
				
				if(shieldMovementDirection == "left")
					shield.transform.Translate(-transform.right * Time.deltaTime * shieldMovementSpeed);
				if(shieldMovementDirection == "right")
					shield.transform.Translate(transform.right * Time.deltaTime * shieldMovementSpeed);
				
				if(shieldMovementDirection == "front")
					shield.transform.Translate(transform.forward * Time.deltaTime * shieldMovementSpeed);
				if(shieldMovementDirection == "back")
					shield.transform.Translate(-transform.forward * Time.deltaTime * shieldMovementSpeed);
			
				pinTimer -= Time.deltaTime;
			}
			else if(shieldTimer <= 0 && ok)
			{
				shieldTimer = 2.5f;
				ok = false;
			}

			// Checked after the hand-off above, so the shield starts turning on the same frame it
			// is armed.
			if(shieldTimer > 0)
			{
				if(shieldRotationDirection == "up")
					shield.transform.RotateAround(shieldRotationPoint.transform.position, transform.up, shieldRotationSpeed * Time.deltaTime);
				if(shieldRotationDirection == "down")
					shield.transform.RotateAround(shieldRotationPoint.transform.position, -transform.up, shieldRotationSpeed * Time.deltaTime);
				
				if(shieldRotationDirection == "right")
					shield.transform.RotateAround(shieldRotationPoint.transform.position, transform.right, shieldRotationSpeed * Time.deltaTime);
				if(shieldRotationDirection == "left")
					shield.transform.RotateAround(shieldRotationPoint.transform.position, -transform.right, shieldRotationSpeed * Time.deltaTime);
				
				if(shieldRotationDirection == "front")
					shield.transform.RotateAround(shieldRotationPoint.transform.position, transform.forward, shieldRotationSpeed * Time.deltaTime);
				if(shieldRotationDirection == "back")
					shield.transform.RotateAround(shieldRotationPoint.transform.position, -transform.forward, shieldRotationSpeed * Time.deltaTime);
			
				shieldTimer -= Time.deltaTime;
			}
			else if(!ok)
			{
				opening = false;
				open = true;
			}
		}

		// The shield swings back first, then the pin turns back while the shield slides back, each
		// using the negated axis of its opening counterpart.
		if(closing)
		{
			if(shieldTimer > 0)
			{
				if(shieldRotationDirection == "up")
					shield.transform.RotateAround(shieldRotationPoint.transform.position, -transform.up, shieldRotationSpeed * Time.deltaTime);
				if(shieldRotationDirection == "down")
					shield.transform.RotateAround(shieldRotationPoint.transform.position, transform.up, shieldRotationSpeed * Time.deltaTime);
				
				if(shieldRotationDirection == "right")
					shield.transform.RotateAround(shieldRotationPoint.transform.position, -transform.right, shieldRotationSpeed * Time.deltaTime);
				if(shieldRotationDirection == "left")
					shield.transform.RotateAround(shieldRotationPoint.transform.position, transform.right, shieldRotationSpeed * Time.deltaTime);
				
				if(shieldRotationDirection == "front")
					shield.transform.RotateAround(shieldRotationPoint.transform.position, -transform.forward, shieldRotationSpeed * Time.deltaTime);
				if(shieldRotationDirection == "back")
					shield.transform.RotateAround(shieldRotationPoint.transform.position, transform.forward, shieldRotationSpeed * Time.deltaTime);
			
				shieldTimer -= Time.deltaTime;
			}
			else if(pinTimer <= 0 && ok)
			{
				pinTimer = 2.5f;
				ok = false;
			}

			if(pinTimer > 0)
			{
				if(pinRotationDirection == "up")
					pin.transform.RotateAround(pinRotationPoint.transform.position, -Vector3.up, pinRotationSpeed * Time.deltaTime);
				if(pinRotationDirection == "down")
					pin.transform.RotateAround(pinRotationPoint.transform.position, Vector3.up, pinRotationSpeed * Time.deltaTime);
				
				if(pinRotationDirection == "right")
					pin.transform.RotateAround(pinRotationPoint.transform.position, -transform.right, pinRotationSpeed * Time.deltaTime);
				if(pinRotationDirection == "left")
					pin.transform.RotateAround(pinRotationPoint.transform.position, transform.right, pinRotationSpeed * Time.deltaTime);
				
				if(pinRotationDirection == "front")
					pin.transform.RotateAround(pinRotationPoint.transform.position, -transform.forward, pinRotationSpeed * Time.deltaTime);
				if(pinRotationDirection == "back")
					pin.transform.RotateAround(pinRotationPoint.transform.position, transform.forward, pinRotationSpeed * Time.deltaTime);

				if(shieldMovementDirection == "up")
					shield.transform.Translate(-transform.up * Time.deltaTime * shieldMovementSpeed);
				if(shieldMovementDirection == "down")
					shield.transform.Translate(transform.up * Time.deltaTime * shieldMovementSpeed);
				
				if(shieldMovementDirection == "left")
					shield.transform.Translate(transform.right * Time.deltaTime * shieldMovementSpeed);
				if(shieldMovementDirection == "right")
					shield.transform.Translate(-transform.right * Time.deltaTime * shieldMovementSpeed);
				
				if(shieldMovementDirection == "front")
					shield.transform.Translate(-transform.forward * Time.deltaTime * shieldMovementSpeed);
				if(shieldMovementDirection == "back")
					shield.transform.Translate(transform.forward * Time.deltaTime * shieldMovementSpeed);

				pinTimer -= Time.deltaTime;
			}
			else if(!ok)
			{
				closing = false;
				open = false;
			}
		}
		
	}

	/// <summary>
	/// A click starts opening when shut and idle, and closing when open and idle; clicks while
	/// either move runs fall through both checks, since open stays true during closing.
	/// </summary>
	void OnMouseDown()
	{
		if(!open && !opening)
		{
			opening = true;
			// The pin stage starts at once; the shield stage is armed later in Update.
			pinTimer = 2.5f;
			ok = true;
		}
		else if(!opening && !closing)
		{
			closing = true;
			ok = true;
			// Closing starts with the shield stage; pinTimer is armed after it ends.
			shieldTimer = 2.5f;
		}
	}
}
