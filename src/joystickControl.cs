/*
 * Steers a car Rigidbody sideways from a joystick, keeps its roll near level, and charges lost
 * points to the left or right static counter in mainScriptPsiko2 while the car overlaps a track
 * group on its own side. The trigger callbacks only set flags, and FixedUpdate consumes each flag
 * once per physics step, so several overlaps in one step add the gain only once. When the car
 * enters a tile on its side, it asks roadParallax for the next road tile, and a flag blocks
 * repeats until the car leaves that tile.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;


public class joystickControl : MonoBehaviour
{
    private Rigidbody carRigidbody;
    public Joystick joystick;
    AudioSource pitido;
    public Text galdutakoak;

    bool eguneratuBalioaEzker;
    bool eguneratuBalioaEskuin;
    private Vector3 m_EulerAngleVelocity;
    private Quaternion deltaRotation;
    private Quaternion limiteRotationEskuin;
    private Quaternion limiteRotationEzker;

    private float carDirection;       
    private float lastCarDirection;

    roadParallax scriptTracks;
    float gehituBeharrekoBalioaKotxeBakoitzeko;
    public bool rightTileCreated;
    public bool leftTileCreated;
    mainScriptPsiko2 mainScript;


    private void Start() {
        mainScript = GameObject.Find("script").GetComponent<mainScriptPsiko2>();
        // Points added per flagged physics step. This divides by whatever timeLeft holds when this
        // Start runs, e.g. 50 / 30 ≈ 1.67.
        gehituBeharrekoBalioaKotxeBakoitzeko = 50f / mainScript.timeLeft;
        scriptTracks = GameObject.Find("roadParallax").GetComponent<roadParallax>();
        carRigidbody = GetComponent<Rigidbody>();
        m_EulerAngleVelocity = new Vector3(0, 0, -2);
        limiteRotationEskuin = Quaternion.Euler (0, 0, 60);
        limiteRotationEzker = Quaternion.Euler (0, 0, -60);  
        pitido = GameObject.Find("audioPitido").GetComponent<AudioSource>();   
    }


    private void Update() {
    }

    void FixedUpdate() {        
        // Only x is driven, at up to 3 units per second at full deflection; y keeps its physics
        // value.
        carRigidbody.velocity = new Vector2(joystick.Horizontal * 3, carRigidbody.velocity.y);
        // Mathf.Sign returns 1 for zero, so a centred stick counts as direction 1.
        carDirection = Mathf.Sign(joystick.Horizontal);

        if (joystick.Horizontal == 0) {
            carDirection = Mathf.Sign(joystick.Horizontal);
            lastCarDirection = carDirection;
            carRigidbody.MoveRotation(Quaternion.Euler(0, 0, 0));
        }

        else {
            // Rolls by -2 degrees times the deflection each step, e.g. -1 degree at half
            // deflection to the right.
            deltaRotation = Quaternion.Euler(m_EulerAngleVelocity * joystick.Horizontal);
            // Rotation is allowed only near level or back toward level. Tracing full right from 0
            // gives 358, 356, 354; at 354 DeltaAngle is 6, and z is above 300 but direction is 1,
            // so the roll stops there.
            if (Mathf.Abs(Mathf.DeltaAngle(transform.rotation.eulerAngles.z, 0)) < 5 
                || (transform.rotation.eulerAngles.z > 300 && carDirection == -1) 
                || (transform.rotation.eulerAngles.z < 50 && carDirection == 1)) { //acotamos
               carRigidbody.MoveRotation( carRigidbody.rotation * deltaRotation);
            }  
        }

        if (eguneratuBalioaEzker) {        
            mainScriptPsiko2.galdutakoPuntuakEzker += gehituBeharrekoBalioaKotxeBakoitzeko;
            eguneratuBalioaEzker = false;
        }

        if (eguneratuBalioaEskuin) {
            mainScriptPsiko2.galdutakoPuntuakEskuin += gehituBeharrekoBalioaKotxeBakoitzeko;
            eguneratuBalioaEskuin = false;
        }
    }

    void OnTriggerStay(Collider otherCollider)
    {
        if (otherCollider.tag == "TrackGroup" && mainScript.gameStarted)
        {
            // The side is read from the collider's grandparent name, which must exist, and from
            // this car's own name.
            if (otherCollider.transform.parent.parent.name.Contains("IZQ") && gameObject.name.Contains("Left")) {                
                if (!pitido.isPlaying) {
                    pitido.Play();
                }
                eguneratuBalioaEzker = true;                
            }

            if (otherCollider.transform.parent.parent.name.Contains("DCH") && gameObject.name.Contains("Right")) {
                if (!pitido.isPlaying) {
                    pitido.Play();
                }
                eguneratuBalioaEskuin = true;
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {       
        if (other.tag == "tile") {
            
            // leftTileCreated stays true until OnTriggerExit on an IZQ tile, so each entry spawns
            // at most one new left tile.
            if (other.name.Contains("IZQ") && gameObject.name.Contains("Left") && !leftTileCreated){
                scriptTracks.addNewLeftRoadTile();
                leftTileCreated = true;
            }
                

            else if (other.name.Contains("DCH") && gameObject.name.Contains("Right") && !rightTileCreated) {
                scriptTracks.addNewRightRoadTile();
                rightTileCreated = true;
            }
        }
    }


    void OnTriggerExit(Collider other) {
         if (other.tag == "tile") {
            
            if (other.name.Contains("IZQ") && gameObject.name.Contains("Left") && leftTileCreated){
                leftTileCreated = false;
            }

            else if (other.name.Contains("DCH") && gameObject.name.Contains("Right") && rightTileCreated) {
                rightTileCreated = false;
            }
        }
    }

}
