public class StoryPhoto
{
}
