public class MagicBoxController
{
}
