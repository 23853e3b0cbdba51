using UnityEngine;

public class crashController : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag.Contains("route"))
        {
            // Only contact between cars on different routes (different grandparent tags) counts. A
            // timeScale of 0 freezes physics and scaled-time movement.
            if (collision.transform.parent.parent.gameObject.tag != transform.parent.parent.gameObject.tag)
                {
                print("ISTRIPUA");
                Time.timeScale = 0;
            }
        }

    }
}
