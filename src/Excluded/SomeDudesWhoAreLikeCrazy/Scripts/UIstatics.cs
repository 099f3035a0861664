/// <summary>
/// Shared cooldown length, in seconds, that CallButton applies for global cooldowns.
/// </summary>
public static class UIstatics
{
	public static float globalCoolDown = 1f;
}
