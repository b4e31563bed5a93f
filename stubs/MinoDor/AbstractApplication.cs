// Stand-in for the outside library MinoDor: the base of the program's WPF application, which tells
// what the program is to whoever asks.
using System.Windows;
using AbCommons.Models;

namespace MinoDor
{
    public abstract class AbstractApplication : Application
    {
        public static AppInformation AppInformation { get; protected set; }
    }
}
