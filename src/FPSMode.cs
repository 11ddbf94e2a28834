public enum FPSMode
{
}
