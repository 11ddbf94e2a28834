public class WebGLUtils
{
}
