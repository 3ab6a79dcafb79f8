/*
 * Adds WhereIf, which filters a sequence with the predicate only when the condition is true and
 * otherwise returns it unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LorvaVia.Extensions
{
    static class LinqExtensions
    {
        static public IEnumerable<T> WhereIf<T> (this IEnumerable<T> source,
            bool condition, Func<T, bool> predicate)
        {
            return condition ? source.Where(predicate) : source;
        }
    }
}
