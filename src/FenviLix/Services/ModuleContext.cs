/*
 * The module context the file importers inject; they use none of its members.
 */
namespace FenviLix.Services
{
    public class ModuleContext
    {
    }
}
