public class SubscriptionMainManager : MonoSingleton<SubscriptionMainManager>
{
}
