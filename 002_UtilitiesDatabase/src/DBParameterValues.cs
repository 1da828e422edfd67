/*
 * Supplies one shared zero-length sequence for calls that take no parameter values.
 */
#nullable enable
using System;
using System.Collections.Generic;
namespace Utilities.Database {
    public static class DBParameterValues {
        public static IEnumerable<DBParameterValue> Empty { get; } = Array.Empty<DBParameterValue>();
    }
}
