public class Notifications
{
    public class NotificationsController
    {
    }
}
