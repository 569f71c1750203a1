/*
 * Contract for a command: Do runs it and returns a result message.
 */
namespace ExecApp
{
    public interface ICommandHandler
    {
        string Do();
    }
}
