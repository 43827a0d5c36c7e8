using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

/// <summary>
/// Tutorial hint shown for duration seconds, with text taken from "Tutorial." plus textKey.
/// </summary>
public class TutorialController: MonoBehaviour {
    private GameControl gameControlScript;

    public float duration;
    public string textKey;

    private bool dialogClosed; //зыкрыли ли мы уже диалог (когда еще не подошло время автоматического закрытия)
    private float timeCreated; //чтобы фиксировать, сколько мы еще живем, после того как диалог закрыт 

    void Start() {
        this.gameControlScript=GameObject.Find("GameControl").GetComponent<GameControl>();
        this.gameObject.GetComponent<DialogTabletController>().text=gameControlScript.languageManager.GetTextValue("Tutorial."+this.textKey); //store text
        this.gameObject.GetComponent<DialogTabletController>().icon=null; //store icon of npc (not needed in this pc)
        this.timeCreated=Time.time; //store timestamp
        this.dialogClosed=false; //и скажем, что еще не закрывали диалог

        // Removal is scheduled here. Update only starts the close one second earlier.
        Destroy(this.gameObject,this.duration); //die
    } //end of start function

    void Update() {
        // Closing begins one second before destruction so the dialog can animate out. With
        // duration under 1 it starts on the first frame.
        if (!this.dialogClosed && (this.timeCreated+this.duration-1f)<Time.time) { //настало время закрыть диалог
            this.dialogClosed=true; //теперь атрибут для закрытия диалога активен
            this.gameObject.GetComponent<DialogTabletController>().closeDialog();
        } //end of if - нужно закрыть диалог
    } //end of function
} //end of class
