/*
 * Runs one timed level. Start reads mainmenu.currentlevel, sets the countdown and checkpoint
 * count, places the player at the matching spawn point and starts three chained coroutines that
 * show two intro pages before the countdown may run. Update shows and decrements timer and fails
 * the level at zero. At eight seconds it pauses the clock and offers a reward, which adds fifteen
 * seconds once the stored rewardTime reads 15. Touching a CheckPoint trigger awards coins and
 * opens the win panel, while the button methods reload, leave, pause or resume the scene through
 * Time.timeScale.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class gameplay : MonoBehaviour {

	/// <summary>
	/// Coins gathered in this run; being static it outlives scene loads, so Start resets it to 0
	/// each time.
	/// </summary>
	public static int coins = 0;
	public GameObject completePannel;
	public GameObject GamePlayPannel;
    public GameObject penelReward;
	public GameObject FailPannel;
	public GameObject PausePannel;
	int index;
	public GameObject players;
	public GameObject[] positions ;
	public bool cambool;
	public Text ScoreText;
	public Text achev1;
	public Text achev2;
	public Text timeText;
	public float timer;
	float offset;
	public AudioSource audio;
	public AudioClip Buttonaudiclip;
	public AudioClip completeaudiclip;
	public AudioClip failaudiclip;
    public AudioClip CheckPointaudiclip;
    public bool fuelloow;
    public int checkpointcount;
    public Text CheckPointText;
    /// <summary>
    /// Static pause flag for the countdown, set while the reward panel is offered and cleared when
    /// the bonus is applied; Start resets it because static values survive reloads.
    /// </summary>
    public static bool timestopdd;
    public bool timebool = true;
      /// <summary>
      /// Stays false until the intro coroutine chain finishes, so the countdown does not run while
      /// the intro pages are shown.
      /// </summary>
      public bool timesDelayed;
       /// <summary>
       /// Single-shot guards: onetime lets the eight-second reward offer happen once, and onetimeC
       /// lets the fifteen-second bonus apply once per load.
       /// </summary>
       public bool onetime=true;
		   public bool onetimeC =true;
		 public GameObject[] pages;
		 /// <summary>
		 /// Waits 51 yields of WaitForSeconds(0), frame counting 0 through 50, then swaps page 0
		 /// for page 1 and hands off to pagessettt; pages needs at least two entries.
		 /// </summary>
		 IEnumerator pagesset()
		 {
			 int frame =0;
			 while(frame<=50)
			 {
				 yield return new WaitForSeconds(0f);
				 frame ++;
			 }
			
       pages[0].SetActive(false);
      
        pages[1].SetActive(true);
		 StartCoroutine("pagessettt");

		 }
		 IEnumerator pagessettt()
		 {
			 int frame =0;
			 while(frame<=50)
			 {
				 yield return new WaitForSeconds(0f);
				 frame ++;
			 }
       pages[0].SetActive(false);
        pages[1].SetActive(false);
				  // Third stage: after both pages are hidden the countdown stays off for one more
				  // 51-yield wait.
				  StartCoroutine("timestartnow");
		 }
		 IEnumerator timestartnow()
		 {
             int frame =0;
			 while(frame<=50)
			 {
				 yield return new WaitForSeconds(0f);
				 frame ++;
			 }
			   timesDelayed =true;
		 }
	void Start () {
        timesDelayed = false;
            // StartCoroutine runs pagesset up to its first yield at once, so the page states set
            // on the next two lines are in place before any swap happens.
            StartCoroutine("pagesset");
       	pages[0].SetActive(true);
        pages[1].SetActive(false);
        timestopdd = false;
        // Resets the reward key to 5; Update grants the bonus only when this key reads 15.
        PlayerPrefs.SetInt("rewardTime", 5);
		onetime = true;
		           onetimeC = true;
		           Time.timeScale = 1;
		fuelloow = false;
        // Level table indexed by currentlevel - 1, so level 1 takes branch 0. Every branch gives
        // 120 seconds and only checkpointcount differs: level 5 reaches branch 4 and gets 6. A
        // level outside 1 to 61 matches no branch and keeps the Inspector values.
        if (mainmenu.currentlevel-1 == 0)
        {
            timer = 120;
            checkpointcount = 4;
        }
        else if (mainmenu.currentlevel - 1 == 1)
        {
            timer = 120;
            checkpointcount = 5;
        }
        else if (mainmenu.currentlevel - 1 == 2)
        {
            timer = 120;
            checkpointcount = 5;
        }
        else if (mainmenu.currentlevel - 1 == 3)
        {
            timer = 120;
            checkpointcount = 4;
        }
        else if (mainmenu.currentlevel - 1 == 4)
        {
            timer = 120;
            checkpointcount = 6;
        }
        else if (mainmenu.currentlevel - 1 == 5)
        {
            timer = 120;
            checkpointcount = 7;
        }
        else if (mainmenu.currentlevel - 1 == 6)
        {
            timer = 120;
            checkpointcount = 8;
        }
        else if (mainmenu.currentlevel - 1 == 7)
        {
            timer = 120;
            checkpointcount = 9;
        }
        else if (mainmenu.currentlevel - 1 == 8)
        {
            timer = 120;
            checkpointcount = 11;
        }
        else if (mainmenu.currentlevel - 1 == 9)
        {
            timer = 120;
            checkpointcount = 12;
        }
        else if (mainmenu.currentlevel - 1 == 10)
        {
            timer = 120;
            checkpointcount = 8;
        }
        else if (mainmenu.currentlevel - 1 == 11)
        {
            timer = 120;
            checkpointcount = 8;
        }
        else if (mainmenu.currentlevel - 1 == 12)
        {
            timer = 120;
            checkpointcount = 7;
        }
        else if (mainmenu.currentlevel - 1 == 13)
        {
            timer = 120;
            checkpointcount = 9;
        }
        else if (mainmenu.currentlevel - 1 == 14)
        {
            timer = 120;
            checkpointcount = 8;
        }
		else if (mainmenu.currentlevel - 1 == 15)
        {
            timer = 120;
            checkpointcount = 9;
        }
        else if (mainmenu.currentlevel - 1 == 16)
        {
            timer = 120;
            checkpointcount = 9;
        }
        else if (mainmenu.currentlevel - 1 == 17)
        {
            timer = 120;
            checkpointcount = 7;
        }
        else if (mainmenu.currentlevel - 1 == 18)
        {
            timer = 120;
            checkpointcount = 9;
        }
        else if (mainmenu.currentlevel - 1 == 19)
        {
            timer = 120;
            checkpointcount = 9;
        }
        else if (mainmenu.currentlevel - 1 == 20)
        {
            timer = 120;
            checkpointcount = 8;
        }
        else if (mainmenu.currentlevel - 1 == 21)
        {
            timer = 120;
            checkpointcount = 9;
        }
        else if (mainmenu.currentlevel - 1 == 22)
        {
            timer = 120;
            checkpointcount = 8;
        }
        else if (mainmenu.currentlevel - 1 == 23)
        {
            timer = 120;
            checkpointcount = 9;
        }
        else if (mainmenu.currentlevel - 1 == 24)
        {
            timer = 120;
            checkpointcount = 7;
        }
        else if (mainmenu.currentlevel - 1 == 25)
        {
            timer = 120;
            checkpointcount = 12;
        }
        else if (mainmenu.currentlevel - 1 == 26)
        {
            timer = 120;
            checkpointcount = 11;
        }
        else if (mainmenu.currentlevel - 1 == 27)
        {
            timer = 120;
            checkpointcount = 8;
        }
        else if (mainmenu.currentlevel - 1 == 28)
        {
            timer = 120;
            checkpointcount = 8;
        }
        else if (mainmenu.currentlevel - 1 == 29)
        {
            timer = 120;
            checkpointcount = 8;
        }
        else if (mainmenu.currentlevel - 1 == 30)
        {
            timer = 120;
            checkpointcount = 8;
        }
        else if (mainmenu.currentlevel - 1 == 31)
        {
            timer = 120;
            checkpointcount = 9;
        }
		     else if (mainmenu.currentlevel - 1 == 32)
        {
            timer = 120;
            checkpointcount = 9;
        }
        else if (mainmenu.currentlevel - 1 == 33)
        {
            timer = 120;
            checkpointcount = 9;
        }
        else if (mainmenu.currentlevel - 1 == 34)
        {
            timer = 120;
            checkpointcount = 10;
        }
        else if (mainmenu.currentlevel - 1 == 35)
        {
            timer = 120;
            checkpointcount = 11;
        }
		  else if (mainmenu.currentlevel - 1 == 36)
        {
            timer = 120;
            checkpointcount = 13;
        }
        else if (mainmenu.currentlevel - 1 == 37)
        {
            timer = 120;
            checkpointcount = 14;
        }
        else if (mainmenu.currentlevel - 1 == 38)
        {
            timer = 120;
            checkpointcount = 15;
        }
        else if (mainmenu.currentlevel - 1 == 39)
        {
            timer = 120;
            checkpointcount = 16;
        }
        else if (mainmenu.currentlevel - 1 == 40)
        {
            timer = 120;
            checkpointcount = 15;
        }
		     else if (mainmenu.currentlevel - 1 == 41)
        {
            timer = 120;
            checkpointcount = 16;
        }
        else if (mainmenu.currentlevel - 1 == 42)
        {
            timer = 120;
            checkpointcount = 15;
        }
        else if (mainmenu.currentlevel - 1 == 43)
        {
            timer = 120;
            checkpointcount = 16;
        }
        else if (mainmenu.currentlevel - 1 == 44)
        {
            timer = 120;
            checkpointcount = 15;
        }
        else if (mainmenu.currentlevel - 1 == 45)
        {
            timer = 120;
            checkpointcount = 16;
        }
        else if (mainmenu.currentlevel - 1 == 46)
        {
            timer = 120;
            checkpointcount = 15;
        }
        else if (mainmenu.currentlevel - 1 == 47)
        {
            timer = 120;
            checkpointcount = 16;
        }
        else if (mainmenu.currentlevel - 1 == 48)
        {
            timer = 120;
            checkpointcount = 15;
        }
        else if (mainmenu.currentlevel - 1 == 49)
        {
            timer = 120;
            checkpointcount = 16;
        }
        else if (mainmenu.currentlevel - 1 == 50)
        {
            timer = 120;
            checkpointcount = 15;
        }
        else if (mainmenu.currentlevel - 1 == 51)
        {
            timer = 120;
            checkpointcount = 17;
        }
        else if (mainmenu.currentlevel - 1 == 52)
        {
            timer = 120;
            checkpointcount = 15;
        }
        else if (mainmenu.currentlevel - 1 == 53)
        {
            timer = 120;
            checkpointcount = 17;
        }
        else if (mainmenu.currentlevel - 1 == 54)
        {
            timer = 120;
            checkpointcount = 15;
        }
        else if (mainmenu.currentlevel - 1 == 55)
        {
            timer = 120;
            checkpointcount = 17;
        }
        else if (mainmenu.currentlevel - 1 == 56)
        {
            timer = 120;
            checkpointcount = 15;
        }
        else if (mainmenu.currentlevel - 1 == 57)
        {
            timer = 120;
            checkpointcount = 17;
        }
        else if (mainmenu.currentlevel - 1 == 58)
        {
            timer = 120;
            checkpointcount = 15;
        }
        else if (mainmenu.currentlevel - 1 == 59)
        {
            timer = 120;
            checkpointcount = 17;
        }
        else if (mainmenu.currentlevel - 1 == 60)
        {
            timer = 120;
            checkpointcount = 15;
        }


        Screen.sleepTimeout = SleepTimeout.NeverSleep;
		 coins = 0;
		 cambool = false;
		 index   = 0;
		 ScoreText.text= coins.ToString();
		 // positions uses the same index, so it needs at least currentlevel entries; level 1
		 // spawns at positions[0].
		 players.transform.position = positions[mainmenu.currentlevel-1].transform.position;
		 players.transform.rotation = positions[mainmenu.currentlevel-1].transform.rotation;
		  AdsManager.Instance.HideBanner();

	}
	
	// Update is called once per frame
	void Update ()
	{
       // Splits the remaining seconds for display: timer 95.7 gives minutes 1 and seconds 35,
       // shown as 01:35.
       int minutes = Mathf.FloorToInt(timer / 60F);
        int seconds = Mathf.FloorToInt(timer - minutes * 60);
        timeText.text = string.Format("{00:00}:{01:00}", minutes, seconds);
        
            if (GamePlayPannel.active)
            {
                // The countdown advances only while the gameplay panel is active, the clock is not
                // paused for the reward and the intro chain has finished.
                if (timestopdd == false)
                {
                    if (timesDelayed == true)
                    {
                    timer = timer - Time.deltaTime;
                    }
                }
            }
            else
            {
                print("game play is not active");
            }
        
        if (timer <= 0)
        {
            // timebool makes GameFailPanel run only once, while timeScale 0 is reapplied on every
            // frame after time runs out.
            if (timebool == true)
            {
                GameFailPanel();
                print("time over");
                timebool = false;
            }
            print("Game over ");
            Time.timeScale = 0;
        }
        // At eight seconds or less the clock stops and the reward panel opens; until the reward
        // key reads 15, timestopdd stays true and the timer holds its value.
        if (timer <= 8 && onetime ==true)
        {
            onetime = false;
            timestopdd = true;
            penelReward.SetActive(true);
        }
		    // Bonus path: the panel closes, fifteen seconds are added and the clock resumes, so a
		    // timer stopped at 8 resumes at 23. Writing 5 back clears the trigger value.
		    if (PlayerPrefs.GetInt("rewardTime") == 15 && onetimeC ==true)
        {
            penelReward.SetActive(false);
            onetimeC = false;
            timer = timer + 15;
            timestopdd = false;
            PlayerPrefs.SetInt("rewardTime", 5);
        }
	}
	 public void Restart()
	 {
		  audio.PlayOneShot(Buttonaudiclip,1.0f);
		 // Reloading the current scene runs Start again, which resets the fields and statics set
		 // there.
		 Application.LoadLevel(Application.loadedLevel);
  AdsManager.Instance.HideBanner();
	 }
	 public void MainMenu()
	 {
		 audio.PlayOneShot(Buttonaudiclip,1.0f);
		 Application.LoadLevel(0);
  AdsManager.Instance.HideBanner();
	 }
	 public void NextButton()
	 {
		 audio.PlayOneShot(Buttonaudiclip,1.0f);
		 // Makes mainmenu open straight on its level selection panel when scene 1 loads.
		 mainmenu.levleselect = true;
		 Application.LoadLevel(1);
  AdsManager.Instance.HideBanner();
	 }
	 public void GameWinPanel()
	 {
		 audio.PlayOneShot(completeaudiclip,1.0f);

		 // Saves progress only when this level is at or past the highest saved one. With saved
		 // level 3, clearing level 3 adds 3 to Completedscore, while replaying level 2 adds
		 // nothing.
		 if(mainmenu.currentlevel >= PlayerPrefs.GetInt("level"))
		 {
			 PlayerPrefs.SetInt("level",mainmenu.currentlevel );
			 PlayerPrefs.SetInt("Completedscore",PlayerPrefs.GetInt("Completedscore")+ mainmenu.currentlevel);
		 }
		 completePannel.SetActive(true);
		 GamePlayPannel.SetActive(false);
		 print("Level Complete gameplay");
		// Turns off the camera scripts on the object tagged Cam and hides the first child of the
		// object tagged cars; timeScale is not changed on this path.
		GameObject.FindGameObjectWithTag("Cam").GetComponent<RCCCarCamera>().enabled = false;
		GameObject.FindGameObjectWithTag("Cam").GetComponent<RCCCamManager>().enabled = false;
		 GameObject.FindGameObjectWithTag("cars").transform.GetChild(0).gameObject.SetActive(false);

	 }
	 public void GameFailPanel()
	 {
		 audio.PlayOneShot(failaudiclip,1.0f);
		 print("levle fail gm");
		 FailPannel.SetActive(true);
		 GamePlayPannel.SetActive(false);
		 // Frozen time stops scaled time and physics; the Start of the next loaded scene sets
		 // timeScale back to 1.
		 Time.timeScale = 0;
	 }
	 public void GamePauseButton()
	 {
		 audio.PlayOneShot(Buttonaudiclip,1.0f);
		 print("pause button");
		 PausePannel.SetActive(true);
		 GamePlayPannel.SetActive(false);
        // Ads are shown only while the stored removeads flag is 0.
        if (PlayerPrefs.GetInt("removeads") == 0)
            {
            AdsManager.Instance.mediumtopright();
            AdsManager.Instance.PauseAd_Unity_Heyzapp_admob_applovin_Startapp();
            }
		 Time.timeScale = 0;
	 }
	 public void resumeButton()
	 {
    print("resumme button");
		 GamePlayPannel.SetActive(true);
		 PausePannel.SetActive(false);
		 // Restores normal time after GamePauseButton set it to 0.
		 Time.timeScale = 1;
  AdsManager.Instance.HideBanner();
	 }
	 
	 void OnTriggerEnter(Collider col)
	 {
		 // Each entry into a CheckPoint trigger adds 50 to both the saved coin total and this
		 // run's coins, then opens the win panel.
		 if(col.gameObject.tag == "CheckPoint" )
		 {
			 PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") + 50);
			 coins = coins + 50;
			ScoreText.text= coins.ToString();
			GetComponent<AudioSource>().PlayOneShot(CheckPointaudiclip,1);
			GameWinPanel();
			 
		 }
	 }
}
