namespace Talrevan.Client.UI
{
    /// <summary>
    /// Абстрактный класс закладки на диалоге
    /// </summary>
    public class AbstractTabPage
    {
    }
}
