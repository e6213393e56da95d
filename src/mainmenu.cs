/*
 * Drives the menu scene. Start picks the first panel and restores unlocked cars, unlocked levels
 * and the sound setting from PlayerPrefs, and Update keeps the coin labels and ad buttons in step
 * with the saved values every frame. Buttons routes named UI actions, and leftRight cycles through
 * six cars and offers buy or play. levelselection stores the chosen level in the static
 * currentlevel, which gameplay reads after loadLevel opens the Demo scene. Static fields carry
 * state between scenes, such as levleselect, which gameplay sets to come back here on the level
 * list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Advertisements;
public class mainmenu : MonoBehaviour {
	public static int currentlevel = 1;
	public static int currentmode = 1;
	public static int currentCar;
	public GameObject playButton;
	public GameObject playButtonCar;
	public GameObject BuyButton;
	public Text ScoreText;
	public GameObject mainPanel;
	public GameObject  removebtn;
	public GameObject unlockbtn;
	public GameObject CarSelectionPanel;
	public GameObject LevelSelectionPanel;
	public GameObject quitPanel;
	public GameObject settingPanel;
	public GameObject notEnoughCoinsPanel;
	public GameObject LoadingScreenPanel;
	public static bool coinsrewarded = false;
	public GameObject soundBtn;
	public Text TotalCoins;
	public List <int> CarPrices;
	public GameObject car1;
	public GameObject car2;
	public GameObject car3;
	public GameObject car4;
	public GameObject rightButton;
	public GameObject LeftButton;
	public GameObject car5;
	public GameObject car6;
	public int index;
	public static bool isSound ;
	public AudioSource audio;
	public AudioClip Buttonaudiclip;
	public Sprite[] musicONOff;
	public Sprite[] soundONOff;
	public GameObject lvls;

	public GameObject lockButton1;
	public GameObject lockButton2;
	public GameObject lockButton3;
	public GameObject lockButton4;
	public GameObject lockButton5;
	public GameObject cars;
	public static bool levleselect;
	void Start ()
	{
        Time.timeScale = 1;

	coinsrewarded = false;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
        // gameplay's NextButton sets levleselect, which opens the level list with a four-second
        // loading cover; Start clears it further down so the next visit opens the main panel.
        if(levleselect == true)
        {
            mainPanel.SetActive(false);
            CarSelectionPanel.SetActive(false);
            LevelSelectionPanel.SetActive(true);
            AdsManager.Instance.HideBanner();
            StartCoroutine("crossLoading");
        }
        else
        {
            mainPanel.SetActive(true);
            AdsManager.Instance.mediumtopright();
        }
		index = 0;
		// A value of 1 under CarN means that car is owned and its lock is hidden; Car0 is written
		// as 1 below, so the first car is always owned.
		if(PlayerPrefs.GetInt("Car1") == 1)
		{
			lockButton1.SetActive(false);
		}
		if(PlayerPrefs.GetInt("Car2") == 1)
		{
			lockButton2.SetActive(false);
		}
		if(PlayerPrefs.GetInt("Car3") == 1)
		{
			lockButton3.SetActive(false);
		}
		if(PlayerPrefs.GetInt("Car4") == 1)
		{
			lockButton4.SetActive(false);
		}
		if(PlayerPrefs.GetInt("Car5") == 1)
		{
			lockButton5.SetActive(false);
		}
		 ScoreText.text= PlayerPrefs.GetInt("coins").ToString();
		TotalCoins.text= PlayerPrefs.GetInt("coins",0).ToString();
		// A stored sound value of 0 means on, and a missing key also reads 0, so sound starts on;
		// AudioListener.pause mutes all audio while it is off.
		isSound = PlayerPrefs.GetInt("sound",0) == 0?true:false;
			if(isSound)
			{
				soundBtn.GetComponent<Image>().sprite = soundONOff[0];
			}
			else
			{
				soundBtn.GetComponent<Image>().sprite = soundONOff[1];
               print("sound off");
			}
			
			
		AudioListener.pause = !isSound;
		PlayerPrefs.SetInt("Car0" ,1 );
		// Enables level buttons 0 through the saved level inclusive: saved level 3 opens four
		// buttons, and a fresh install opens only the first. lvls needs more children than the
		// saved value.
		for(int i = 0; i <= PlayerPrefs.GetInt("level");i++)
		{
			lvls.transform.GetChild(i).GetComponent<Button>().interactable = true;
		}
        levleselect = false;
        if (PlayerPrefs.GetInt("removeads") == 1)
        {
            AdsManager.Instance.HideBanner();
                removebtn.SetActive(false);
        }
        if (PlayerPrefs.GetInt("level") >= 59)
        {
           
                unlockbtn.SetActive(false);
        }

if(mainPanel.activeSelf)
{
AdsManager.Instance.mediumtopright();
}

	}
	public IEnumerator crossLoading()
    {
        yield return new WaitForSeconds(4);
        LoadingScreenPanel.SetActive(false);
    }
	// Update is called once per frame
	void Update ()
	{
		// Polled on every frame, so the labels and the remove-ads and unlock buttons follow
		// PlayerPrefs changes without an explicit refresh.
		ScoreText.text= PlayerPrefs.GetInt("coins").ToString();
		TotalCoins.text= PlayerPrefs.GetInt("coins",0).ToString();
		  if (PlayerPrefs.GetInt("removeads") == 1)
        {
            AdsManager.Instance.HideBanner();
            removebtn.SetActive(false);
        }
        if (PlayerPrefs.GetInt("level") >= 59)
        {
            
            unlockbtn.SetActive(false);
        }
	}
	public void Buttons(string btn_name)
	{
		if(btn_name == "play")
		{
			GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip,1.0f);
			CarSelectionPanel.SetActive(true);
			mainPanel.SetActive(false);
			AdsManager.Instance.HideBanner();
		}
		
		// Checks panels in order and acts on the first active one: main opens the quit prompt, car
		// selection returns to main, level selection returns to car selection, and settings
		// returns to main.
		if(btn_name == "back")
		{
			GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip,1.0f);
			if(mainPanel.activeSelf== true)
			{
				mainPanel.SetActive(false);
				quitPanel.SetActive(true);
			}
			else if(CarSelectionPanel.activeSelf== true)
			{
				CarSelectionPanel.SetActive(false);
				mainPanel.SetActive(true);
				quitPanel.SetActive(false);
				AdsManager.Instance.mediumtopright();
			}
			else if(LevelSelectionPanel.activeSelf== true)
			{
				LevelSelectionPanel.SetActive(false);
				CarSelectionPanel.SetActive(true);
				 quitPanel.SetActive(false);
				AdsManager.Instance.ShowSmartBannerAtTop();
			}
			else if(settingPanel.activeSelf== true)
			{
				settingPanel.SetActive(false);
				mainPanel.SetActive(true);
				AdsManager.Instance.mediumtopright();
			}
		}
		
		else if(btn_name == "quitYes")
		{
			GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip,1.0f);
			Application.Quit();
		}
		else if(btn_name == "quitNo")
		{
			GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip,1.0f);
			
			quitPanel.SetActive(false);
			mainPanel.SetActive(true);
			AdsManager.Instance.mediumtopright();
		}
		
		else if(btn_name == "Ok")
		{   audio.PlayOneShot(Buttonaudiclip,1.0f);
			notEnoughCoinsPanel.SetActive(false);
         print("not enough coins closed");
		}
		else if(btn_name == "Buy")
		{
           audio.PlayOneShot(Buttonaudiclip,1.0f);
           print("Buy Button should be active");
            // Buying needs at least the price of the shown car; with 1000 coins and a price of 600
            // the saved total drops to 400. CarPrices needs six entries because index runs 0 to 5.
            if (PlayerPrefs.GetInt("coins") >= CarPrices[index])
            {
                PlayerPrefs.SetInt("coins", PlayerPrefs.GetInt("coins") - CarPrices[index]);
                // Marks the car as owned under the same CarN key that Start and leftRight read.
                PlayerPrefs.SetInt("Car" + index, 1);
                ScoreText.text = PlayerPrefs.GetInt("coins").ToString();
			if(PlayerPrefs.GetInt("Car1") == 1)
		{
			lockButton1.SetActive(false);
		}
		if(PlayerPrefs.GetInt("Car2") == 1)
		{
			lockButton2.SetActive(false);
		}
		if(PlayerPrefs.GetInt("Car3") == 1)
		{
			lockButton3.SetActive(false);
		}
		if(PlayerPrefs.GetInt("Car4") == 1)
		{
			lockButton4.SetActive(false);
		}
		if(PlayerPrefs.GetInt("Car5") == 1)
		{
			lockButton5.SetActive(false);
		}
                playButtonCar.SetActive(true);
                BuyButton.SetActive(false);
                
            }
            else
            {
                notEnoughCoinsPanel.SetActive(true);
                print("not enough coins pannel");
            }
		}
        
		else if(btn_name == "rateUs")
		{
			GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip,1.0f);
			print("RateButton Pressed");
			Application.OpenURL("https://play.google.com/store/apps/details?id=com.obvetra.gangster.heli.crimerescue");
		}
		
		else if(btn_name == "more")
		{
			GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip,1.0f);
			Application.OpenURL("https://play.google.com/store/apps/developer?id=Obvetra+tech");

		}
		else if(btn_name == "sound")
		{
			GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip,1.0f);
			// Toggles and saves the sound flag with the same encoding Start reads, 0 for on and 1
			// for off.
			isSound = !isSound;
			if(isSound)
			{
				PlayerPrefs.SetInt("sound",0);
				soundBtn.GetComponent<Image>().sprite = soundONOff[0];
			}
			else
			{
				PlayerPrefs.SetInt("sound",1);
				soundBtn.GetComponent<Image>().sprite = soundONOff[1];
                print("sound off");
			}
			
			
			AudioListener.pause = !isSound;

		}
	}
	 public void levelselection(int level)
	 {
		 // gameplay reads this as currentlevel - 1, so level 1 uses its first table branch and
		 // spawn point.
		 currentlevel = level;
		  GetComponent<AudioSource>().PlayOneShot(Buttonaudiclip,1.0f);
         LoadingScreenPanel.SetActive(true);
		 AdsManager.Instance.ShowInterstitial();
		 StartCoroutine("loadLevel");
		AdsManager.Instance.mediumtopright();
	 }
	 public IEnumerator loadLevel()
    {
		 // Waits three seconds of scaled time with the loading screen up, then loads Demo
		 // asynchronously.
		 yield return new WaitForSeconds(3);
		 Application.LoadLevelAsync("Demo");
    }
	
	public void rewardedvideo()
	{
		// Sets coinsrewarded before the ad is shown; Start clears it on each menu load.
		coinsrewarded = true;
		AdsManager.Instance.ShowRewardedUnityAppLovin();
	}
	
	public void Carselection()
	{
		audio.PlayOneShot(Buttonaudiclip,1.0f);

		// Records the car currently shown by leftRight so later scenes can read it.
		currentCar  = index;
  
		LevelSelectionPanel.SetActive(true);
		CarSelectionPanel.SetActive(false);
		AdsManager.Instance.mediumtopright();
	}
	public void leftRight(string indx)
	{
		if(indx == "right")
		{
			audio.PlayOneShot(Buttonaudiclip,1.0f);
			index++;
		}
		else if(indx == "left")
		{
			index--;
			audio.PlayOneShot(Buttonaudiclip,1.0f);
		}
		
		// Wraps the index over six cars: right from 5 gives 0, and left from 0 gives 5.
		if(index >5)
		{
			index = 0;
		}
		else if(index < 0)
		{
			index = 5;
		}

		// Hides every car child, then shows only the selected one; cars needs six children.
		foreach(Transform btn in cars.transform)
		{
			btn.gameObject.SetActive(false);
		}
		cars.transform.GetChild(index).gameObject.SetActive(true);
		// Owned cars show the play button, and the rest show the buy button.
		if(PlayerPrefs.GetInt("Car"+ index) == 1)
		{
			playButtonCar.SetActive(true);
            BuyButton.SetActive(false);
		}
        else
		{
		  BuyButton.SetActive(true);
            playButtonCar.SetActive(false);
		}
	}

	/// <summary>
	/// Plays only the button sound.
	/// </summary>
	public void GifCycle()
	{
		audio.PlayOneShot(Buttonaudiclip,1.0f);
	}
	public void GifTrain()
	{
		audio.PlayOneShot(Buttonaudiclip,1.0f);
	}
}
