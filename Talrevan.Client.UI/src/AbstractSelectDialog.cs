namespace Talrevan.Client.UI
{
    /// <summary>
    /// Абстрактный класс диалога выбора (элемента списка)
    /// </summary>
    public class AbstractSelectDialog
    {
    }
}
