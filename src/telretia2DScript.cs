/*
 * Letterboxes the camera to the gameWidth by gameHeight ratio and adapts GUI elements to it. Awake
 * sets the camera rect, the screen-to-design scaling and the blank margin on one side. setScaling
 * multiplies a GUITexture or GUIText layout by that scaling. getTouchDown hit-tests a click on a
 * GUITexture after subtracting the margin.
 */
using UnityEngine;

public class telretia2DScript : MonoBehaviour {
	
	public float 			gameWidth;
	public float 			gameHeight;
	private float 			spaceWidth;
	private float 			spaceHeight;
	private float			scaling = 1.0f;

	
	void Awake () {
		Camera self = gameObject.GetComponent<Camera>();
		
		float w;
		float lastRatio = gameHeight / gameWidth;
		float currentRatio = (float)Screen.height / Screen.width;
		
		// A screen wider than the design ratio gets side bars. For example, a 960 by 640 design on
		// a 1136 by 640 screen gives w of about 0.845, scaling 1 and a spaceWidth of about 88 on
		// each side.
		if(lastRatio > currentRatio) {
			w = currentRatio / lastRatio;
			self.rect = new Rect ((1.0f - w) * 0.5f, 0f, w, 1.0f);
			scaling = Screen.height/gameHeight;
			spaceWidth = Screen.width * ( 1.0f - w )*0.5f;
		}
		else {
			w = lastRatio / currentRatio;
			self.rect = new Rect (0f, (1.0f - w)*0.5f, 1.0f, w);
			scaling = Screen.width/gameWidth;
			spaceHeight = Screen.height * ( 1.0f - w )*0.5f;
		}
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		setDebug();
	}

	public void setScaling(GameObject obj) {
		// Each call multiplies the current values again, so an object should be scaled only once.
		if(obj.GetComponent<GUITexture>() != null) {
			Rect rect = obj.transform.guiTexture.pixelInset;		// pixelInset -> guiTtextureのｘｙｗｈを返す
			rect.x = rect.x * scaling;
			rect.y = rect.y * scaling;
			rect.width = rect.width * scaling;
			rect.height = rect.height * scaling;
			obj.transform.guiTexture.pixelInset = rect;
		}
		
		if(obj.GetComponent<GUIText>() != null) {
			Vector2 pixel = obj.transform.guiText.pixelOffset;
			pixel.x = pixel.x * scaling;
			pixel.y = pixel.y * scaling;
			obj.transform.guiText.pixelOffset = pixel;

			obj.transform.guiText.fontSize = (int)(obj.transform.guiText.fontSize * scaling);
		}
	}
	
	
	public bool getTouchDown(GameObject obj) {
		bool touch = false;
		
		if(Input.GetMouseButtonDown(0)){
			if(obj.GetComponent<GUITexture>() != null) {
				// Clicks exactly on an edge miss.
				if((Input.mousePosition.x - spaceWidth) > obj.transform.guiTexture.pixelInset.x) {							// 押下判定x左
					if((Input.mousePosition.x - spaceWidth) < (obj.transform.guiTexture.pixelInset.x + obj.transform.guiTexture.pixelInset.width)){			// 押下判定x右
						if((Input.mousePosition.y - spaceHeight) > obj.transform.guiTexture.pixelInset.y) {					// 押下判定y上
							if((Input.mousePosition.y - spaceHeight) < (obj.transform.guiTexture.pixelInset.y + obj.transform.guiTexture.pixelInset.height)) {	// 押下判定y下
								touch=true;
							}
						}
					}
				}
			}
		}
		return touch;
	}
	
	private void setDebug() {
	}
}
