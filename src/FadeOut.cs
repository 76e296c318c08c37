using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The splash overlay: fadeOutMethod takes it from opaque to clear over fadeTime seconds, then
/// switches it off.
/// </summary>
public class FadeOut : MonoBehaviour {
	public Image overlay;

	private float fadeTime = 1f;
	private float alpha;
	private bool fading;

	public void fadeOutMethod()
	{
		alpha = 1f;
		fading = true;
		SetAlpha();
	}

	void Update () {
		if(!fading)
		{
			return;
		}
		alpha = Mathf.Max(0, alpha - Time.deltaTime / fadeTime);
		SetAlpha();
		if(alpha <= 0)
		{
			fading = false;
			overlay.gameObject.SetActive(false);
		}
	}

	void SetAlpha()
	{
		Color c = overlay.color;
		c.a = alpha;
		overlay.color = c;
	}
}
