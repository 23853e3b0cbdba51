/*
 * Runs on a car. While a car from the same route is inside this car's trigger, through that car's
 * "distanceController" child, it halts that car's PathController. Leaving the trigger releases it.
 * A collision with a car from a different route starts a crash: the other car stops and smokes, a
 * sound plays, and the camera follows it. The game stops running, and after half a real second the
 * GameOver coroutine ends the round and switches to the start camera.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;



public class kotxeController : MonoBehaviour {
    private cameraController cameraScript;
    // Start is called before the first frame update
    void Start() {
        cameraScript = trafficController.mainCamera.GetComponent<cameraController>();
    }

    // Update is called once per frame
    void Update() {

    }

    private void OnTriggerEnter(Collider other) {
        // The route group is two levels above distanceController, so only cars tagged with the
        // same route are compared. The car owning the entered zone is the one that halts.
        if (other.gameObject.name == "distanceController" && other.transform.parent.parent.gameObject.tag == transform.parent.gameObject.tag) {
            other.gameObject.transform.parent.parent.Find("path").GetComponent<PathController>().StoppedByCar = true;
        }
    }

    private void OnTriggerExit(Collider other) {
        if (other.gameObject.name == "distanceController" && other.transform.parent.parent.gameObject.tag == transform.parent.gameObject.tag) {
            other.gameObject.transform.parent.parent.Find("path").GetComponent<PathController>().StoppedByCar = false;
        }
    }

    private void OnCollisionEnter(Collision collision) {
        if (collision.transform.parent.gameObject.tag.Contains("route")) {
            if (collision.transform.parent.gameObject.tag != transform.parent.gameObject.tag){

                // Only the car that was hit is frozen, by zeroing its MoveSpeed.
                collision.transform.parent.Find("path").GetComponent<PathController>().MoveSpeed = 0;
                collision.transform.Find("distanceController").Find("smoke").gameObject.SetActive(true);
                GameObject.Find("audioCarCrash").GetComponent<AudioSource>().Play();
                cameraScript.crashedCarGameObject = collision.gameObject;
                cameraScript.carCrashed = true;
                // Clearing jokoaMartxan stops every PathController's FixedUpdate logic.
                trafficController.jokoaMartxan = false;
                StartCoroutine(GameOver());
            }
        }

    }

    IEnumerator GameOver() {
        // Real time is used because a crash can set timeScale to 0, which would stall a scaled
        // wait.
        yield return new WaitForSecondsRealtime(0.5f);
        Time.timeScale = 1;

        GameObject.Find("Script").GetComponent<trafficController>().GameOver("ISTRIPUA GERTATU DA!");
        // Swaps to the start camera and restarts its path from the beginning.
        trafficController.mainCamera.SetActive(false);
        trafficController.startCamera.SetActive(true);
        trafficController.startCamera.GetComponent<cameraPathFollower>().resetCameraPosition();
    }

}
