// Stands in for TinCan's TinCan.Extensions: extension values keyed by their IRI.
using System.Collections.Generic;

namespace TinCan
{
    public class Extensions : Dictionary<string, string> { }
}
