public interface IUpdateableUnit
{
}
