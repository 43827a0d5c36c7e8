using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using SmartLocalization;

/// <summary>
/// Victory screen. Start pays out coins, unlocks the next row, records best stars, checks
/// achievements and saves. Counters and stars are then revealed through startCounters and addStar.
/// </summary>
public class VictoryMenuScript: MonoBehaviour {
    private GameObject gameControl;
    private GameControl gameControlScript;
    private GameMainScript MainScript;
    private bool allowCountersCount; //можно ли отображать счетчики (останавливаем, пока панелька не упадет)

    public GameObject headerText;
    private int visualLifePercents;
    public int lifePercents;
    public GameObject lifePercentsText;
    public GameObject lifePercentsAboutText;
    private int visualOnirs;
    public int onirs;
    public GameObject onirsText;
    public GameObject onirsAboutText;
    private float lastOnirParticleSound;
    public AudioClip counterSound; //звук счетчика
    public AudioClip victorySound; //звук победы

    private int stars;
    private int leftStars;
    public GameObject starPrefab; //префаб звездочки
    public GameObject starsSplash; //префаб всплеска звезд
    public AudioClip[] starsAppearSounds; //75, 80, 85

    void Start() {
        this.gameControl=GameObject.Find("GameControl");
        this.gameControlScript=this.gameControl.GetComponent<GameControl>();
        this.MainScript=GameObject.Find("GameMainScript").GetComponent<GameMainScript>();
        this.headerText.GetComponent<Text>().text=this.gameControlScript.languageManager.GetTextValue("VictoryMenu.Title");
        this.lifePercentsAboutText.GetComponent<Text>().text=this.gameControlScript.languageManager.GetTextValue("VictoryMenu.TreeLife");
        this.onirsAboutText.GetComponent<Text>().text=this.gameControlScript.languageManager.GetTextValue("VictoryMenu.OnirsCollected");


        // Coins are added at once. The counter animation in Update is display only.
        this.gameControlScript.addCoins(this.onirs); //добавил онира

        //open new level
	    string[] aLevelStringElems=this.gameControlScript.currentLevelToStart.Split(new string[] { "-" },System.StringSplitOptions.RemoveEmptyEntries); //left,row,variant
        string levelToOpenName=string.Empty;
        int rowNumBase=System.Convert.ToInt32(aLevelStringElems[1]); //цифра столбца
        // Row 13 is the last of a season, so winning it opens row 1 of the next season ("1-13-x"
        // opens "2-1"). Any other row opens row+1 of the same season.
        if (rowNumBase==13) {
            if (aLevelStringElems[0]=="1") levelToOpenName="2-1"; //завершили уровень в весеннем тематическом меню
            if (aLevelStringElems[0]=="2") levelToOpenName="3-1"; //завершили уровень в летнем тематическом меню
            if (aLevelStringElems[0]=="3") levelToOpenName="4-1"; //завершили уровень в осеннем тематическом меню
            if (aLevelStringElems[0]=="4") levelToOpenName="5-1"; //завершили уровень в зимнем тематическом меню
        } else { //продолжаем текущий сезон, в каждом из которых у нас всего 13 уровней
            rowNumBase++;
            levelToOpenName=aLevelStringElems[0]+"-"+rowNumBase;
        } //end of if-else - не конец сезона
        if (levelToOpenName!=string.Empty && !this.gameControlScript.levelsOpen[levelToOpenName]) {
            this.gameControlScript.levelsOpen[levelToOpenName]=true;
            // Counted only on first unlock, so replaying an open level does not bring the rate
            // prompt closer.
            this.gameControlScript.levelsPastLastRateAppPopup++; //впервые прошел уровень - накрутим параметр (полезно будет тем, что если он здесь застрянет на поколения и аппстор нормально не реагирует, то мы будем пытаться вывести окно годами, т.к. счетчик никогда не обнуляется)
        } //end of if - откроем следующий уровень, если это не конец сезона

        // 0-24% life gives 0 stars, 25-64 gives one, 65-94 gives two, and 95 or more gives three.
        // For example, 70% gives 2.
        this.stars=0; //при жизни меньше 25% звезд не будет
        if (this.lifePercents>=25) this.stars=1;
        if (this.lifePercents>=65) this.stars=2;
        if (this.lifePercents>=95) this.stars=3;
        // Only an improvement is stored, so a worse replay never lowers a level's record.
        if (this.gameControlScript.levelsStars[this.gameControlScript.currentLevelToStart]<this.stars) { //если количество звезд на результат лучше предыдущего - сохраняем лучший
            this.gameControlScript.levelsStars[this.gameControlScript.currentLevelToStart]=this.stars;
        } //end of if - количество звезд лучше предыдущего результата
        // Counted down by addStar, one per star shown.
        this.leftStars=this.stars; //отсюда мы уменьшим переменную на увеличение звезд

        //настройка достижений и статистики
        if (this.stars>=3) this.gameControlScript.addAchievement(11,1); //достижение в 3 звезды за 1 уровень

        //сумма звезд - общая статистика
        int starsSum=0;
        // Sums all 4 × 13 × 4 = 208 level variants, at most 624 stars. Every such key must exist
        // in levelsStars.
        for (int season=1; season<=4; season++) { //4 сезона
            for (int row=1; row<=13; row++) { //13 уровней
                for (int variant=1; variant<=4; variant++) { //4 варианта уровней
                    starsSum+=this.gameControlScript.levelsStars[season+"-"+row+"-"+variant];
                } //end of for - levelVariants
            } //end of for - levelsNum
        } //end of for - seasons

        // Total-star achievements and the ranking score are only sent when the total beats the
        // stored record.
        if (starsSum>this.gameControlScript.starsCollected) { //есть рекорд - его надо выставить и добавить реворд (онир) за рекорд
            //smotri dostizheniya
            if (starsSum>=15) this.gameControlScript.addAchievement(12,1);
            if (starsSum>=30) this.gameControlScript.addAchievement(13,1);
            if (starsSum>=100) this.gameControlScript.addAchievement(14,1);
            if (starsSum>=250) this.gameControlScript.addAchievement(15,1);
            if (starsSum>=500) this.gameControlScript.addAchievement(16,1);

            this.gameControlScript.starsCollected=starsSum; //выставляем рекорд
            this.gameControlScript.addRankingScore("stars",starsSum); //отдаем в общий ракинг игры
        } //end of if - есть рекорд

        //сумма звезд в сезоне
        int currentSeasonStarsSum=this.gameControlScript.levelsStars[aLevelStringElems[0]+"-"+aLevelStringElems[1]+"-1"];
        currentSeasonStarsSum+=this.gameControlScript.levelsStars[aLevelStringElems[0]+"-"+aLevelStringElems[1]+"-2"];
        currentSeasonStarsSum+=this.gameControlScript.levelsStars[aLevelStringElems[0]+"-"+aLevelStringElems[1]+"-3"];
        currentSeasonStarsSum+=this.gameControlScript.levelsStars[aLevelStringElems[0]+"-"+aLevelStringElems[1]+"-4"];
        if (currentSeasonStarsSum>=9) this.gameControlScript.addAchievement(22,1); //достижение сезона

        //одиночные ачивки за прохождения тем
        if (aLevelStringElems[0]=="1" && aLevelStringElems[1]=="13") this.gameControlScript.addAchievement(23,1); //достижение весны
        if (aLevelStringElems[0]=="2" && aLevelStringElems[1]=="13") this.gameControlScript.addAchievement(24,1); //достижение лета
        if (aLevelStringElems[0]=="3" && aLevelStringElems[1]=="13") this.gameControlScript.addAchievement(25,1); //достижение осени
        if (aLevelStringElems[0]=="4" && aLevelStringElems[1]=="13") this.gameControlScript.addAchievement(26,1); //достижение зимы

		// Stats and Save run after every progress field above is set, so everything is written
		// together.
		this.MainScript.userAddStats(); //сохранение пользовательской статистики в пере-использованном методе
        this.gameControlScript.Save();

        //гасим музыку
        StartCoroutine(this.fadeoutMusic());
    } //end of start

