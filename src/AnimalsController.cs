public class AnimalsController
{
}
