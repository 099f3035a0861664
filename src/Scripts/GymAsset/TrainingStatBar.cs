/*
 * Animated stat bar with a main fill for the current value, an extra fill for the gain on top of
 * it, and a potential marker. UpdateProgress stores the target values and starts fill coroutines
 * only for values that changed since the previous call. FillOld eases the main bar up from 0 and
 * then chains into FillNew, which grows the extra bar by the difference.
 */
using UnityEngine;
using System.Collections;

using Obravel.Extentions;

public class TrainingStatBar : MonoBehaviour {

	[SerializeField]
	private UIProgressBar mainBar;
	[SerializeField]
	private UIProgressBar extraBar;
	[SerializeField]
	private UISprite mainFill;
	[SerializeField]
	private UISprite extraFill;
	[SerializeField]
	private UIProgressBar potentialBar;
	[SerializeField]
	private float speed;

	[SerializeField]
	private float oldValue;
	[SerializeField]
	private float newValue;
	[SerializeField]
	private float progress;

	private float lastOld;
	private float lastNew;

	private bool highlighted;

	public void Init(float _currentProgress, float _addedProgress){
		this.oldValue = _currentProgress;
		this.newValue = _addedProgress;
		// Starts with zero potential and no highlight, so the extra bar is hidden and the
		// potential marker is off.
		UpdateProgress(_currentProgress, 0f, _addedProgress, false);
	}

	public void UpdateHeight(int height){
		mainBar.backgroundWidget.height = height;
		foreach(UIWidget next in this.GetComponentsInChildren<UIWidget>()){
			next.ResetAndUpdateAnchors();
		}
	}

	public void UpdateProgress(float _currentProgress, float _currentPotential, float _addedProgress, bool _highLighted, bool turnPurple = false){
		if(turnPurple){
			TurnPurple();
		}
		this.oldValue = _currentProgress;
		// The new value is cumulative: a current value of 0.4 with 0.2 added targets 0.6.
		this.newValue = _currentProgress + _addedProgress;
		highlighted = _highLighted;
		potentialBar.foregroundWidget.gameObject.SetActive(_currentPotential >= _currentProgress);
		if(highlighted){
			extraBar.gameObject.SetActive(_addedProgress > 0f);
			mainFill.color = Color.white;
		} else {
			extraBar.gameObject.SetActive(false);
			mainFill.color = Color.gray;
		}

		// The last values start at 0, so the first call with non-zero values always animates.
		if(lastOld != oldValue){
			StartCoroutine(FillOld());
		}
		if(lastNew != newValue){
			StartCoroutine(FillNew());
		}
		lastOld = oldValue;
		lastNew = newValue;

		if(_currentPotential > 0){
			potentialBar.value = _currentPotential;
			potentialBar.gameObject.SetActive(true);
		} else {
			potentialBar.gameObject.SetActive(false);
		}
	}

	private void TurnPurple(){
		mainBar.foregroundWidget.GetComponent<UISprite>().spriteName = "purple_stats_bar";
	}

	private IEnumerator FillOld(){
		progress = 0;
		mainBar.value = 0;
		while(mainBar.value < oldValue){
			// Progress advances by speed times frame time, and Sinerp eases toward the target. The
			// loop stops once progress exceeds 1, even if the bar has not reached the target
			// value.
			progress += speed * Time.deltaTime;
			mainBar.value = Mathfx.Sinerp(0, oldValue, progress);
			if(progress > 1){
				yield break;
			}
			yield return new WaitForSeconds(0.01f);
		}
		StartCoroutine(FillNew());
	}

	private IEnumerator FillNew(){
		mainBar.value = oldValue;
		extraBar.value = progress = 0;
		float difference = newValue - oldValue;
		// The extra bar animates only the gain, from 0 up to the difference between the new and
		// old values.
		while(mainBar.value + extraBar.value < newValue){
			progress += speed * Time.deltaTime;
			extraBar.value = Mathfx.Sinerp(0, difference, progress);
			if(progress > 1){
				yield break;
			}
			yield return new WaitForSeconds(0.01f);
		}
	}
}
