/*
 * Turns a type name from configuration into a live identity or equality strategy. Both getters
 * resolve the name through GetStrategyType, check that the type implements the wanted interface,
 * and create it with its parameterless constructor. Every failure is reported as
 * ConfigurationErrorsException. Resolution first asks Type.GetType and only then scans this
 * assembly's types by simple name, failing when that name matches more than one type.
 */
using System;
using System.Configuration;

namespace Lorvivo.AmalgamationTool.Misc
{
    /// <summary>
    /// Ensures that custom strategies adhere to the expectations of the amalgamation library (e.g. that they
    /// implement the correct interfaces etc) and centralises the instantiation of said strategies.
    /// </summary>
    public class CustomStrategyManager : ICustomStrategyManager
    {
        public IElementIdentityStrategy GetIdentityStrategy(string typename)
        {
            IElementIdentityStrategy strategy;
            
            Type strategyType = GetStrategyType(typename);
            
            // A name that cannot be resolved leaves strategyType null, and IsAssignableFrom(null)
            // is false, so such a name ends in the "doesn't implement" error below.
            if (typeof(IElementIdentityStrategy).IsAssignableFrom(strategyType))
            {
                try
                {
                    // CreateInstance needs a public parameterless constructor; abstract types and
                    // constructors that throw end up in the catch below.
                    strategy = Activator.CreateInstance(strategyType) as IElementIdentityStrategy;

                    if (strategy == null)
                    {
                        // This throw sits inside the try, so the catch below rewraps it, and
                        // callers see this message as the InnerException of the second one.
                        throw new ConfigurationErrorsException(string.Format("The type '{0}' is specified as a custom identity strategy, but could not instantiated", typename));
                    }
                }
                catch (Exception ex)
                {
                    throw new ConfigurationErrorsException(string.Format("The type '{0}' is specified as a custom identity strategy, but attempting instantiate it raised an exception, see the InnerException", typename), ex);
                } 
            }
            else
            {
                throw new ConfigurationErrorsException(string.Format("The type '{0}' is specified as a custom identity strategy, however it doesn't implement IElementIdentityStrategy", typename));
            }

            return strategy;
        }

        public IElementEqualityStrategy GetEqualityStrategy(string typename)
        {
            IElementEqualityStrategy strategy;

            Type strategyType = GetStrategyType(typename);

            // Same resolve, check, create and wrap sequence as GetIdentityStrategy, checked
            // against IElementEqualityStrategy instead.
            if (typeof(IElementEqualityStrategy).IsAssignableFrom(strategyType))
            {
                try
                {
                    strategy = Activator.CreateInstance(strategyType) as IElementEqualityStrategy;

                    if (strategy == null)
                    {
                        throw new ConfigurationErrorsException(string.Format("The type '{0}' is specified as a custom equality strategy, but could not instantiated", typename));
                    }
                }
                catch (Exception ex)
                {
                    throw new ConfigurationErrorsException(string.Format("The type '{0}' is specified as a custom equality strategy, but attempting instantiate it raised an exception, see the InnerException", typename), ex);
                }
            }
            else
            {
                throw new ConfigurationErrorsException(string.Format("The type '{0}' is specified as a custom equality strategy, however it doesn't implement IElementEqualityStrategy", typename));
            }

            return strategy;
        }

        Type GetStrategyType(string typename)
        {
            // Type.GetType resolves assembly-qualified names, and namespace-qualified names in the
            // calling assembly or the core library; a bare class name usually gives null here.
            Type strategyType = Type.GetType(typename);

            if (strategyType == null)
            {
                strategyType = FindType(typename);
            }

            return strategyType;
        }

        Type FindType(string typename)
        {
            Type strategyType = null;

            // Example: the bare name "Foo" matches a class named Foo in any namespace of this
            // assembly. One match is returned, a second match raises an error, and no match
            // returns null.
            foreach (Type candidate in System.Reflection.Assembly.GetExecutingAssembly().GetTypes())
            {
                if (candidate.Name == typename)
                {
                    if (strategyType != null)
                        throw new ConfigurationErrorsException(string.Format("The type '{0}' is specified as a custom strategy, however there are more than classes named '{0}'. Consider specifying it using a namespace qualified name", typename));

                    strategyType = candidate;
                }
            }

            return strategyType;
        }
    }
}
