namespace Referrals
{
    public class ReferralsModule
    {
    }
}
