/*
 * Runs a timed round for the left and right cars. Start freezes time, playGame clears the shared
 * score counters and unfreezes time, and Update counts down until minutes falls below zero, then
 * freezes time and shows the scores. The displayed scores are lost points scaled so that 5000
 * shows as 100. The counters are static, so joystickControl adds to them directly, and they keep
 * their values until playGame clears them.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class mainScriptPsiko2 : MonoBehaviour
{
    public float timeLeft;
    public Text timerText;
    float minutes;
    float seconds;
    /// <summary>
    /// The lost-point total that shows as 100 in the percentage formulas below.
    /// </summary>
    private int PuntuenEhunekoEhuna = 5000;
    public static float galdutakoPuntuakEzker;
    public static float galdutakoPuntuakEskuin;
    public static  float galdutakoPuntuakGehituta = 0;
    public Text puntuazioFinala;
    public Text puntuazioFinalaEzker;
    public Text puntuazioFinalaEskuin;
    public Text galdutakoPuntuak;

    GameObject bukaera;
    GameObject hasiera;
    GameObject pauseBotoia;

    private Vector3 leftCarStartPos;
    private Vector3 rightCarStartPos;

    public bool gameStarted;
    AudioSource audioClick;

    void Start(){
        audioClick = GameObject.Find("audioClick").GetComponent<AudioSource>();
        // GameObject.Find only finds active objects, so each panel is looked up before it is
        // deactivated here.
        pauseBotoia = GameObject.Find("PauseBotoia");
        pauseBotoia.SetActive(false);

        bukaera = GameObject.Find("BUKAERA");
        hasiera = GameObject.Find("HASIERA");        
        bukaera.SetActive(false);

        timeLeft = 30;
        hasieratuAldagaiak();
        timerText.text = string.Format("{0:0}:{1:00}", minutes, seconds);
        // With timeScale at 0, Time.deltaTime is 0, so the countdown and the parallax movement
        // stay still until playGame runs.
        Time.timeScale = 0;
        timeLeft = 30; // joystickControl-ren ganancia!
        parallaxScroller.startParallax = false;
        

        
    }

    // Update is called once per frame
    void Update()
    {
        // This runs every frame even before play, but deltaTime is zero while time is frozen.
        timeLeft -= Time.deltaTime;
        // E.g. timeLeft 30 gives minutes 0 and seconds 30, shown as 0:30; once timeLeft drops
        // below 0, Floor gives -1 and the round ends.
        minutes = Mathf.Floor(timeLeft / 60);
        seconds = timeLeft % 60;
        timerText.text = string.Format("{0:0}:{1:00}", minutes, seconds);
        if (seconds > 59) {
            seconds = 59;
        }

        if ((minutes < 0) && gameStarted) {
            gameStarted = false;
            Time.timeScale = 0;
            hasieratuAldagaiak();
            pauseBotoia.SetActive(false);
            bukaera.SetActive(true);
            parallaxScroller.startParallax = false;
            timeLeft = 0;
            // Example: 1250 lost on each side gives a total of 2500, shown as 50, with 25 for each
            // side.
            galdutakoPuntuakGehituta = galdutakoPuntuakEzker + galdutakoPuntuakEskuin;
            puntuazioFinala.text = Mathf.RoundToInt((100*galdutakoPuntuakGehituta/PuntuenEhunekoEhuna)).ToString();                  
            puntuazioFinalaEzker.text = Mathf.RoundToInt((100*galdutakoPuntuakEzker/PuntuenEhunekoEhuna)).ToString();
            puntuazioFinalaEskuin.text = Mathf.RoundToInt((100*galdutakoPuntuakEskuin/PuntuenEhunekoEhuna)).ToString(); 
        }
    }

    public void playGame() {
        // Sets the static speed shared by every parallaxScroller, each of which moves by that
        // speed times deltaTime.
        parallaxScroller.scrollSpeed = 5f;
        parallaxScroller.startParallax = true;
        pauseBotoia.SetActive(true);

        puntuazioFinala.text = "0";
        puntuazioFinalaEzker.text = "0";
        puntuazioFinalaEskuin.text = "0";

        galdutakoPuntuakEzker = 0;
        galdutakoPuntuakEskuin = 0;
        galdutakoPuntuakGehituta = 0;
        galdutakoPuntuak.text = "0";
        
        Time.timeScale = 1;
        timeLeft = 30;
        bukaera.SetActive(false);
        hasiera.SetActive(false);
        gameStarted = true;
    }

    public void replay() {
        playGame();
    }

    public void goToMain() {
        variablesGlobales.currentScene = "main";
        Screen.orientation = ScreenOrientation.Portrait;
        SceneManager.LoadScene("loading");
    }

    public void pauseClicked(){    
        audioClick.Play();
        galdutakoPuntuakGehituta = galdutakoPuntuakEzker + galdutakoPuntuakEskuin;
        // A timeScale of zero is read as paused, so this branch resumes; otherwise the else branch
        // pauses and shows the end panel with the current scores.
        if (Time.timeScale == 0) {
            Time.timeScale = 1;   
            bukaera.SetActive(false);
            // Resources.Load finds the sprite by its path under a Resources folder.
            pauseBotoia.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Buttons/botoia_pause");
            
        }
        else {
            puntuazioFinala.text = Mathf.RoundToInt((100*galdutakoPuntuakGehituta/PuntuenEhunekoEhuna)).ToString();                  
            puntuazioFinalaEzker.text = Mathf.RoundToInt((100*galdutakoPuntuakEzker/PuntuenEhunekoEhuna)).ToString();        
            puntuazioFinalaEskuin.text = Mathf.RoundToInt((100*galdutakoPuntuakEskuin/PuntuenEhunekoEhuna)).ToString();         
            bukaera.SetActive(true);
            pauseBotoia.GetComponent<Image>().sprite = Resources.Load<Sprite>("Images/Buttons/botoia_play");
            Time.timeScale = 0;            
        }
    }
    private void hasieratuAldagaiak() {
        minutes = 0;
        seconds = 0;

    }

    private void increaseParallaxSpeed() {
        // Adds 1 unit per second to the shared scroll speed.
        parallaxScroller.scrollSpeed++;
    }
}