    void Update() {
        if (this.allowCountersCount) { //можно считать числа
            // The tick sound is limited to one per 0.1 s while either counter is still moving.
            if (this.visualLifePercents!=this.lifePercents || this.visualOnirs!=this.onirs) { //какой-либо счетчик требует обновления - также надо считыть с звуком залипания
                if (this.lastOnirParticleSound+0.1f<Time.time) { //прошло достаточно времени с прошлого залипания звука
                    this.MainScript.playSound(this.counterSound,0.5f,0.6f);
                    this.lastOnirParticleSound=Time.time;
                } //end of if - можно девать залипание звука
            } //end of if - какой-либо счетчик требует обновления
        } //end of if - можно считать числа

        //адаптируем значения на форме
	    if (this.allowCountersCount && this.visualLifePercents!=this.lifePercents) { //процент жизни - посчитаем шаг до конечного значения (слайд влево только изначально, затем фиксированная скорость, поэтому сначала должен быть большой шаг, затем медленный)
			// The step is 5% of the remaining gap rounded up, so it is at least 1 and the counter
			// lands exactly. A gap of 80 moves 4; a gap of 10 moves 1.
			int countersJump=Mathf.CeilToInt(Mathf.Abs(this.visualLifePercents-this.lifePercents)*0.05f); //step = 5%
			if (this.visualLifePercents>this.lifePercents) this.visualLifePercents-=countersJump;
			else this.visualLifePercents+=countersJump;
			this.lifePercentsText.GetComponent<Text>().text=System.Convert.ToString(this.visualLifePercents)+"<size=60>%</size>"; //обновляем решультат
	    } //процент жизни - посчитаем шаг до конечного значения

	    if (this.allowCountersCount && this.visualOnirs!=this.onirs) { //онирчики
			// Same scheme at 3%: a gap of 1000 moves 30, and the last 33 move 1 each.
			int countersJump=Mathf.CeilToInt(Mathf.Abs(this.visualOnirs-this.onirs)*0.03f); //step = 3%
			if (this.visualOnirs>this.onirs) this.visualOnirs-=countersJump;
			else this.visualOnirs+=countersJump;
			this.onirsText.GetComponent<Text>().text=System.Convert.ToString(this.visualOnirs); //обновляем решультат
	    } //end of if - нужно адаптировать значение на экране
    } //end of update

