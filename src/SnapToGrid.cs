using UnityEngine;

/// <summary>
/// Makes Unity run this component's lifecycle methods in the editor as well as in play mode.
/// </summary>
[ExecuteInEditMode] //чтобы работал в редакторе
public class SnapToGrid : MonoBehaviour {

}
