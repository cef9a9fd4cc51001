namespace qbOnlineApiNamespace
{
    using System;

    /// <summary>
    /// Plain holder with no validation; strings start null and expirationDateTime starts at
    /// DateTime.MinValue.
    /// </summary>
    public class IppRealmOAuthProfile
    {
        /// <summary>
        /// Realm
        /// </summary>
        public String realmId { get; set; }

        /// <summary>
        /// System that owns the data (QBO or QBD)
        /// </summary>
        public String dataSource { get; set; }

        public string accessToken { get; set; }

        public string accessSecret { get; set; }

        public string refreshToken { get; set; }

        public DateTime expirationDateTime { get; set; }
    }
}
