/*
 * Rotates two groups of four ad objects: the coroutine hides all eight, shows entries 0 to 3,
 * waits, swaps to entries 4 to 7, waits again and then starts itself anew. The ads array needs at
 * least eight entries. Each of ad0 to ad7 opens one store page with Application.OpenURL.
 */
using UnityEngine;
using System.Collections;

public class adsAlternate : MonoBehaviour {

	public GameObject[] ads;
	// Use this for initialization
	void Start () {

		StartCoroutine("ads1");
	}
	IEnumerator ads1()
	{
		for(int i = 0 ; i<=7;i++)
		{
			ads[i].SetActive(false);
		}
		ads[0].SetActive(true);
		ads[1].SetActive(true);
		ads[2].SetActive(true);
		ads[3].SetActive(true);
		// WaitForSeconds(0) resumes on the next frame, so these 801 passes hold each group on
		// screen for roughly 801 frames.
		for(int j = 0; j <= 800;j++)
		{
			yield return new WaitForSeconds(0);
		}
		for(int i = 0 ; i<=7;i++)
		{
			ads[i].SetActive(false);
		}
		ads[4].SetActive(true);
		ads[5].SetActive(true);
		ads[6].SetActive(true);
		ads[7].SetActive(true);
		for(int j = 0; j <= 800;j++)
		{
			yield return new WaitForSeconds(0);
		}
		// Starting a fresh coroutine repeats the cycle for as long as this object stays active;
		// the current run ends right after this call.
		StartCoroutine("ads1");
	}
	public void ad0()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.talbevik.beach.driving.buggy.surfer");
	}
	public void ad1()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.obvetra.police.car.pursuitcrimecity");
	}
	public void ad2()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.obvetra.kickboxingpunchfighting");
	}
	public void ad3()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.talbevik.futuristic.top.flight.car");
	}
	public void ad4()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.talbevik.gangster.ultimatecrime");
	}
	public void ad5()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.obvetra.penaltyfootball.finalshoot");
	}
	public void ad6()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.talbevik.prisonsurvivebreak");
	}
	public void ad7()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.obvetra.carparking.amazing");
	}
	// Update is called once per frame
	void Update () {
		
	}
}
