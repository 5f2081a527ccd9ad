/*
 * Holds a notification's title and message, both shown in its row.
 */
namespace TelnoDor.Models
{
    public class NotificationItem
    {
        public string title { get; set; }
        public string message { get; set; }
    }
}
