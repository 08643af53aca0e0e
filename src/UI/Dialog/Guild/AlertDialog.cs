/*
 * Nests the alert type enum, whose only member DOUBLE is 2.
 */
namespace UI
{
    /// <summary>
    /// 提示框：按钮个数
    /// </summary>
    public class AlertDialog
    {
        public enum AlertType
        {
            DOUBLE = 2,
        }
    }
}
