/*
 * Result screen that calls the close callback on tap, or on its own ten seconds after SetResult.
 */
using Common.Operations.DataTransferObjects;

public class GVSG_Result : FightResultBase {
	
	private System.Action callback;

	public override void SetResult () {
		base.SetResult ();
		Invoke ("ScreenTapped", 10f);
	}

	public void SetCloseCallback(System.Action cb){
		callback = cb;
	}

	public override void ScreenTapped ()
	{
		if (callback != null)
			callback ();
	}

}
