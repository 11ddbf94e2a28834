public class AdvertisingUserStatusLoader
{
}
