/*
 * Bundles a command text with the parameter values meant for it, as a positional record.
 */
using System.Collections.Generic;

namespace Utilities.Database
{
    public record QueryWithParamters(string CommandText, IEnumerable<DBParameterValue> Paramters);
}
