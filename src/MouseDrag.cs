/*
 * Drags a part toward its slot and snaps it in. The part turns green within minDist of the slot,
 * the scroll wheel sets its hold distance, and releasing it close enough seats it.
 */
using UnityEngine;

public class MouseDrag : MonoBehaviour
{
    public float speed = 5.0f;
    public float maxSpeed = 15.0f;
    private float length;
    private Transform dragObj = null;
    private RaycastHit hit;
    public float dist;
    public float minDist;
    public GameObject slot;
    public bool notRestrained = true;
    public bool installed = false;
    public Renderer[] rend;

    // Start is called before the first frame update
    void Start()
    {
        rend = GetComponentsInChildren<Renderer>();
    }

    // Update is called once per frame
    void Update()
    {
        dist = Vector3.Distance(this.transform.position, slot.transform.position);
        length += Input.GetAxis("Mouse ScrollWheel");

        if (dist < minDist && !installed)
        {
            foreach (var r in rend)
            {
                r.material.color = Color.green;
            }
        }
        else
        {
            foreach (var r in rend)
            {
                r.material.color = Color.white;
            }
        }

        // More than 0.5 units from the slot, the part is detached so it stops following the slot.
        if (dist > 0.5) this.transform.parent = null;
    }

    void OnMouseUp()
    {
        dragObj = null;

        if (dist < minDist)
        {
            // Turning kinematic stops physics from moving the part. Zeroed local position and
            // rotation then seat it exactly on the slot.
            this.GetComponent<Rigidbody>().isKinematic = true;
            this.transform.parent = slot.transform;
            this.transform.localPosition = Vector3.zero;
            this.transform.localRotation = Quaternion.identity;
            installed = true;
        }
    }

    void OnMouseDrag()
    {
        // Aims from the screen centre where the crosshair is, not from the pointer.
        Ray ray = Camera.main.ViewportPointToRay(new Vector3(0.5f, 0.5f, 0));

        if (!dragObj)
        {
            // On the first drag frame, the rigidbody under the crosshair is grabbed and its hit
            // distance becomes the hold length.
            if (Physics.Raycast(ray, out hit) && hit.rigidbody)
            {
                dragObj = hit.transform;
                length = hit.distance;
                this.GetComponent<Rigidbody>().isKinematic = false;
                installed = false;
            }
        }
        else
        {
            // Velocity is the gap times speed, capped at maxSpeed: a 4 unit gap at speed 5 gives
            // 20, which is scaled down to 15.
            Vector3 force = (ray.GetPoint(length) - dragObj.position) * speed;
            dragObj.rotation = slot.transform.rotation;

            if (force.magnitude > maxSpeed) force *= maxSpeed / force.magnitude;
            dragObj.GetComponent<Rigidbody>().velocity = force;
        }
    }
}
