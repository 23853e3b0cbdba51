using UnityEngine;

public class Node : MonoBehaviour {
    // Start is called before the first frame update
    public bool passed;
    public bool semaforoController;
    public GameObject semaforoa;
    public string semaforoaNumber;
    void Start() {
        // "0" means the node has no light. Otherwise the object named "argia" plus the number is
        // looked up, e.g. "3" finds "argia3". It stays null if no such object exists.
        if (semaforoaNumber != "0") {
            semaforoa = GameObject.Find("argia" + semaforoaNumber);
        }
    }

    // Update is called once per frame
    void Update() {

    }
}
