/*
 * Runs a delegate on the thread that owns an ISynchronizeInvoke target: through Invoke when the
 * caller is on another thread, or directly otherwise.
 */
using System.ComponentModel;

public static class SynchronizeInvokeExtensions
{
    public static void InvokeIfRequired<T>(this T obj, System.Action<T> action) where T : ISynchronizeInvoke
    {
        if (obj.InvokeRequired)
        {
            obj.Invoke(action, new object[] { obj });
        }
        else
        {
            action(obj);
        }
    }
    public static TOut InvokeIfRequired<TIn, TOut>(this TIn obj, System.Func<TIn, TOut> func) where TIn : ISynchronizeInvoke
    {
        try
        {
            // Invoke returns object, so the delegate's result is cast back to TOut.
            return obj.InvokeRequired ? (TOut)obj.Invoke(func, new object[] { obj }) : func(obj);
        }
        catch (System.ObjectDisposedException)    //ignore ObjectDisposedException
        {
            return default;
        }
    }
}
