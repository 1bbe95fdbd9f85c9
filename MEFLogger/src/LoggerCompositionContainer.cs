using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using MEFLoggerInterfaces.Interfaces;

namespace MEFLogger
{
    /// <summary>
    /// Composes the ILogger exported by this assembly. Disposing it releases the composition; the
    /// logger already handed out keeps working.
    /// </summary>
    public class LoggerCompositionContainer : ILoggerCompositionContainer, IDisposable
    {
        private readonly AssemblyCatalog _catalog;
        private readonly CompositionContainer _container;

        public LoggerCompositionContainer()
        {
            _catalog = new AssemblyCatalog(typeof(LoggerCompositionContainer).Assembly);
            _container = new CompositionContainer(_catalog);
            _container.ComposeParts(this);
        }

        [Import(typeof(ILogger))]
        public ILogger Logger { get; private set; }

        public void Dispose()
        {
            _container.Dispose();
            _catalog.Dispose();
        }
    }
}
