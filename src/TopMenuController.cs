using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SmartLocalization;
using AppodealAds.Unity.Api;

/// <summary>
/// Drives the menu scene background: a drifting block whose rest point follows the BG child of
/// whichever menu prefab is open, plus a seasonal picture that cross-fades when the season changes.
/// </summary>
public class TopMenuController: MonoBehaviour {
	public GameObject gameControl;
	private GameControl gameControlScript;

	public GameObject dynamBG;
	public GameObject bgPicture;
	public Sprite[] bgPictures;
	private float gotoBGx; //координаты обычной фоновой картинки, к которым плавно стремятся текущие координаты дабы добавить плавности скроллинга
	private float gotoBGy;

	private Vector2 realCurrentBGpos; //текущие реальные координаты фонового блока
	private Vector2 bgShiftCurrent; //текущее смещение фонового блока (куда нужно перевести ReaCurrentBGpos)
	private Vector2 bgShiftTo; //конечное смещение фонового блока (куда стремится bgShiftCurrent)
	private float bgShiftChangeInterval = 8.0f; //интервал смены конечного смещения (bgShiftTo)
	private float lastBGshiftChangeTime; //время прошлой смены вектора bgShiftTo
	private float bgShiftSpeed = 0.1f;
	private float maxBGshiftAmplitude = 100.0f;

	public AudioClip mainMenuMusic;

    public GameObject loadingScreenPrefab;
    public GameObject rateAppPopupPrefab;

    public GameObject dailyQuestMenuPrefab;

    void Start () {
		this.gameControl=GameObject.Find("GameControl");
        this.gameControlScript=gameControl.GetComponent<GameControl>();

        Time.timeScale=1;
        // Instantiate below runs at once, so the tag lookup after this block always finds a menu,
        // whether it was already in the scene or created here.
        if (GameObject.FindGameObjectWithTag("TopMenuPrefab")==null) { //если это первый загружаемый с заставки скрипт (класическое поведение - если нет заставки то начинаем с каких-то меню)
			string menuNameToLoad="MainMenu"; //меню, в котором мы должны стартануть
			// returnMenuName is a one-shot request: it is cleared and saved at once, so later
			// launches fall back to MainMenu.
			if (this.gameControlScript.returnMenuName!=string.Empty) { //если было выставлено, какое меню нужно выводить, после загрузки этого скрипта
				menuNameToLoad=this.gameControlScript.returnMenuName;
				this.gameControlScript.returnMenuName=string.Empty;
				this.gameControlScript.Save();
			}
            // "SelectLevelMenuSpring" acts as the generic level-select name and is swapped for the
            // current season's prefab. The interstitial is only considered on this path.
            if (menuNameToLoad.Contains("SelectLevelMenuSpring")) { //замена на реальное меню, в зависимости от сезона
                menuNameToLoad="SelectLevelMenu"+this.gameControlScript.currentSeason;

                if (!this.gameControlScript.adsDisabled&&this.gameControlScript.checkInterstitialTimeToShow()) {
                    Appodeal.show(1); //показать интерстишиал
                } //end of if - нужно показать интерстишиал?
            } //end of if - это меню выбора уровней?
            
			Instantiate(Resources.Load("Prefabs/Menus/"+menuNameToLoad), new Vector3(0,0,0), new Quaternion(0f,0f,0f,0f));
        } //end of if - TopMenuPrefab не найден на сцене

        //стартуем первоначально с обычного фона
	    GameObject bgRegular=GameObject.FindGameObjectWithTag("TopMenuPrefab").transform.Find("BG").gameObject;
	    gotoBGx=bgRegular.GetComponent<RectTransform>().anchoredPosition.x;
	    gotoBGy=bgRegular.GetComponent<RectTransform>().anchoredPosition.y;
	    Destroy(bgRegular);

        //выставление реальной текущей точки фонового блока
	    this.realCurrentBGpos=new Vector2(this.gotoBGx,this.gotoBGy);
	    this.dynamBG.GetComponent<RectTransform>().anchoredPosition=this.realCurrentBGpos;
	    this.lastBGshiftChangeTime=Time.time; //сохраняем, когда произошло последнее обновление нужного смещения
	    this.bgShiftCurrent=new Vector2(0,0);
	    // Sets bgShiftTo and restarts the 8 s change timer.
	    this.updateBGshiftVector(); //для инициализации

        //выставляем картинку для BG на главном меню
		Sprite pictureToSet=this.bgPictures[0]; //картинка, которую мы хотим показать
		if (this.gameControlScript.currentSeason=="Spring") { pictureToSet=this.bgPictures[0]; }
		if (this.gameControlScript.currentSeason=="Summer") { pictureToSet=this.bgPictures[1]; }
		if (this.gameControlScript.currentSeason=="Autumn") { pictureToSet=this.bgPictures[2]; }
		if (this.gameControlScript.currentSeason=="Winter") { pictureToSet=this.bgPictures[3]; }
		if (this.bgPicture.GetComponent<Image>().sprite!=pictureToSet) this.bgPicture.GetComponent<Image>().sprite=pictureToSet;

        //ну и спросим, не хочет ли он нас дополнительно оценить в маркете
		if (!this.gameControlScript.dontAskToRateApp && this.gameControlScript.levelsPastLastRateAppPopup>=5) { //5+ уровней с момента последней попытки попросить оценку - пытаемся выдать окошко (могут сработать дополнительные проверки)
			this.gameControlScript.levelsPastLastRateAppPopup=0;
			this.gameControlScript.Save();

			Instantiate(this.rateAppPopupPrefab); //создаем окошко
		} //end of if - окошко enabled?
    } //end of start

