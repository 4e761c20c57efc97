using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using NCalc;

namespace Welnolin.Base.Dispatcher.Reports
{
    /// <summary>
    /// Gives an NCalc expression the objects its names are read from. A name is looked up first
    /// among the keys of the extra values (Dictionary&lt;string, double?&gt;), then among the
    /// public and then the protected properties of the reading, so a TbkValue answers T_obr as
    /// well as its slot V6. Expressions are cached and evaluated row by row, so each call replaces
    /// the previous context of its kind.
    /// </summary>
    public static class ExpressionContext
    {
        private class Context
        {
            public object Target;
            public IDictionary<string, double?> Values;
        }

        private static readonly ConditionalWeakTable<Expression, Context> Contexts = new ConditionalWeakTable<Expression, Context>();

        private static readonly ConcurrentDictionary<(Type, string), PropertyInfo> Properties = new ConcurrentDictionary<(Type, string), PropertyInfo>();

        public static void AddContext(this Expression expression, object context)
        {
            var holder = Contexts.GetValue(expression, e =>
            {
                var created = new Context();
                e.EvaluateParameter += (name, args) => Resolve(created, name, args);
                return created;
            });

            if (context is IDictionary<string, double?> values)
            {
                holder.Values = values;
            }
            else
            {
                holder.Target = context;
            }
        }

        /// <summary>
        /// A name found nowhere is left unresolved, and NCalc reports it as undefined.
        /// </summary>
        private static void Resolve(Context context, string name, ParameterArgs args)
        {
            if (context.Values != null && context.Values.TryGetValue(name, out var value))
            {
                args.Result = value;
                return;
            }

            if (context.Target == null)
            {
                return;
            }

            var property = Properties.GetOrAdd((context.Target.GetType(), name), key =>
                key.Item1.GetProperty(key.Item2, BindingFlags.Public | BindingFlags.Instance)
                ?? key.Item1.GetProperty(key.Item2, BindingFlags.NonPublic | BindingFlags.Instance));
            if (property != null)
            {
                args.Result = property.GetValue(context.Target);
            }
        }
    }
}
