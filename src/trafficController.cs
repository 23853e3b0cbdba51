using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the traffic scene's shared state: whether the cars move, the anger level and the two
/// cameras. The start button calls playGame.
/// </summary>
public class trafficController : MonoBehaviour
{
    public static bool jokoaMartxan;
    public static int haserreMaila;
    public static GameObject mainCamera;
    public static GameObject startCamera;
    public float haserreTimer;
    public Text haserreText;
    public GameObject gameOverPanel;
    public Text gameOverText;

    // The cameras are found here, before the cars' Start reads mainCamera. The intro camera shows
    // and the cars are held until playGame.
    void Awake()
    {
        mainCamera = Camera.main.gameObject;
        startCamera = GameObject.Find("startCamera");
        mainCamera.SetActive(false);
        gameOverPanel.SetActive(false);
        jokoaMartxan = false;
        haserreMaila = 1;
    }

    void Update()
    {
        haserreText.text = haserreMaila.ToString();
    }

    public void playGame()
    {
        startCamera.SetActive(false);
        mainCamera.SetActive(true);
        jokoaMartxan = true;
    }

    public void GameOver(string mezua)
    {
        gameOverText.text = mezua;
        gameOverPanel.SetActive(true);
    }
}