    public void startMenuMusic() {
        this.gameControl.GetComponent<AudioSource>().clip=this.mainMenuMusic; //подрубаем музыку для менюшек
        // With music volume 0 the clip is assigned but not started.
        if (this.gameControlScript.musicVolume!=0) this.gameControl.GetComponent<AudioSource>().Play();
    } //end of function

	void Update () {
		//двигаем реальные координаты блока к цели, в соответствии с offset-ом (чтобы плавно скроллилось)
		if (this.realCurrentBGpos.x!=this.gotoBGx || this.realCurrentBGpos.y!=this.gotoBGy) {
			// Moves 2% of the remaining distance per frame, so 500 px away gives a 10 px step.
			// Steps are capped at 30 px (distance over 1500). Under 0.03 px (distance under 1.5)
			// the position snaps to the target, so the inequality above can end.
			Vector2 offset=new Vector2((this.gotoBGx-this.realCurrentBGpos.x)*0.02f,(this.gotoBGy-this.realCurrentBGpos.y)*0.02f);
			if (offset.magnitude<0.03f) offset=new Vector2(this.gotoBGx-this.realCurrentBGpos.x,this.gotoBGy-this.realCurrentBGpos.y);
			if (offset.magnitude>30) offset=offset.normalized*30;
			this.realCurrentBGpos+=offset;
		} //end of if - нужно двигать текущие фоновые координаты
		this.dynamBG.GetComponent<RectTransform>().anchoredPosition=this.realCurrentBGpos+this.bgShiftCurrent; //двигаем фоновый блок

        //двигаем текущее смещение в общем направлении (который bgShiftTo после каждой его смены)
        this.bgShiftCurrent+=this.bgShiftTo*this.bgShiftSpeed;
        if (this.bgShiftCurrent.x>this.maxBGshiftAmplitude) this.bgShiftCurrent.x=this.maxBGshiftAmplitude;
        if (this.bgShiftCurrent.x<(-this.maxBGshiftAmplitude)) this.bgShiftCurrent.x=-this.maxBGshiftAmplitude;
        if (this.bgShiftCurrent.y>this.maxBGshiftAmplitude) this.bgShiftCurrent.y=this.maxBGshiftAmplitude;
        if (this.bgShiftCurrent.y<(-this.maxBGshiftAmplitude)) this.bgShiftCurrent.y=-this.maxBGshiftAmplitude;

        //если нужно - обновим конечное смещение (в соответствии с интервалом)
		if ((this.lastBGshiftChangeTime+this.bgShiftChangeInterval)<Time.time) this.updateBGshiftVector();

        //фоновые картинки, уходящие в прозрачность
	    GameObject[] fadeoutPictures=GameObject.FindGameObjectsWithTag("MenuBGpictureFadeout");
	    foreach (GameObject fadeoutPicture in fadeoutPictures) {
			// Alpha falls by 0.03 per frame and the clone is destroyed below 0.05, so a fully
			// opaque clone lives about 32 frames.
			fadeoutPicture.GetComponent<Image>().color=new Color(255,255,255,fadeoutPicture.GetComponent<Image>().color.a-0.03f);
		    if (fadeoutPicture.GetComponent<Image>().color.a<0.05f) Destroy(fadeoutPicture);
        }
    } //end of update

    public void rateAppAction() { //пользователь захотел поставить оценку приложению
        // The flag is saved before leaving for the store, so the prompt stays off even if the app
        // is left there.
        this.gameControlScript.dontAskToRateApp=true; //чтобы больше не спрашивали
        this.gameControlScript.Save();

        Application.OpenURL("market://details?id=com.IxdaRel.DreamsDefender"); //браузерим маркет
        this.closeRateAppPopup();
	} //end of function

