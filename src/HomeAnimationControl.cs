/*
 * Drives the home screen. Awake lowers the resolution on weaker devices, and Start seeds coins,
 * despawns leftover pooled gameplay objects and reveals the UI in stages. Each mouse release
 * raycasts against homemask and stores the hit button's code in ManagerGame.BUTTON_HOME_SELECTED,
 * and LeaveHomeAnimate branches on that negative code. The lucky-box flow is one chain: −2 opens
 * the panel, then −7/−8/−9 pick a box, and the shake tween leads to BoxAnimate2, the path tween,
 * ClaimReward and finally CompleteClaimReward, which banks the coins. −10 closes the panel. State
 * passes through ManagerGame statics, PlayerPrefs and the selected code.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class HomeAnimationControl : MonoBehaviour {

	public GameObject headUI, bottomUI, midUI;
	private bool selected = false;
	public GameObject[] homeButton = new GameObject[3];
	public LayerMask homemask;
	public Transform Bg, Ship;

	public GameObject LoadingGameobject, MenuSetting;
	public Text Cointxt, txtHighScore;
    public static  bool watchdone = false;
    [SerializeField]
	private GameObject LuckyBox,Box1, Box2, Box3, effectbox1, effectbox2, effectbox3,rewardbox1, rewardbox2, rewardbox3 , boxcollider1, boxcollider2, boxcollider3, closecollider, lidbox1, lidbox2, lidbox3;
	[SerializeField]
	private GameObject blackTransparent;
	[SerializeField]
	private Text coinreward1, coinreward2, coinreward3;
	[SerializeField]
	private Text coinDailyBonus;
	[SerializeField]
	private RectTransform CoinBar;
	/// <summary>
	/// Coins rolled in BoxAnimate2 and added only in CompleteClaimReward.
	/// </summary>
	private int totalCoinReward;
	[SerializeField]
	private GameObject dailyReward;
	/// <summary>
	/// Coin bar position with z forced to 0, used as the DOMove target for a claimed reward box.
	/// </summary>
	private Vector3 CoinBarPos;
    public static bool HomeaToMap;
	public AdmobManager _admob;
    private void Awake()
    {
        watchdone = false;

        // Fewer than 4 cores, or a reported frequency under 1512 MHz, drops the width to 640 with
        // height 640 / aspect. For example, aspect 0.5625 gives 1137 after the int cast.
        if (SystemInfo.processorCount < 4)
        {
            Screen.SetResolution(640, (int)(640 / Camera.main.aspect), true);
        }
        else
        {
            if (SystemInfo.processorFrequency < 1512)
            {
                Screen.SetResolution(640, (int)(640 / Camera.main.aspect), true);
            }
            else
            {
                Screen.SetResolution(Screen.width, Screen.height, true);
            }
        }
    }
    void Start () {
        // Order matters. A player who already has coins is marked as bonused first, so only a
        // first run with zero coins gets the 500 grant. A player who later reaches zero is not
        // granted again, because the flag stays 1.
        if (PlayerPrefs.GetInt (Tags.prefs_total_coin) > 0) {
			PlayerPrefs.SetInt ("bonusgold", 1);
		}
		if (PlayerPrefs.GetInt ("bonusgold") == 0) {
			PlayerPrefs.SetInt ("bonusgold", 1);
			PlayerPrefs.SetInt (Tags.prefs_total_coin, 500);
		}
			
		CollectGameobject ();

		CoinBarPos = CoinBar.position;
		CoinBarPos = new Vector3 (CoinBarPos.x, CoinBarPos.y, 0);
		ManagerGame.COIN = PlayerPrefs.GetInt (Tags.prefs_total_coin);
		DefineFunctions.SetTextFormat (ManagerGame.COIN, Cointxt);
		DefineFunctions.SetTextFormat (PlayerPrefs.GetInt(Tags.prefs_high_score,0), txtHighScore);
        // −11 means that no home button is selected.
        ManagerGame.BUTTON_HOME_SELECTED = -11;
		StartCoroutine (OpenHomeAnimate ());
		// The scale is 1 when the camera aspect equals 0.5625 and grows in proportion. For
		// example, aspect 0.75 gives about 1.333.
		float LuckyBoxScale = Camera.main.aspect / 0.5625f;
		LuckyBox.transform.localScale = new Vector3 (LuckyBoxScale, LuckyBoxScale, 1);
        ChangePrefsShipUpgrade();
    }


	void Update () {
		// Taps are ignored while ManagerGame reports a UI showing or the daily reward panel is
		// open.
		if (Input.GetMouseButtonUp (0) && !ManagerGame.UI_SHOWING && dailyReward.activeSelf == false) {
			SelectOption ();
		}
        // Escape quits only when neither the lucky box nor the daily reward panel is up.
        if (Input.GetKeyDown(KeyCode.Escape) && LuckyBox.activeSelf == false && dailyReward.activeSelf == false) {
            Application.Quit ();
		}
    }
   
	/// <summary>
	/// Reveals the head, bottom and middle UI at 0.1, 0.25 and 0.55 s.
	/// </summary>
	IEnumerator OpenHomeAnimate (){
		yield return new WaitForSeconds (0.1f);
		headUI.SetActive (true);
		yield return new WaitForSeconds (0.15f);
		bottomUI.SetActive (true);
		yield return new WaitForSeconds (0.3f);
		midUI.SetActive (true);
		yield return null;
	}

	private void SelectOption()
	{
		Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
		// Casts up to 50 units along the camera ray and hits only colliders on homemask. The hit
		// collider must carry ButtonSelectedName, whose name field holds the integer code.
		RaycastHit2D hit = Physics2D.GetRayIntersection (ray, 50.0f, homemask);
        if (hit) {
            ManagerGame.BUTTON_HOME_SELECTED = hit.collider.gameObject.GetComponent<ButtonSelectedName>().name;
			LeaveHomeAnimate ();

		} 
    }

    private void LeaveHomeAnimate(){
		SoundManager.Play (Tags.audio_click);
		// Among the handled codes, only −2, −4 and −5 play the head and bottom leave animations.
		if (ManagerGame.BUTTON_HOME_SELECTED > -6 && ManagerGame.BUTTON_HOME_SELECTED != -1 && ManagerGame.BUTTON_HOME_SELECTED != -3) {
			headUI.GetComponent<Animator> ().Play ("HeadHomeLeave", 0, 0f);
			bottomUI.GetComponent<Animator> ().Play ("ShipflyDown", 0, 0f);
		}
		// rate
		if (ManagerGame.BUTTON_HOME_SELECTED == -1) {
			UnityAndroid.UtilLib.AppRate.rateApp ();
		} else if (ManagerGame.BUTTON_HOME_SELECTED == -2) {
			homeButton[1].GetComponent<Animator> ().Play ("HomeButtonZoomIn", 0, 0f);
			homeButton[0].GetComponent<Animator> ().Play ("HomeButtonleave1", 0, 0f);
			homeButton[2].GetComponent<Animator> ().Play ("HomeButtonleave3", 0, 0f);

			// Kills every running tween so reward boxes left over from a previous opening can be
			// reset to their start positions and scales.
			DOTween.Clear (false);
			effectbox1.SetActive (false); effectbox2.SetActive (false); effectbox3.SetActive (false);
			rewardbox1.transform.localPosition = new Vector3 (0, 1.39f, 0);
			rewardbox2.transform.localPosition = new Vector3 (-0.02f, 1.33f, 0);
			rewardbox3.transform.localPosition = new Vector3 (-0.06f, 1.57f, 0);
			rewardbox1.transform.localScale = Vector3.one; rewardbox2.transform.localScale = Vector3.one; rewardbox3.transform.localScale = Vector3.one;
			lidbox1.SetActive (true); lidbox2.SetActive (true); lidbox3.SetActive (true);
			LuckyBox.SetActive (true);
			// Keeps jumping random boxes until a box is picked or the panel is closed, which calls
			// StopAllCoroutines.
			StartCoroutine (RandomBoxJump ());

		} else if (ManagerGame.BUTTON_HOME_SELECTED == -3) {
			_admob.ShowInterstitial ();
			// Shows the current coin total in the daily bonus text.
			dailyReward.SetActive (true);
			DefineFunctions.SetTextFormat (ManagerGame.COIN, coinDailyBonus);
		} else if (ManagerGame.BUTTON_HOME_SELECTED == -4) {
			homeButton[0].GetComponent<Animator> ().Play ("HomeButtonleave1", 0, 0f);
			homeButton[1].GetComponent<Animator> ().Play ("HomeButtonleave2", 0, 0f);
			homeButton[2].GetComponent<Animator> ().Play ("HomeButtonleave3", 0, 0f);
			bottomUI.GetComponent<Animator> ().Play ("ShipFlyInside", 0, 0f);
			StartCoroutine (ShipFlyLoading());
			// Leaves a flag in a static field that outlives this scene.
			HomeaToMap = true;
			ChangeScene ("Map");

		} else if (ManagerGame.BUTTON_HOME_SELECTED == -5) {
			_admob.ShowInterstitial ();
			homeButton[0].GetComponent<Animator> ().Play ("HomeButtonleave1", 0, 0f);
			homeButton[1].GetComponent<Animator> ().Play ("HomeButtonleave2", 0, 0f);
			homeButton[2].GetComponent<Animator> ().Play ("HomeButtonleave3", 0, 0f);
			bottomUI.GetComponent<Animator> ().Play ("ShipFlyInside", 0, 0f);
			StartCoroutine (ShipFlyLoading());
			ChangeScene ("Shop");
		} else if (ManagerGame.BUTTON_HOME_SELECTED == -6) {
			MenuSetting.SetActive (true);

		} else if (ManagerGame.BUTTON_HOME_SELECTED == -7) {
			OpenBoxAnimate1 ();
			// The shake just started is a tween, not a coroutine, so it survives this stop.
			// BoxAnimate2 starts later from its callback. Only RandomBoxJump and any other running
			// coroutines end here.
			StopAllCoroutines ();
		} else if (ManagerGame.BUTTON_HOME_SELECTED == -8) {
			OpenBoxAnimate1 ();
			StopAllCoroutines ();
		} else if (ManagerGame.BUTTON_HOME_SELECTED == -9) {
			OpenBoxAnimate1 ();
			StopAllCoroutines ();
		} else if (ManagerGame.BUTTON_HOME_SELECTED == -10) {
            _admob.StopCoroutineloading();
            StopAllCoroutines();
			LuckyBox.GetComponent<Animator> ().Play ("LuckyBoxHide", 0, 0f);
			headUI.SetActive (false);
			bottomUI.SetActive (false);
			// Resets the selection before replaying the staged UI reveal.
			ManagerGame.BUTTON_HOME_SELECTED = -11;
			midUI.SetActive (false);
			StartCoroutine(OpenHomeAnimate());
		}
	}

	/// <summary>
	/// Runs every frame until stopped. The background grows 0.004 per frame while the ship shrinks
	/// 0.005 per frame. Once ship scale x falls to 0.1 or below, the background grows at 0.008
	/// instead. A ship at scale 1 takes about 180 frames to reach that point.
	/// </summary>
	IEnumerator ShipFlyLoading (){
		Vector3 deltaScaleBG = new Vector3 (0.004f, 0.004f, 0f);
		Vector3 deltaScaleShip = new Vector3 (0.005f, 0.005f, 0f);
		while (true) {
			Bg.localScale += deltaScaleBG;
			if (Ship.localScale.x > 0.1f) {
				Ship.localScale -= deltaScaleShip;
			} else
				deltaScaleBG = new Vector3 (0.008f, 0.008f, 0f);
			yield return null;
		}
	}

	/// <summary>
	/// Loads "Map" asynchronously after 1.2 s.
	/// </summary>
	IEnumerator LoadingMap () {
		yield return new WaitForSeconds (1.2f);
		SceneManager.LoadSceneAsync ("Map");
	}

	IEnumerator LoadingShop () {
		yield return new WaitForSeconds (1.2f);
		SceneManager.LoadSceneAsync ("Shop");
	}

	/// <summary>
	/// Loads nothing itself. It records the target scene and "Home" as the back scene in
	/// ManagerGame, then plays the CloseLoading animation.
	/// </summary>
	private void ChangeScene (string namescene){
		LoadingGameobject.SetActive (true);
		ManagerGame.SCENE_NAME = namescene;
		ManagerGame.BACK_SCENE_NAME = "Home";
		LoadingGameobject.GetComponent<Animator> ().Play ("CloseLoading");
	}

	IEnumerator RandomBoxJump () {
		while (true) {
			// Waits 1, 2 or 3 whole seconds, then picks one of the three boxes with 0..2.
			int r = Random.Range (1 , 4);
			yield return new WaitForSeconds (r);
			r = Random.Range (0, 3);
			if (r == 0) {
				Box1.GetComponent<Animator> ().Play ("jump", 0, 0f);
			} else if (r == 1) {
				Box2.GetComponent<Animator> ().Play ("jump", 0, 0f);
			} else if (r == 2) {
				Box3.GetComponent<Animator> ().Play ("jump", 0, 0f);
			}	
			yield return null;
		}
	}

	private void OpenBoxAnimate1 () {
		
		// Turns off the close and box colliders so no further tap can start a second opening while
		// this one runs.
		closecollider.SetActive (false);
        _admob.HandTouchBox.SetActive(false);
        boxcollider1.SetActive (false); boxcollider2.SetActive (false); boxcollider3.SetActive (false);
		if (ManagerGame.BUTTON_HOME_SELECTED == -7) {
			// One-second shake with strength 0.3, vibrato 10 and randomness 90, without snapping
			// and fading out. Its completion starts the reveal.
			Box1.transform.DOShakePosition (1f ,0.3f, 10 ,90 , false, true).OnComplete(OpenBoxAnimate2);

		} else if (ManagerGame.BUTTON_HOME_SELECTED == -8) {
			Box2.transform.DOShakePosition (1f ,0.3f, 10 ,90 , false, true).OnComplete(OpenBoxAnimate2);
		} else if (ManagerGame.BUTTON_HOME_SELECTED == -9) {
			Box3.transform.DOShakePosition (1f ,0.3f, 10 ,90 , false, true).OnComplete(OpenBoxAnimate2);
		}
	}

	private void OpenBoxAnimate2 () {
		StartCoroutine (BoxAnimate2 ());
	}

	IEnumerator BoxAnimate2 () {
		// Random.Range(1, 8) gives 1..7, so the reward is 50 to 350 in steps of 50. For example, 4
		// gives 200.
		totalCoinReward = Random.Range(1, 8) * 50;
		if (ManagerGame.BUTTON_HOME_SELECTED == -7) {
			effectbox1.SetActive (true);
			lidbox1.SetActive (false);
			yield return new WaitForSeconds (0.1f);
			rewardbox1.SetActive (true);
			DG.Tweening.DOTweenPath _thispath = rewardbox1.GetComponent<DG.Tweening.DOTweenPath>();
			// Follows the waypoints, duration and ease curve set on the box's DOTweenPath
			// component, while the next line scales it to 1.5 over the same time. Finishing the
			// path claims the reward.
			rewardbox1.transform.DOPath(_thispath.wps.ToArray(),_thispath.duration,DG.Tweening.PathType.CatmullRom,DG.Tweening.PathMode.Full3D,10,null).SetEase(_thispath.easeCurve).OnComplete(completeAnimate);
			rewardbox1.transform.DOScale (new Vector3 (1.5f, 1.5f, 1f), _thispath.duration);
			coinreward1.text = totalCoinReward.ToString ();
		} else if (ManagerGame.BUTTON_HOME_SELECTED == -8) {
			effectbox2.SetActive (true);
			lidbox2.SetActive (false);
			yield return new WaitForSeconds (0.1f);
			rewardbox2.SetActive (true);
			DG.Tweening.DOTweenPath _thispath = rewardbox2.GetComponent<DG.Tweening.DOTweenPath>();
			rewardbox2.transform.DOPath(_thispath.wps.ToArray(),_thispath.duration,DG.Tweening.PathType.CatmullRom,DG.Tweening.PathMode.Full3D,10,null).SetEase(_thispath.easeCurve).OnComplete(completeAnimate);
			rewardbox2.transform.DOScale (new Vector3 (1.5f, 1.5f, 1f), _thispath.duration);
			coinreward2.text = totalCoinReward.ToString ();
		} else if (ManagerGame.BUTTON_HOME_SELECTED == -9) {
			effectbox3.SetActive (true);
			lidbox3.SetActive (false);
			yield return new WaitForSeconds (0.1f);
			rewardbox3.SetActive (true);
			DG.Tweening.DOTweenPath _thispath = rewardbox3.GetComponent<DG.Tweening.DOTweenPath>();
			rewardbox3.transform.DOPath(_thispath.wps.ToArray(),_thispath.duration,DG.Tweening.PathType.CatmullRom,DG.Tweening.PathMode.Full3D,10,null).SetEase(_thispath.easeCurve).OnComplete(completeAnimate);
			rewardbox3.transform.DOScale (new Vector3 (1.5f, 1.5f, 1f), _thispath.duration);
			coinreward3.text = totalCoinReward.ToString ();
		}
		yield return null;
	}
	 void completeAnimate (){
        ClaimReward();   
	}
	/// <summary>
	/// Flies the selected box to the coin bar over 1.5 s. Coins are added only when that move
	/// completes.
	/// </summary>
	public void ClaimReward (){
		blackTransparent.SetActive (false);
		if (ManagerGame.BUTTON_HOME_SELECTED == -7)
            rewardbox1.transform.DOMove (CoinBarPos, 1.5f).SetEase (Ease.OutCubic).OnComplete(CompleteClaimReward);
		else if (ManagerGame.BUTTON_HOME_SELECTED == -8)
            rewardbox2.transform.DOMove (CoinBarPos, 1.5f).SetEase (Ease.OutCubic).OnComplete(CompleteClaimReward);
		else if (ManagerGame.BUTTON_HOME_SELECTED == -9)
            rewardbox3.transform.DOMove (CoinBarPos, 1.5f).SetEase (Ease.OutCubic).OnComplete(CompleteClaimReward);
        
    }
    void CompleteClaimReward()
    {
        watchdone = false;
        // Banks the reward in memory and PlayerPrefs before refreshing the text.
        ManagerGame.COIN += totalCoinReward;
        PlayerPrefs.SetInt(Tags.prefs_total_coin, ManagerGame.COIN);
        DefineFunctions.SetTextFormat(ManagerGame.COIN, Cointxt);
        rewardbox1.SetActive(false); rewardbox2.SetActive(false); rewardbox3.SetActive(false);
        _admob.LockPanel.GetComponent<Animator>().Play("close", 0, 0f);
        _admob.menuTime.SetActive(true);
        _admob.CheckTimeSpin();
        // Re-enables the close collider so code −10 can now close the panel.
        closecollider.SetActive(true);
    }

	/// <summary>
	/// Despawns through the pool every object carrying any of the listed gameplay tags.
	/// </summary>
	private void CollectGameobject () {
		GameObject[] chicken = GameObject.FindGameObjectsWithTag (Tags.chicken);
		for (int i = 0; i < chicken.Length; i++) {
			SimplePool.Despawn (chicken [i]);
		}
        GameObject[] coin = GameObject.FindGameObjectsWithTag (Tags.coin);
		for (int i = 0; i < coin.Length; i++) {
			SimplePool.Despawn (coin [i]);
		}
        GameObject[] bulletpayer = GameObject.FindGameObjectsWithTag (Tags.bullet_player);
		for (int i = 0; i < bulletpayer.Length; i++) {
			SimplePool.Despawn (bulletpayer [i]);
		}
        GameObject[] bulleticepayer = GameObject.FindGameObjectsWithTag (Tags.bullet_ice_player);
        for (int i = 0; i < bulleticepayer.Length; i++)
        {
            SimplePool.Despawn(bulleticepayer[i]);
        }
        GameObject[] bulletsinpayer = GameObject.FindGameObjectsWithTag (Tags.bullet_sin_player);
        for (int i = 0; i < bulletsinpayer.Length; i++)
        {
            SimplePool.Despawn(bulletsinpayer[i]);
        }
        GameObject[] laserpayer = GameObject.FindGameObjectsWithTag (Tags.laser_player);
        for (int i = 0; i < laserpayer.Length; i++)
        {
            SimplePool.Despawn(laserpayer[i]);
        }
        GameObject[] bulletenemy = GameObject.FindGameObjectsWithTag (Tags.bulletenemy);
        for (int i = 0; i < bulletenemy.Length; i++)
        {
            SimplePool.Despawn(bulletenemy[i]);
        }
        GameObject[] explorebullet = GameObject.FindGameObjectsWithTag ("explorebullet");
        for (int i = 0; i < explorebullet.Length; i++)
        {
            SimplePool.Despawn(explorebullet[i]);
        }
	}
	public void UnlockLevel(){
		Unlock (14);
	}

    private void ChangePrefsShipUpgrade()
    {
        // Runs once per install, guarded by its flag. It copies the "ship0currentupgrade" value
        // into the Tags-based key for ship 0.
        if (PlayerPrefs.GetInt("ChangePrefsShipUpgrade") == 0)
        {
            PlayerPrefs.SetInt("ChangePrefsShipUpgrade", 1);
            PlayerPrefs.SetInt(Tags.prefs_currentupgrade_ship + "0", PlayerPrefs.GetInt("ship0currentupgrade"));
        }
    }

	private void Unlock(int numberunlock){
		// Writes keys "unlock2" to "unlock29". Each i up to numberunlock is set to 1 and the rest
		// to 0, so 14 sets unlock2..unlock15 on and unlock16..unlock29 off.
		for (int i = 1; i < 29; i++) {
			if (i <= numberunlock)
				PlayerPrefs.SetInt ("unlock" + (i + 1).ToString (), 1);
			else
				PlayerPrefs.SetInt ("unlock" + (i + 1).ToString (), 0);
		}
	}
}
