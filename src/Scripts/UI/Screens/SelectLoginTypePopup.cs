/*
 * Login choice popup with a main dialog and a login-type sub-panel; its button handlers just run
 * the callbacks passed to Show. In select-only mode it opens straight on the login-type panel with
 * a close button and no back button; otherwise it opens on the main dialog, and back returns
 * there.
 */
using System;
using UnityEngine;
using I2.Loc;

public class SelectLoginTypePopup : PopupPanel
{
    [SerializeField]
    UIWidget mainDialogPanel;
    [SerializeField]
    UIWidget loginTypePanel;
    [SerializeField]
    AnimatedButton backButton;
    [SerializeField]
    UILabel gpGCLabel;
    [SerializeField]
    AnimatedButton closeButton;
    Action onGameService;
    Action onFB;
    Action onStartNewGame;
    private bool isOnlySelectMode;

    public void Show(Action onGameService, Action onFB, Action onStartNewGame,bool isOnlySelectMode)
    {
        this.onGameService = onGameService;
        this.onFB = onFB;
        this.onStartNewGame = onStartNewGame;
        this.isOnlySelectMode = isOnlySelectMode;

        base.Show();
        ShowSubPanel(!isOnlySelectMode);
        closeButton.gameObject.SetActive(isOnlySelectMode);
        gpGCLabel.text = ScriptLocalization.Game_Common.GooglePlay;
    }

    void ShowSubPanel(bool mainPanel)
    {
        mainDialogPanel.gameObject.SetActive(mainPanel);
        loginTypePanel.gameObject.SetActive(!mainPanel);
        // Back button visibility depends only on the mode, not on which sub-panel is shown.
        backButton.gameObject.SetActive(!isOnlySelectMode);
    }

    public void OnStartNewGame()
    {
        if (onStartNewGame != null)
        {
            onStartNewGame();
        }
    }

    public void OnSelectLoginType()
    {
        ShowSubPanel(false);
    }

    public void OnBackLoginType()
    {
        ShowSubPanel(true);
    }

    public void OnFb()
    {
        if (onFB != null)
        {
            onFB();
        }
    }

    public void OnGameService()
    {
        if (onGameService != null)
        {
            onGameService();
        }
    }

    public void OnClose()
    {
        // Closing counts as starting a new game: it hides the popup and then runs onStartNewGame.
        this.Hide();
        if(onStartNewGame!=null)
        {
            onStartNewGame();
        }
    }
}
