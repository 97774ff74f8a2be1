using UnityEngine;

[ExecuteInEditMode]
public class UITextureAdapter : MonoBehaviour {
	public UITexture uiTex;
	public float offsetX;
	public float offsetY;
	
	public UITextureAdapter (){}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// Size stays 1 by 1, so offsets only shift the shown region.
		uiTex.uvRect = new Rect(offsetX, offsetY, 1,1);
	}
}
