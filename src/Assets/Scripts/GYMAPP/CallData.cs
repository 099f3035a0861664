/// <summary>
/// Read-only record of one call: id, title, sprite name, effect id (negative means no effect, as
/// CallButtonManager checks) and cooldown in seconds, exposed through getters.
/// </summary>
public class CallData
{
	private int callID;

	private string title;

	private string spriteName;

	private int fxId;

	private float coolDown;

	public CallData(int _cid, string _t, string _sn, int _fx, float _cd)
	{
		this.callID = _cid;
		this.title = _t;
		this.spriteName = _sn;
		this.fxId = _fx;
		this.coolDown = _cd;
	}

	public int GetCallID()
	{
		return this.callID;
	}

	public string GetTitle()
	{
		return this.title;
	}

	public string GetSpriteName()
	{
		return this.spriteName;
	}

	public int GetFXID()
	{
		return this.fxId;
	}

	public float GetCoolDown()
	{
		return this.coolDown;
	}
}
