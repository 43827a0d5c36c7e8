using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SmartLocalization;

public class introcontrol: MonoBehaviour {
    public GameObject mainText;

    public GameObject skipButton;
    public GameObject skipText;

    public GameObject loadingScreenPrefab;
    public AudioClip introMusic;

    public GameObject gameControl;
    private GameControl gameControlScript;

    void Start() {
		this.gameControl=GameObject.Find("GameControl");
        this.gameControlScript=this.gameControl.GetComponent<GameControl>();

        this.skipText.GetComponent<Text>().text=this.gameControlScript.languageManager.GetTextValue("Intro.Skip");

        this.gameControl.GetComponent<AudioSource>().clip=this.introMusic; //подрубаем музыку для интро
        // With music volume 0 the intro clip is assigned but not played.
        if (gameControlScript.musicVolume!=0) this.gameControl.GetComponent<AudioSource>().Play();
	} //end of start

	void Update() {
		// The skip button appears on the first press and stays. On mobile a touch also counts as
		// mouse button 0 by default.
		if (Input.GetMouseButton(0)) this.skipButton.SetActive(true);
	} //end of update

	private void changeText(int phrase) {
		this.mainText.GetComponent<Text>().text=this.gameControlScript.languageManager.GetTextValue("Intro.Phrase"+phrase);
	} //end of function

    public void returnToMenu() { //зазначение для кнопки skip - пропуск туторинала - возврат к выбору уровней
        Instantiate(this.loadingScreenPrefab, new Vector3(0,0,0), new Quaternion(0f,0f,0f,0f)); //start loading image thing
		// Loads scene 0 without setting returnMenuName, so the menu opens whatever request is
		// already stored, or MainMenu if none is.
		SceneManager.LoadScene(0); //load first scene
    } //end of function
} //end of class
