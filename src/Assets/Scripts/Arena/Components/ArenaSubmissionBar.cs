/*
 * A submission meter on the ArenaBar base that starts at 100 and is drained by ChangeSubmission
 * through the base LerpFill animation. The first time an animation finishes with oldValue at or
 * below 0, the label turns white and later calls leave it unchanged.
 */
using UnityEngine;

public class ArenaSubmissionBar : ArenaBar {

    //--Private--
    private bool submitted;

	public void Init () {
        fgFill = fg.GetComponent<AnimatedFill>();
        fgFill.fillAmount = oldValue = maxValue = 100;
	}

    public bool ReadyForFinish
    {
        get { return !lerping; }
    }

    void Start()
    {
        Init();
    }

    void ChangeSubmissionDebug()
    {
        ChangeSubmission(10);
    }

    public void ChangeSubmission(int _value)
    {
        ModifyValue(-_value);
    }

    public override  void ModifyValue(int _mod)
    {
        newValue = oldValue + _mod;
        if (!lerping)
            StartCoroutine("LerpFill");
    }

    protected override void LerpFinished()
    {
        if(oldValue <= 0 && !submitted)
        {
            submitted = true;
            label.color = Color.white; //submited to the game
        }
    }


}
