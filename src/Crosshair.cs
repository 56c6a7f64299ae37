using UnityEngine;

public class Crosshair : MonoBehaviour {
	
	public Texture aim;
	public Vector2 crosshairPosition;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		crosshairPosition = Input.mousePosition;
	}
	
	void OnGUI(){
		// GUI y runs downward and mouse y upward, so y is flipped, and the box is centred on the
		// cursor.
		GUI.Box(new Rect(crosshairPosition.x-aim.width/2,Screen.height-crosshairPosition.y-aim.height/2,
			aim.width, aim.height),aim);
	}
}
