using System.Reflection;

namespace Admin.Tests;

/// <summary>
/// An implementation of interface T that answers the named methods from the given functions; any
/// other call fails the test.
/// </summary>
public class Answering<T> : DispatchProxy where T : class
{
    private Dictionary<string, Func<object[], object>> answers;

    public static T With(params (string Method, Func<object[], object> Answer)[] answers)
    {
        var proxy = Create<T, Answering<T>>();
        ((Answering<T>)(object)proxy).answers = answers.ToDictionary(a => a.Method, a => a.Answer);
        return proxy;
    }

    protected override object Invoke(MethodInfo targetMethod, object[] args)
    {
        if (answers.TryGetValue(targetMethod.Name, out var answer))
        {
            return answer(args);
        }

        throw new InvalidOperationException(typeof(T).Name + "." + targetMethod.Name + " was not expected.");
    }
}
