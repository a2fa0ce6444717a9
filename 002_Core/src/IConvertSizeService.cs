/*
 * Turns a quota given as a long into a string.
 */
namespace Core
{
    public interface IConvertSizeService
    {
        string GetConvertSize(long quota);
    }
}