    /// <summary>
    /// Nine steps of 0.5 s take the volume from 90% down to 10% of its start value, about 4.5 s in
    /// all. Then the music stops and the victory sound plays.
    /// </summary>
    private IEnumerator fadeoutMusic() { //затухание музыки с последующим шлепком
        float baseVolume=this.gameControl.GetComponent<AudioSource>().volume;
        int fadeSteps=9;

        while (fadeSteps>0) {
            this.gameControl.GetComponent<AudioSource>().volume=baseVolume*fadeSteps*0.1f;
            yield return new WaitForSeconds(0.5f);
            fadeSteps--;
        } //end of while - падение настройки громкости музыки

        if (this.gameControl.GetComponent<AudioSource>().isPlaying) this.gameControl.GetComponent<AudioSource>().Stop(); //выключаем фоновую музыку
        this.MainScript.playSound(this.victorySound,0.7f,0.8f);
    } //end of function

    public void restartLevel() {
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex); //reload level scene
	} //end of function

    public void addStar() {
		// Calls made after all earned stars are shown do nothing.
		if (this.stars<1 || this.leftStars<1) return; //за пределами генерации звезд
        // Positions are fixed per total: one centred star, two at ±115, or three as left, right,
        // then a larger centre star.
        if (this.stars==1 && this.leftStars==1) this.addStarObj(new Vector2(0,-320),1.72f); //появляется одна звезда
        if (this.stars==2) {
            if (this.leftStars==2) this.addStarObj(new Vector2(-115,-320),1.68f); //из двух звезд мы добавляем левую
            if (this.leftStars==1) this.addStarObj(new Vector2(115,-320),1.68f); //из одной звезды мы добавляем правую
        } //end of if - досоздаем звезды при стартовых 2 (2োй стартовый эту добавит)
        if (this.stars==3) {
            if (this.leftStars==3) this.addStarObj(new Vector2(-250,-320),1.6f); //из трех
            if (this.leftStars==2) this.addStarObj(new Vector2(250,-320),1.6f); //из двух
            if (this.leftStars==1) this.addStarObj(new Vector2(0,-320),1.8f); //из одной
        } //end of if - досоздаем звезды при стартовых 3 (3োй стартовый эту добавит)
        this.leftStars--; //теперь одной нужной осталось меньше

        // Read after the decrement, so the first of three stars uses index 2 and the last uses 0.
        // starsAppearSounds needs an entry at each index used.
        this.MainScript.playSound(this.starsAppearSounds[this.leftStars],0.65f,0.65f);
    } //end of function

    private void addStarObj(Vector2 baseCoord, float thisScale) { //одиночное создание одной звезды и особой картинки взрывания звезд (для создания множественной анимации)
        GameObject starClone=Instantiate(this.starPrefab,new Vector2(0,0),new Quaternion()) as GameObject; //create star
        // Parented under WinMenu, so anchoredPosition is measured within the win panel.
        starClone.transform.SetParent(this.gameObject.transform.Find("WinMenu").gameObject.transform); //звезда сприйдляет окну победы
        starClone.GetComponent<RectTransform>().anchoredPosition=baseCoord; //calculate position
        starClone.GetComponent<RectTransform>().localScale=new Vector3(thisScale,thisScale,thisScale); //задаем размер звезды
        Instantiate(this.starsSplash,starClone.GetComponent<RectTransform>().transform.position,new Quaternion());
    } //end of function

    public void cameraShakeOnTabletFall() {
        GameObject.Find("Main Camera").GetComponent<CameraShake>().shakeAmount=0.4f;
        GameObject.Find("Main Camera").GetComponent<CameraShake>().decreaseFactor=2f;
        GameObject.Find("Main Camera").GetComponent<CameraShake>().shakeDuration=0.7f;
    } //end of function

    public void startCounters() { //начать отсчет чисел, которые ранее стояли на месте
        this.allowCountersCount=true;
    } //end of function

    /// <summary>
    /// Level select is requested by its generic name. TopMenuController swaps in the current season
    /// when the menu scene starts.
    /// </summary>
    public void returnToMenu() { //вернуться в меню выбора уровней при нажатии соответствующей кнопки
        Instantiate(this.MainScript.loadingScreenPrefab, new Vector3(0,0,0), new Quaternion(0f,0f,0f,0f)); //start loading image thing
        this.gameControlScript.returnMenuName="SelectLevelMenuSpring"; //сезон подставит главный метод меню
        this.gameControlScript.Save();
		SceneManager.LoadScene(0); //load main menu scene
    } //end of function

    public void playSound(AudioClip sound) {
        this.MainScript.playSound(sound,0.1f,0.15f);
    } //end of function

    public void nextLevelButtonClick() {
        string[] curLevelStringData=gameControlScript.currentLevelToStart.Split(new string[] { "-" },System.StringSplitOptions.RemoveEmptyEntries); //разделитель
        int lineCurrent=System.Convert.ToInt32(curLevelStringData[1]); //текущий номер линии
        // Row 13 has no in-scene next level, so it sends the player to level select instead.
        if (lineCurrent==13) { //пользователь хочет перейти в следующий сезон, что нельзя - вернемся в меню выбора уровней с установкой правильного сезона
            this.returnToMenu();
            return; //thats all
        } //end of if - пользователь пытается перейти дальше, а это невозможно

        lineCurrent++; //к следующей линии
        Instantiate(this.MainScript.loadingScreenPrefab, new Vector3(0,0,0), new Quaternion(0f,0f,0f,0f)); //start loading image thing
        // The next row always starts at variant 1.
        this.gameControlScript.currentLevelToStart=curLevelStringData[0]+"-"+lineCurrent+"-1"; //задаем номер текущего уровня (вариант - 1)
        this.gameControlScript.Save();
        SceneManager.LoadScene(1); //мяу - не с нуля мира создаем же
    } //end of function
} //end of class
