/*
 * Saves given bytes under a file name; the string it returns may be null.
 */
namespace FenviLix.Service
{
    public interface IFileSaver
    {
        Task<string?> SaveFile(string fileName, byte[] fileBytes);
    }
}
