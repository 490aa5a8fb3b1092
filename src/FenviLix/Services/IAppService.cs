/*
 * AppService implements this interface, which declares no members of its own.
 */
namespace FenviLix.Services
{
    public interface IAppService
    {
    }
}
