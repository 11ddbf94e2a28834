public class ProgressData
{
}
