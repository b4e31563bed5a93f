// Stand-in for the outside library AbCommons: what the program tells about itself.
namespace AbCommons.Models
{
    public class AppInformation
    {
        public string AppName { get; set; }
    }
}
