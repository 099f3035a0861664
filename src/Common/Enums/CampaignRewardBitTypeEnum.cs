namespace Common.Enums
{
    /// <summary>
    /// Campaign reward keys as read by CampaignHelper.ReadRewardData
    /// </summary>
    public enum CampaignRewardBitTypeEnum : short
    {
        /// <summary>
        /// Keys start at 1000. The short base type caps any new key at 32767.
        /// </summary>
        Gold = 1000,
        FighterToken = 1001,
        Prestige = 1002
    }
}
