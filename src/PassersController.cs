public class PassersController
{
}
