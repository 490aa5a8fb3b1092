/*
 * The backup log reader the backup page injects; the page reads the logs itself, so nothing is
 * called on it.
 */
namespace FenviLix.Services
{
    public class LogReaderService
    {
    }
}
