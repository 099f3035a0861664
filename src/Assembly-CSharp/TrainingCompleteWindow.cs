using UnityEngine;

// Window of a finished training: its skill bars grow, feeding the total bar; when all are ready it can be closed.
public class TrainingCompleteWindow : MonoBehaviour {
    public delegate void BarFeeder();

    [SerializeField]
    private GameObject continueButton;

    private int barsReady;

    public void BarReady() {
        barsReady++;
        if (barsReady >= GetComponentsInChildren<TrainingProgressBar_Script>().Length) {
            continueButton.SetActive(true);
        }
    }
}
