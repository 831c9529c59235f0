// Stands in for UnityEngine.AsyncOperation: an operation a coroutine yields on until isDone.
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}
