using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Lorvivo.AmalgamationTool.Framework.Services
{
    /// <summary>
    /// Creates one trace source per name and hands out the same instance on every later request.
    /// </summary>
    public class TraceService : ITraceService
    {
        private readonly Dictionary<string, TraceSource> _sources = new Dictionary<string, TraceSource>();

        public TraceSource this[string index]
        {
            get
            {
                // The merge asks from a worker thread while the UI may ask at the same time.
                lock (_sources)
                {
                    TraceSource source;
                    if (!_sources.TryGetValue(index, out source))
                    {
                        // Critical unless the configuration file sets a level for the source.
                        source = new TraceSource(index, SourceLevels.Critical);
                        _sources[index] = source;
                    }
                    return source;
                }
            }
        }

        public TraceSource this[Type type]
        {
            get { return this[type.FullName]; }
        }

        public TraceSource this[object o]
        {
            get { return this[o.GetType()]; }
        }

        public void Dispose()
        {
            lock (_sources)
            {
                foreach (var source in _sources.Values)
                {
                    source.Flush();
                    source.Close();
                }
                _sources.Clear();
            }
        }
    }
}