    public void neverAskToRateApp() { //пользователь захотел, чтобы больше не спрашивали
        this.gameControlScript.dontAskToRateApp=true; //чтобы больше не спрашивали
        this.gameControlScript.Save();
        
        this.closeRateAppPopup();
    } //end of function

    public void closeRateAppPopup() {
        GameObject popup=GameObject.FindGameObjectWithTag("RateAppPopup");
        Destroy(popup);
    } //end of function

    public void updateBGseasonPicture() { //обновить фоновую картинку на том, которая соответствует сезону - в случае, если текущая стоит другая
		Sprite pictureToSet=this.bgPictures[0]; //картинка, которую мы хотим показать
		if (this.gameControlScript.currentSeason=="Spring") { pictureToSet=this.bgPictures[0]; }
		if (this.gameControlScript.currentSeason=="Summer") { pictureToSet=this.bgPictures[1]; }
		if (this.gameControlScript.currentSeason=="Autumn") { pictureToSet=this.bgPictures[2]; }
		if (this.gameControlScript.currentSeason=="Winter") { pictureToSet=this.bgPictures[3]; }
        if (this.bgPicture.GetComponent<Image>().sprite!=pictureToSet) {
            // The clone keeps the old sprite and sits right after the picture in sibling order. It
            // is drawn on top and fades out in Update to reveal the new sprite.
            GameObject additiveBGclone=Instantiate(this.bgPicture) as GameObject;
            additiveBGclone.transform.SetParent(this.bgPicture.transform.parent.gameObject.transform); //задаем, в качестве "бати", фоновый блок меню
            additiveBGclone.transform.SetSiblingIndex(this.bgPicture.transform.GetSiblingIndex()+1); //ставим в иерархии так, чтобы он был следующим за нужной нам картинкой
            additiveBGclone.GetComponent<RectTransform>().anchoredPosition=new Vector2(0,0); //задаем координаты для картинки
            additiveBGclone.transform.localScale=new Vector3(1,1,1); //задаем размер для картинки
            additiveBGclone.tag="MenuBGpictureFadeout"; //чтобы в update проставлялись ей цвета для делания прозрачной

            this.bgPicture.GetComponent<Image>().sprite=pictureToSet;
        }
    } //end of function

	private void updateBGshiftVector() { //вычислить произвольный вектор bgShiftTo (новое конечное направление смещения)
		lastBGshiftChangeTime=Time.time;
		// Each call flips the horizontal direction. The int overload of Random.Range excludes its
		// upper bound, so the vertical component is -1, 0 or 1.
		if (bgShiftTo.x>0f)
			this.bgShiftTo=new Vector2(-1f,Random.Range(-1,2));
		else
			this.bgShiftTo=new Vector2(1f,Random.Range(-1,2));
	} //end of function
	
	public void openMenu(GameObject menuPrefab) { //открыть определенное меню
        // Closed first so the quest screen does not stay over the new menu.
        if (GameObject.FindGameObjectWithTag("DailyQuestMenu")!=null) { //daily quest's screen is still open - close it
            Destroy(GameObject.FindGameObjectWithTag("DailyQuestMenu"));
        } //end of if - current quest dialog is open

        // Collected before the new menu is instantiated, so the new one is not in the list and is
        // not destroyed with the old ones.
        GameObject[] allMenus=GameObject.FindGameObjectsWithTag("TopMenuPrefab");
		if (menuPrefab.name.Contains("SelectLevelMenuSpring")) { //требуется преобразование выбора уровней в правильный сезон
            menuPrefab=Resources.Load("Prefabs/Menus/SelectLevelMenu"+this.gameControlScript.currentSeason) as GameObject;
        }
	    foreach (GameObject aMenu in allMenus) Destroy(aMenu);
	    GameObject newMenu=Instantiate(menuPrefab, new Vector3(0,0,0), new Quaternion(0f,0f,0f,0f)) as GameObject;
		
		//нужно корректировать gotoBGx/gotoBGy
	    GameObject bgThisPrefab=newMenu.transform.Find("BG").gameObject; //BG картинка, которая прилагается к префабу меню
	    // This is the new rest point for the eased background, so Update glides there instead of
	    // jumping.
	    this.gotoBGx=bgThisPrefab.transform.localPosition.x;
	    this.gotoBGy=bgThisPrefab.transform.localPosition.y;
	    Destroy(bgThisPrefab); //БГ больше не нужен
	} //end of function
} //end of class
