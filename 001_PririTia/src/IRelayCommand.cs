namespace PririTia
{
    /// <summary>
    /// A basic command that runs an <see cref="Action"/> instance.
    /// </summary>
    public interface IRelayCommand : System.Windows.Input.ICommand
    {
        /// <summary>
        /// Notifies that the <see cref="IRelayCommand.CanExecute"/> property is changed.
        /// </summary>
        void NotifyCanExecuteChanged();
    }

    /// <summary>
    /// A basic command that runs an <see cref="Action"/> instance.
    /// </summary>
    /// <typeparam name="T">The type of parameter being passed as input to the callbacks.</typeparam>
    public interface IRelayCommand<in T> : IRelayCommand
    {
        /// <summary>
        /// Gets a <see cref="bool"/> value indicating whether or not this command can be executed.
        /// </summary>
        /// <param name="parameter"><inheritdoc cref="Execute(T)" path="/param[@name='parameter']/node()"/></param>
        bool CanExecute(T parameter);

        /// <summary>
        /// Executes the action with the specified parameter.
        /// </summary>
        /// <param name="parameter">The input parameter.</param>
        void Execute(T parameter);
    }
}
