/*
 * Declares an empty FileCounter class with only a parameterless constructor.
 */
namespace ConversionLib.ViewModel
{
    public class FileCounter
    {

        public FileCounter()
        {}
    }
}
