/*
 * Drives a first-person player: each frame it checks for a fall, then handles movement, mouse look
 * and torch repair of Panel-tagged targets. Dropping below height 95 switches to a falling state,
 * which calls GameOver, then turns the camera toward the plane nose and pushes the body backward,
 * skipping all input.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    [Header("Stats")]
    public float moveSpeed = 2f;
    public float lookSpeed = 90f;
    public float repairRate = 0.6f;

    [Header("Torch")]
    public float torchLenght = 3f;
    public Vector3 torchOffPos;
    public Vector3 torchOnPos;

    [Header("Items")]
    public GameObject torchMain;
    public GameObject torchMuzzle;
    public GameObject torchFire;
    public GameObject planeNose;

    GameObject cam;
    bool isFalling;
    Rigidbody rBody;
    RaycastHit hit;

    void Start()
    {
        cam = Camera.main.gameObject;
        rBody = GetComponent<Rigidbody>();
    }

    void Update()
    {
        if (isFalling)
        {
            LookAtPlane();
            // Force is applied once per frame, so the total push depends on frame rate.
            rBody.AddForce(Vector3.back * 300f);
            return;
        }
        CheckDeath();
        Move();
        Look();
        Repair();
    }

    void Move()
    {
        Vector2 moveInput = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
        transform.Translate(new Vector3(moveInput.x, 0, moveInput.y) * moveSpeed * Time.deltaTime, Space.Self);
    }

    void Look()
    {
        Vector2 lookInput = new Vector2(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
        // Yaw turns the whole body around its up axis, while pitch turns only the camera, so
        // movement stays level.
        transform.Rotate(transform.up, lookSpeed * lookInput.x * Time.deltaTime, Space.World);
        cam.transform.Rotate(cam.transform.right, -lookInput.y * lookSpeed * Time.deltaTime, Space.World);
    }

    void Repair()
    {
        if (Input.GetMouseButton(0))
        {
            // When nothing is within torchLenght, the torch keeps its last state until the button
            // is released.
            if (Physics.Raycast(torchMuzzle.transform.position, torchMuzzle.transform.forward, out hit, torchLenght))
            {
                if (hit.transform.tag == "Panel")
                {
                    torchFire.SetActive(true);
                    torchMain.transform.localPosition = torchOnPos;
                    // Per-frame amount; with repairRate 0.6 a panel receives 0.6 per second of
                    // steady holding.
                    hit.transform.GetComponent<DamagePanel>().Repair(repairRate * Time.deltaTime);
                }
                else
                {
                    torchFire.SetActive(false);
                    torchMain.transform.localPosition = torchOffPos;
                }
            }
        }
        if (Input.GetMouseButtonUp(0))
        {
            torchFire.SetActive(false);
            torchMain.transform.localPosition = torchOffPos;
        }
    }

    private void CheckDeath()
    {
        // The isFalling check lets GameOver fire only once.
        if (transform.position.y < 95f && !isFalling)
        {
            isFalling = true;
            FindObjectOfType<GameManager>().GameOver();
        }
    }

    void LookAtPlane()
    {
        Vector3 lookVector = planeNose.transform.position - cam.transform.position;
        // Lerp clamps its factor to 1, so with lookSpeed 90 at 60 fps (factor 1.5) the camera
        // snaps to the nose each frame.
        cam.transform.forward = Vector3.Lerp(cam.transform.forward, lookVector, lookSpeed * Time.deltaTime);
    }
}
