/*
 * Implements ICommand by delegating Execute and CanExecute to supplied delegates, so view models
 * can expose methods as bindable commands.
 */
using System;
using System.Windows.Input;

public class RelayCommand : ICommand
{
    private readonly Action<object> _execute;
    private readonly Predicate<object> _canExecute;

    public RelayCommand(Action<object> execute) : this(execute, null) { }

    /// <summary>
    /// execute is mandatory; canExecute may be null.
    /// </summary>
    public RelayCommand(Action<object> execute, Predicate<object> canExecute)
    {
        if (execute == null)
        {
            throw new ArgumentNullException(nameof(execute));
        }

        _execute = execute;
        _canExecute = canExecute;
    }

    [System.Diagnostics.DebuggerStepThrough]
    public bool CanExecute(object parameters)
    {
        // With no predicate, the command is always executable.
        return _canExecute == null || _canExecute(parameters);
    }

    public event EventHandler CanExecuteChanged
    {
        // Change notification rides on CommandManager.RequerySuggested, so WPF re-queries
        // CanExecute on its own input and focus triggers rather than on an explicit raise.
        add { CommandManager.RequerySuggested += value; }
        remove { CommandManager.RequerySuggested -= value; }
    }

    public void Execute(object parameters)
    {
        _execute(parameters);
    }
}
