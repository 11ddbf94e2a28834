public class GravitySettings
{
}
