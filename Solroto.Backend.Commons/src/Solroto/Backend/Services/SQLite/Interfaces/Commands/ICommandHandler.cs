/*
 * Handles commands, with one form that returns nothing and one that returns a result.
 */
namespace Solroto.Backend.Services.SQLite.Interfaces.Commands
{
    public interface ICommandHandler<in TCommand>
    {
        void Execute(TCommand command);
    }

    /// <summary>
    /// Same name with a second type parameter, so each command can have a handler with or without a
    /// result.
    /// </summary>
    public interface ICommandHandler<in TCommand, out TResult>
    {
        TResult Execute(TCommand command);
    }
}
