namespace Common.Operations.Enums
{
    /// <summary>
    /// Campaign reward keys (item ids of the currencies)
    /// </summary>
    public enum CampaignRewardTypeEnum : short
    {
        GOLD = 1000,
        CREDITS = 1001,
        POPULARITY = 1002
    }
}
