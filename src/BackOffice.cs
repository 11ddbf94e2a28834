public class BackOffice
{
}
