public class BadWordController
{
}
