/*
 * Extends the popup with a message, an optional button and a stored callback: Show fills the
 * labels before showing the panel, and OnButtonClicked invokes the callback if one is set.
 */
using System;
using UnityEngine;

public class BlockingPopup : PopupPanel {
  [SerializeField]
  protected UILabel textLabel;
  [SerializeField]
  protected AnimatedButton button;
  [SerializeField]
  protected UILabel buttonLabel;

  Action OnButton;

  public void Show(string text, string buttonText, Action onButton) {
    OnButton = onButton;
    // Null or empty text leaves the label's previous text in place.
    if (!string.IsNullOrEmpty(text)) {
      textLabel.text = text;
    }
    if (!string.IsNullOrEmpty(buttonText)) {
      buttonLabel.text = buttonText;
      button.gameObject.SetActive(true);
    } else {
      button.gameObject.SetActive(false);
    }
    Show();
  }
  
  public void OnButtonClicked() {
    if (OnButton != null) {
      OnButton();
    }
  }
}
