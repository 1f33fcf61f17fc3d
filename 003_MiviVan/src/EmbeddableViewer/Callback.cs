using System.Reflection;

namespace EmbeddableViewer
{
    /// <summary>
    /// A host's function, named by the host object that owns it; Invoke calls it by name with the
    /// given arguments (a script object through IDispatch, a managed object through reflection).
    /// </summary>
    public class Callback
    {
        readonly object owner;
        readonly string methodName;

        public Callback(object owner, string methodName)
        {
            this.owner = owner;
            this.methodName = methodName;
        }

        public object Invoke(object[] args)
        {
            return owner.GetType().InvokeMember(methodName, BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.Instance, null, owner, args);
        }
    }
}
