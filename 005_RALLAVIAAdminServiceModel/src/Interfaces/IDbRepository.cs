using ServiceStack.Model;

namespace Obdalor.Common.Interfaces
{
    /// <summary>
    /// The repository whose reads and writes use the same type; the interfaces here name it with
    /// one type argument.
    /// </summary>
    public interface IDbRepository<T> : IDbRepository<T, T> where T : IHasId<int>, new()
    {
    }
}
