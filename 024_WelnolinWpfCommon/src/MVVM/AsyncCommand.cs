/*
 * Wraps synchronous or task-returning work as WPF commands that refuse to start again while a run
 * is in progress. ExecuteAsync checks CanExecute, sets a busy flag, and runs an optional
 * synchronous prepare step that can cancel the run. It then awaits the work on the thread pool,
 * clears the flag and raises CanExecuteChanged. The ICommand members forward to these typed
 * members, handing the resulting task to TaskUtilities.FireAndForgetSafeAsync together with the
 * error handler.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Welnolin.WpfCommon.MVVM
{
    /// <summary>
    /// Each constructor sets only one of _executeAction and _executeFunc, and ExecuteAsync runs
    /// whichever is not null. If null is passed as execute, an allowed run does nothing.
    /// </summary>
    public class AsyncCommand<T> : IAsyncCommand<T>, ICommand
    {
        private readonly Func<T, bool> _canExecute;
        private readonly IErrorHandler _errorHandler;
        private readonly Action<T> _executeAction;
        private readonly Func<T, Task> _executeFunc;

        private readonly Func<T, bool> _syncPrepareExecuteFunc;
        private bool _isExecuting;

        public AsyncCommand(Action<T> execute, Func<T, bool> canExecute = null, IErrorHandler errorHandler = null, Func<T, bool> syncPrepareExecute = null)
        {
            _executeAction = execute;
            _canExecute = canExecute;
            _errorHandler = errorHandler;
            _syncPrepareExecuteFunc = syncPrepareExecute;
        }

        public AsyncCommand(Func<T, Task> execute, Func<T, bool> canExecute = null, IErrorHandler errorHandler = null, Func<T, bool> syncPrepareExecute = null)
        {
            _executeFunc = execute;
            _canExecute = canExecute;
            _errorHandler = errorHandler;
            _syncPrepareExecuteFunc = syncPrepareExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(T parameter)
        {
            // Returns false while a run is in progress. Otherwise it asks the canExecute delegate,
            // and treats a missing delegate as true.
            return !_isExecuting && (_canExecute?.Invoke(parameter) ?? true);
        }

        public async Task ExecuteAsync(T parameter)
        {
            if(CanExecute(parameter))
            {
                try
                {
                    // The flag is set before the first await. A second call that arrives during
                    // the awaited work is therefore refused by CanExecute.
                    _isExecuting = true;
                    bool allowExecute = true;

                    if (_syncPrepareExecuteFunc != null)
                    {
                        // The prepare step runs synchronously on the calling thread before any
                        // work is queued. Returning false skips the work but still clears the flag
                        // and raises CanExecuteChanged.
                        allowExecute = _syncPrepareExecuteFunc(parameter);
                    }

                    if (allowExecute)
                    {
                        if (_executeAction != null)
                        {
                            await Task.Run(() => _executeAction(parameter));
                        }
                        else if (_executeFunc != null)
                        {
                            // Task.Run with a Func<Task> unwraps the inner task, so this await
                            // lasts until the delegate's own task completes.
                            await Task.Run(() => _executeFunc(parameter));
                        }
                    }

                }
                finally
                {
                    _isExecuting = false;
                }
            }

            // Runs after the refused and the completed paths alike. If the work throws, the
            // exception leaves through the finally block and this line is skipped.
            RaiseCanExecuteChanged();
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        bool ICommand.CanExecute(object parameter)
        {
            // The object parameter is cast straight to T. A value of another type makes the cast
            // throw InvalidCastException.
            return CanExecute((T) parameter);
        }

        event EventHandler ICommand.CanExecuteChanged
        {
            add => CanExecuteChanged += value;
            remove => CanExecuteChanged -= value;
        }

        void ICommand.Execute(object parameter)
        {
            // Execute does not await the task itself. The task and _errorHandler are handed on
            // together.
            TaskUtilities.FireAndForgetSafeAsync(ExecuteAsync((T) parameter), _errorHandler);
        }
    }

    public class AsyncCommand : IAsyncCommand, ICommand
    {
        private readonly Func<bool> _canExecute;
        private readonly IErrorHandler _errorHandler;
        private readonly Action _executeAction;
        private readonly Func<Task> _executeFunc;

        private readonly Action _syncAfterExecuteAction;

        private readonly Func<bool> _syncPrepareExecuteFunc;
        private bool _isExecuting;


        public AsyncCommand(Action execute, Func<bool> canExecute = null, IErrorHandler errorHandler = null,
            Func<bool> syncPrepareExecuteFunc = null, Action syncAfterExecuteAction = null)
        {
            _executeAction = execute;
            _canExecute = canExecute;
            _errorHandler = errorHandler;
            _syncPrepareExecuteFunc = syncPrepareExecuteFunc;
            _syncAfterExecuteAction = syncAfterExecuteAction;
        }

        public AsyncCommand(Func<Task> execute, Func<bool> canExecute = null, IErrorHandler errorHandler = null,
            Func<bool> syncPrepareExecuteFunc = null, Action syncAfterExecuteAction = null)
        {
            _executeFunc = execute;
            _canExecute = canExecute;
            _errorHandler = errorHandler;
            _syncPrepareExecuteFunc = syncPrepareExecuteFunc;
            _syncAfterExecuteAction = syncAfterExecuteAction;
        }

        public bool CanExecute()
        {
            return !_isExecuting && (_canExecute?.Invoke() ?? true);
        }

        public async Task ExecuteAsync()
        {
            if (CanExecute())
                try
                {
                    _isExecuting = true;
                    var allowExecute = true;

                    if (_syncPrepareExecuteFunc != null) allowExecute = _syncPrepareExecuteFunc();

                    if (allowExecute)
                    {
                        if (_executeAction != null)
                            await Task.Run(() => _executeAction());
                        else if (_executeFunc != null) await Task.Run(() => _executeFunc());

                        // Runs only when the prepare step allowed the run and the work completed
                        // without throwing. It runs after the await, so it resumes on the caller's
                        // synchronization context when one was captured.
                        if (_syncAfterExecuteAction != null)
                        {
                            _syncAfterExecuteAction();
                        }
                    }
                }
                finally
                {
                    _isExecuting = false;
                }

            RaiseCanExecuteChanged();
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// The parameter is ignored. This public method behaves the same as the explicit
        /// ICommand.Execute below.
        /// </summary>
        public void Execute(object parameter)
        {
            TaskUtilities.FireAndForgetSafeAsync(ExecuteAsync(), _errorHandler);
        }

        bool ICommand.CanExecute(object parameter)
        {
            return CanExecute();
        }

        event EventHandler ICommand.CanExecuteChanged
        {
            add => CanExecuteChanged += value;
            remove => CanExecuteChanged -= value;
        }

        void ICommand.Execute(object parameter)
        {
            TaskUtilities.FireAndForgetSafeAsync(ExecuteAsync(), _errorHandler);
        }
    }
}
