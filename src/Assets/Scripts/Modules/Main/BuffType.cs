namespace GameClient
{
    /// <summary>
    /// Buff 来源
    /// </summary>
    public enum BuffType
    {
        /// <summary>
        /// VIP is implicitly 0, the only value declared.
        /// </summary>
        VIP,
    }
}
