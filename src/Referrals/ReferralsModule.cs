using UnityEngine;

namespace Referrals
{
    /// <summary>
    /// Referral settings module, loaded from the referrals bundle.
    /// </summary>
    public class ReferralsModule : ScriptableObject
    {
        /// <summary>
        /// An install that came through a referral link saves the referring user.
        /// </summary>
        public void Initialize()
        {
            string referrer = AppUtils.GetInstallReferrer();
            if (!string.IsNullOrEmpty(referrer))
                RefferalsManager.GetInstance().SaveUser(referrer);
        }
    }
}
