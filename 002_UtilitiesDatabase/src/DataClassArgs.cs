using Utilities.Threading;
using System.Collections.Concurrent;
using Utilities.Collections;
using Utilities.Reflection;
using Newtonsoft.Json;

namespace Utilities.Database
{
}
