/*
 * Moves one car, the "kotxea" child of this object's parent, along the Node children of this
 * object in hierarchy order, one node at a time, in FixedUpdate while
 * trafficController.jokoaMartxan is set. The car halts when StoppedByCar is set, or on arriving at
 * a node whose semaforoController flag is set while that node's light has Gorri true. It moves
 * again once the light clears. While halted it schedules updateHaserrea, which adds 2 to
 * trafficController.haserreMaila. Reaching the last node destroys the whole car group and lowers
 * haserreMaila by one if it is above 1.
 */
using UnityEngine;

public class PathController : MonoBehaviour {
    private Node[] PathNode;
    private GameObject Kotxe;
    public float MoveSpeed;
    public float RotationSpeed;
    private float RealSpeed;
    private float Timer;
    public int CurrentNode;
    private Vector3 CurrentPositionHolder;
    public bool carStopped;
    public bool StoppedByCar;
    private semaforoController semaforo;
    private float haserreaTimer;
    private float altuera;
    private bool haserreaController = true;
    // Start is called before the first frame update
    void Start() {
        // Read once at Start. Later changes to the trafficController field do not reach this car.
        haserreaTimer = GameObject.Find("Script").GetComponent<trafficController>().haserreTimer;
        Kotxe = transform.parent.Find("kotxea").gameObject;
        // The hierarchy order of the Node children is the order the car drives in.
        PathNode = GetComponentsInChildren<Node>();
        checkNode();
        // Starts the car on node CurrentNode, which can be set in the inspector.
        Kotxe.transform.position = PathNode[CurrentNode].transform.position;
        altuera = Kotxe.transform.position.y;
    }

    void FixedUpdate() {
        if (trafficController.jokoaMartxan)
        {
            // StoppedByCar wins over the light. carStopped is cleared only when the current node
            // has no light, or its light is not Gorri.
            if (StoppedByCar)
            {
                carStopped = true;
            }
            else if ((PathNode[CurrentNode].semaforoController && !PathNode[CurrentNode].semaforoa.GetComponent<semaforoController>().Gorri) || !PathNode[CurrentNode].semaforoController)
            {
                carStopped = false;
            }

            if (carStopped)
            {
                // Resetting Timer means that after every stop the car pulls away from zero speed
                // and ramps up again.
                Timer = 0f;

                // The guard keeps at most one updateHaserrea scheduled per stop. It is re-armed by
                // moving or by changeHaserreaController.
                if (haserreaController)
                {
                    haserreaController = false;
                    Invoke("updateHaserrea", haserreaTimer);
                }
            }
            else
            {
                haserreaController = true;
                //This sets up the base line for Lerp which is the speed of the "vehicle"
                Timer += Time.deltaTime * MoveSpeed;
                // Timer gains deltaTime*MoveSpeed per step, and RealSpeed is capped at MoveSpeed.
                // Example: MoveSpeed 0.2 and a 0.02 s step add 0.004 per step, so the cap is
                // reached after 50 steps. RealSpeed is the distance moved per step.
                if (Timer > MoveSpeed)
                {
                    RealSpeed = MoveSpeed;
                }
                else
                {
                    RealSpeed = Timer;
                }

                // The target uses the car's own height, so only X and Z change.
                Vector3 TargetPosition = new Vector3(CurrentPositionHolder.x, Kotxe.transform.position.y, CurrentPositionHolder.z);

                //Lerping the actual position change in this gameobject
                if (Vector3.Distance(Kotxe.transform.position, TargetPosition) > 0.5f)
                {
                    Kotxe.transform.position = Vector3.MoveTowards(Kotxe.transform.position, TargetPosition, RealSpeed);

                    //Change rotation
                    //This is a simple solution for making the car rotate as its moving. It uses RotationSpeed
                    //to turn the car towards the target position.
                    Quaternion Rotation = Quaternion.LookRotation(TargetPosition - Kotxe.transform.position);
                    Kotxe.transform.rotation = Quaternion.Slerp(Kotxe.transform.rotation, Rotation, Time.deltaTime * RotationSpeed);
                }
                else
                {
                    if (!PathNode[CurrentNode].passed && PathNode[CurrentNode].semaforoController && PathNode[CurrentNode].semaforoa.GetComponent<semaforoController>().Gorri)
                    {
                        carStopped = true;
                    }
                    else if (CurrentNode < PathNode.Length - 1)
                    {
                        PathNode[CurrentNode].passed = true;
                        CurrentNode++;
                    }
                    else
                    {
                        // Destroys the group that holds both the car and this path object.
                        Destroy(Kotxe.transform.parent.gameObject);
                        if (trafficController.haserreMaila > 1)
                        {
                            trafficController.haserreMaila--;
                        }
                    }
                    // Destroy takes effect at the end of the frame, so CurrentNode still points at
                    // a live node here.
                    checkNode();
                }
            }
        }
    }

    public void changeCarStopped(bool value)
    {
        carStopped = value;
    }

    //Stores the position of the current node as the target
    void checkNode() {
        CurrentPositionHolder = PathNode[CurrentNode].transform.position;

    }

    /// <summary>
    /// Clears the passed flag on every given node, so their lights are checked again on arrival.
    /// </summary>
    void restartPath(Node[] PathNode) {
        foreach (Node node in PathNode) {
            node.passed = false;
        }

    }

    void updateHaserrea()
    {
        trafficController.haserreMaila += 2;
        if (Random.value > 0.5f)
        {
            transform.parent.Find("audioClaxon").GetComponent<AudioSource>().Play();

        }

        // Re-arms the guard one haserreaTimer later. For a car that stays stopped from time T, the
        // additions land at T+h, T+3h, T+5h and so on, where h is haserreaTimer.
        Invoke("changeHaserreaController", haserreaTimer);
    }


    void changeHaserreaController()
    {
        haserreaController = true;
    }
}
