/*
 * Rotates this object from mouse movement and the LookAround and LookUp axes, keeping yaw and
 * pitch as accumulated angles clamped to set limits. Holding left Control freezes the look. Yaw
 * becomes the local rotation and pitch is multiplied on after it, so pitch turns about the
 * already-yawed left axis.
 */
using UnityEngine;

public class MouseLook : MonoBehaviour {
	enum Axes {MouseXandY, MouseX, MouseY};
	private Axes Axis = Axes.MouseXandY;

	public float sensitivityX = 15F;
	public float sensitivityY = 15F;
	public float minimumX = -360F;
	public float maximumX = 360F;
	public float minimumY = -60F;
	public float maximumY = 60F;
	public float rotationX = 0F;
	public float rotationY = 0F;
	public float lookSpeed = 2f;

	void Update ()
	{
		if (Axis == Axes.MouseXandY && !(Input.GetKey (KeyCode.LeftControl)))
		{
			rotationX += Input.GetAxis("Mouse X") * sensitivityX;
			rotationY += Input.GetAxis("Mouse Y") * sensitivityY;

			// KeyLookAround and KeyLookUp rebuild the rotation themselves, so when LookAround is
			// nonzero the two blocks below are skipped and their result stands.
			Adjust360andClamp ();
            KeyLookAround();
            KeyLookUp();

            if (Input.GetAxis("LookAround") == 0)
            {
                transform.localRotation = Quaternion.AngleAxis(rotationX, Vector3.up);
            }

            if(Input.GetAxis("LookAround") == 0)
            {
                transform.localRotation *= Quaternion.AngleAxis(rotationY, Vector3.left);
            }
		}
	}

    void KeyLookAround()
    {
        rotationX += Input.GetAxis("LookAround") * lookSpeed;
        Adjust360andClamp();
        transform.localRotation = Quaternion.AngleAxis(rotationX, Vector3.up);
    }

    void KeyLookUp()
    {
        rotationY += Input.GetAxis("LookUp") * lookSpeed;
        Adjust360andClamp();
        transform.localRotation *= Quaternion.AngleAxis(rotationY, Vector3.left);
    }

    void Adjust360andClamp()
    {
        // Wraps once by 360 degrees, then clamps, so with the default limits a pitch of 75 becomes
        // 60.
        if (rotationX < -360f)
            rotationX += 360f;
        else if (rotationX > 360f)
            rotationX -= 360f;

        if (rotationY < -360f)
            rotationY += 360f;
        else if (rotationY > 360f)
            rotationY -= 360f;

        rotationX = Mathf.Clamp(rotationX, minimumX, maximumX);
        rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
    }

	void Start ()
	{
        // Make the rigid body not change rotation
		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = true;
	}
}
