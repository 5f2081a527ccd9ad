/*
 * Holds a file's name, shown in its row, and its download link.
 */
namespace TelnoDor.Models
{
    public class FileItem
    {
        public string name { get; set; }
        public string link { get; set; }
    }
}
