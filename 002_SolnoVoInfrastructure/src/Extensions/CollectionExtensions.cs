using System.Collections.Generic;
using System.Linq;

namespace SolnoVo.Infrastructure.Extensions
{
    public static class CollectionExtensions
    {
        public static bool IsNotNullOrEmpty<T>(this IEnumerable<T> source)
        {
            return source != null && source.Any();
        }
    }
}
