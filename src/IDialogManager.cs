public interface IDialogManager
{
}
