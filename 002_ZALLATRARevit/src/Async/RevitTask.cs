using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using Autodesk.Revit.UI;
using ZALLATRA.Revit.Documents;

namespace ZALLATRA.Revit.Async
{
    /// <summary>
    /// Runs calls in Revit's API context. From outside it (a modeless window, a pool thread) the
    /// call waits for an external event; inside it, or before <see cref="Start"/>, it runs at once.
    /// Exceptions end up in the returned task, and what follows an await runs after the Revit call,
    /// not inside it.
    /// </summary>
    public static class RevitTask
    {
        private static readonly ConcurrentQueue<Action<UIApplication>> Calls = new();
        private static ExternalEvent _externalEvent;
        private static RevitContext _revitContext;

        [ThreadStatic]
        private static bool _isInApiContext;

        /// <summary>
        /// Creates the external event; the context follows the application Revit hands it.
        /// </summary>
        public static void Start(RevitContext revitContext)
        {
            _revitContext = revitContext;
            _externalEvent = ExternalEvent.Create(new Handler());
        }

        public static Task RunAsync(Action action) => RunAsync(() =>
        {
            action();
            return true;
        });

        public static Task<T> RunAsync<T>(Func<T> func)
        {
            var completion = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);

            void Run(UIApplication application)
            {
                try
                {
                    if (application != null)
                    {
                        _revitContext.Update(application);
                    }

                    completion.SetResult(func());
                }
                catch (Exception exception)
                {
                    completion.SetException(exception);
                }
            }

            if (_externalEvent is null || _isInApiContext)
            {
                Run(null);
            }
            else
            {
                Calls.Enqueue(Run);
                _externalEvent.Raise();
            }

            return completion.Task;
        }

        /// <summary>
        /// Marks the current thread as in Revit's API context while func runs.
        /// </summary>
        internal static T InApiContext<T>(Func<T> func)
        {
            var wasInApiContext = _isInApiContext;
            _isInApiContext = true;

            try
            {
                return func();
            }
            finally
            {
                _isInApiContext = wasInApiContext;
            }
        }

        private class Handler : IExternalEventHandler
        {
            /// <summary>
            /// Calls queued from other threads while these run are taken in the same pass.
            /// </summary>
            public void Execute(UIApplication app) => InApiContext(() =>
            {
                while (Calls.TryDequeue(out var call))
                {
                    call(app);
                }

                return true;
            });

            public string GetName() => nameof(RevitTask);
        }
    }
}
