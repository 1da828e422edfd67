/*
 * An ordinary list of IDataBinding entries; it adds no members of its own.
 */
using System.Collections.Generic;

namespace Utilities.Components;

public class StackedDataBinding : List<IDataBinding>
{
}
