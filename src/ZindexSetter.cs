using UnityEngine;

public class ZindexSetter: MonoBehaviour {
    public int zindexShift;

    void Start() {
        // Lower objects draw in front. sortingOrder gains -y × 10000, plus zindexShift, plus 20,
        // 40 or 60, since int Random.Range(1,4) gives 1 to 3. At y = -0.5 with shift 0 that is
        // 5020, 5040 or 5060.
        this.offsetLayers((int)(this.gameObject.GetComponent<Transform>().position.y*-10000)+this.zindexShift+(20*UnityEngine.Random.Range(1,4))); //оффсет
    } //end of function

    /// <summary>
    /// Adds to each existing sortingOrder, so relative order inside the object is kept.
    /// </summary>
    public void offsetLayers(int aOffsetAmount) { //добавляет указанный оффсет ко всем спрайтам обжекта-держателя и всем его корам
        this.addOffsetToChild(this.gameObject.transform,aOffsetAmount);
    } //end of function

    private void addOffsetToChild(Transform aChild, int aOffset) {
        SpriteRenderer sprite=aChild.gameObject.GetComponent<SpriteRenderer>(); //получим sprite renderer
        if (sprite) sprite.sortingOrder+=aOffset; //добавили offset

        foreach (Transform grandChild in aChild.transform) this.addOffsetToChild(grandChild,aOffset); //do for child in child
    } //end of function
} //end of class
