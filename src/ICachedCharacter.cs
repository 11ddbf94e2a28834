public interface ICachedCharacter
{
}
