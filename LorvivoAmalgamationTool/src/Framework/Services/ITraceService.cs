using System;
using System.Diagnostics;

namespace Lorvivo.AmalgamationTool.Framework.Services;

/// <summary>
/// Interface to an object that provides the trace sources for different types.
/// </summary>
public interface ITraceService : IDisposable
{

    /// <summary>
    /// Returns the <see cref="TraceSource">trace source</see> with the name <paramref name="index"/>.
    /// </summary>
    /// <param name="index">The name of the trace source that is required.</param>
    /// <returns>The <see cref="TraceSource">trace source</see> identified by <paramref name="index"/>.</returns>
    TraceSource this[string index] { get; }

    /// <summary>
    /// Returns the <see cref="TraceSource">trace source</see> for the type <paramref name="type"/>
    /// </summary>
    /// <param name="type">The type for which the trace source is required</param>
    /// <returns>The <see cref="TraceSource">trace source</see>  instance that uniquely identifies the 
    /// trace source for the type <paramref name="type"/> If not explicity specified in the configuration
    /// file this trace source is of type SourceLevels.Critial.
    /// </returns>
    TraceSource this[Type type] { get; }

    /// <summary>
    /// Returns the <see cref="TraceSource">trace source</see> for the object specified by the parameter <paramref name="o"/>.
    /// </summary>
    /// <param name="o">An object instance.</param>
    /// <returns>The <see cref="TraceSource">trace source</see> for the for the object specified by the parameter <paramref name="o"/>.
    /// </returns>
    TraceSource this[object o] { get; }
}
