/*
 * Holds a beat's name, shown in its row, and its download link.
 */
namespace TelnoDor.Models
{
    public class BeatItem
    {
        public string name { get; set; }
        public string link { get; set; }
    }
}
